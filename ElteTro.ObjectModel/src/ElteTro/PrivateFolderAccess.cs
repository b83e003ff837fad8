/*
 * Lists the access levels a private folder can be given: full, read-only, none or virtual.
 */
#pragma warning disable 1591, 1573, 0105, 0168
// ******************************************************************
// Generated on: 27/06/2011 17:23:48
// Snapshot CVS info: $Revision: 1.196 $
// Auto-generated class for Enumeration "PrivateFolderAccess"
// ******************************************************************


namespace ElteTro
{
	#region Enumeration :  PrivateFolderAccess

	/// <summary>
	/// Members carry no explicit numbers, so they take 0 to 3 in listed order, and inserting one
	/// shifts the values of those after it.
	/// </summary>
	public enum PrivateFolderAccess
	{
		/// <summary>
		/// Denotes the value 'Full'.
		/// The value is : 'Full'
		/// </summary>
		Full,
		/// <summary>
		/// Denotes the value 'ReadOnly'.
		/// The value is : 'ReadOnly'
		/// </summary>
		ReadOnly,
		/// <summary>
		/// Denotes the value 'None'.
		/// The value is : 'None'
		/// </summary>
		None,
		/// <summary>
		/// Denotes the value 'Virtual'.
		/// The value is : 'Virtual'
		/// </summary>
		Virtual
	}
	#endregion
}
