/*
 * Severity of a transaction failure: unspecified, warning or fatal.
 */
namespace ValroTro.Aom.Transactions
{
	public enum Severity
	{
		None,		// Unspecified
		Warning,	// Business Rule Issue - Transaction successfully rolled back
		Fatal		// Technical Issue - Transaction rollback aborted
	}
}
