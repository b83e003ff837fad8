/*
 * Code-generation context with one counter; Initialize resets it to zero, and the constructor
 * calls it.
 */
namespace ValroTro.Aom.CodeGeneration
{
	/// <summary>
	/// Summary description for VBScriptContext.
	/// </summary>
	public class VBScriptContext : IContext
	{
		public int Counter;

		public VBScriptContext()
		{
			Initialize();
		}

		public void Initialize()
		{
			Counter = 0;
		}
	}
}
