/*
 * Lists the states of a scheduled item: none, queued, pending, executing, completed and never
 * executed, each with a fixed number.
 */
#pragma warning disable 1591, 1573, 0105, 0168
// ******************************************************************
// Generated on: 27/06/2011 17:23:48
// Snapshot CVS info: $Revision: 1.196 $
// Auto-generated class for Enumeration "SchedulingState"
// ******************************************************************


namespace Scheduling
{
	#region Enumeration :  SchedulingState

	/// <summary>
	/// Values are numbered explicitly from 0 to 5, so the numbers stay fixed if members are
	/// reordered; None is 0 and so is the default.
	/// </summary>
	public enum SchedulingState
	{
		/// <summary>
		/// Denotes the value 'None'.
		/// The value is : '0'
		/// </summary>
		None = 0,
		/// <summary>
		/// Denotes the value 'Queued'.
		/// The value is : '1'
		/// </summary>
		Queued = 1,
		/// <summary>
		/// Denotes the value 'Pending'.
		/// The value is : '2'
		/// </summary>
		Pending = 2,
		/// <summary>
		/// Denotes the value 'Executing'.
		/// The value is : '3'
		/// </summary>
		Executing = 3,
		/// <summary>
		/// Denotes the value 'Completed'.
		/// The value is : '4'
		/// </summary>
		Completed = 4,
		/// <summary>
		/// Denotes the value 'NeverExecuted'.
		/// The value is : '5'
		/// </summary>
		NeverExecuted = 5
	}
	#endregion
}
