/*
 * Names the kinds of rule violation; a private folders conflict is the only specific kind listed.
 */
#pragma warning disable 1591, 1573, 0105, 0168
// ******************************************************************
// Generated on: 27/06/2011 17:23:48
// Snapshot CVS info: $Revision: 1.196 $
// Auto-generated class for Enumeration "RuleViolationKind"
// ******************************************************************


namespace ElteTro
{
	#region Enumeration :  RuleViolationKind

	/// <summary>
	/// Unknown comes first and so is 0, which is the value a default RuleViolationKind holds.
	/// </summary>
	public enum RuleViolationKind
	{
		/// <summary>
		/// Denotes the value 'Unknown'.
		/// The value is : 'Unknown'
		/// </summary>
		Unknown,
		/// <summary>
		/// Denotes the value 'PrivateFoldersConflict'.
		/// The value is : 'PrivateFoldersConflict'
		/// </summary>
		PrivateFoldersConflict
	}
	#endregion
}
