/*
 * Lifecycle states of a scheduled task, plus the delegate type for method-invocation notifications
 * that pass the sending object and its MethodArgs.
 */
namespace ValroTro.Aom.Tasks
{
	public enum SchedulingState
	{
		None,			// Default
		Queued,			// Effective after capture is complete and validation is successful		
		Pending,
		Executing,		// Set locally on the scheduler
		Completed,		// Set locally on the branch after execution
		NeverExecuted	// Deprecated as of 2.0.0 
	}

	public delegate void onInvokeMethodDelegate(AomObjectBase sender, ValroTro.Aom.Events.MethodArgs eventArgs);
}
