#pragma warning disable 1591, 1573, 0105, 0168
// ******************************************************************
// Generated on: 27/06/2011 17:23:48
// Snapshot CVS info: $Revision: 1.196 $
// Auto-generated class for Enumeration "GlobalExclusionType"
// ******************************************************************

using System;

namespace ElteTro
{
	#region Enumeration :  GlobalExclusionType

	/// <summary>
	/// Defined in the schema as one of Kernel Object or Device Class
	/// </summary>
	public enum GlobalExclusionType
	{
		/// <summary>
		/// Do not use the ToString() method for this enumeration value.
		/// The value is : '0'
		/// </summary>
		KernelObject = 0,
		/// <summary>
		/// Do not use the ToString() method for this enumeration value.
		/// The value is : '1'
		/// </summary>
		DeviceClass = 1
	}
	#endregion
}
