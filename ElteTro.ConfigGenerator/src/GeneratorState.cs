/*
 * Generator lifecycle: Idle, Running, Cancelling after Stop, then Cancelled, Completed, or Failed
 * when the run threw.
 */
namespace ElteTro.ConfigGenerator
{
    /// <summary>
    /// Controls the various states that the generator can have.
    /// </summary>
    public enum GeneratorState
    {
        Idle,
        Running,
        Cancelling,
        Cancelled,
        Completed,
        Failed
    }
}
