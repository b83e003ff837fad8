/*
 * Relationship of a second schema class to a first. Members are numbered from zero in declaration
 * order, so Undefined is the default, and None, meaning unrelated, is the last value rather than
 * zero.
 */
namespace ValroTro.Aom.Schema
{
	/// <summary>
	/// Describes the relationship between two schema classes.
	/// </summary>
	public enum ClassInheritanceAncestory
	{
		Undefined,

		/// <summary>
		/// The classes are one and the same.
		/// </summary>
		Self,

		/// <summary>
		/// The second class is a child of the first class.
		/// </summary>
		Descendent,

		/// <summary>
		/// The second class is a parent of the first class.
		/// </summary>
		Ancestor,

		/// <summary>
		/// The second class is a parent's parent of the first class.
		/// </summary>
		Distant,		// Ancestor's of Ancestor

		/// <summary>
		/// There is no relationship between the two classes.
		/// </summary>
		None
	}
}
