/*
 * Names how an item is scheduled: not at all, by time, or by date and time.
 */
#pragma warning disable 1591, 1573, 0105, 0168
// ******************************************************************
// Generated on: 27/06/2011 17:23:48
// Snapshot CVS info: $Revision: 1.196 $
// Auto-generated class for Enumeration "SchedulingType"
// ******************************************************************

using System;

namespace Scheduling
{
	#region Enumeration :  SchedulingType

	/// <summary>
	/// Numbers are explicit, with None as 0 and therefore the default; the member named DateTime
	/// belongs to this enum and is separate from System.DateTime.
	/// </summary>
	public enum SchedulingType
	{
		/// <summary>
		/// Denotes the value 'None'.
		/// The value is : '0'
		/// </summary>
		None = 0,
		/// <summary>
		/// Denotes the value 'Time'.
		/// The value is : '1'
		/// </summary>
		Time = 1,
		/// <summary>
		/// Denotes the value 'DateTime'.
		/// The value is : '2'
		/// </summary>
		DateTime = 2
	}
	#endregion
}
