/*
 * Kinds of reference resolution; Collection is the only one besides None.
 */
using ValroTro.Aom.Transactions;

namespace ValroTro.Aom.Transactions
{
	public enum ReferenceResolverType
	{
		None,

		/// <summary>
		/// An update to a Collection bound object may have triggered
		/// this Collection resolution.
		/// </summary>
		Collection
	}
}
