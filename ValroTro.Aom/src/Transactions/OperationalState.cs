/*
 * Operational conditions ordered from initialization, through record validation after parsing, to
 * readiness.
 */
namespace ValroTro.Aom.Transactions
{
	/// <summary>
	/// The possible operational conditions of the AOM
	/// </summary>
	public enum OperationalState
	{
		/// <summary>
		/// None is the zero value and so the default of an unset field.
		/// </summary>
		None,

		/// <summary>
		/// Indicates that the AOM is initializing.  In practice, most
		/// transactional operations cannot be processed while in this state.
		/// </summary>
		Initializing,

		/// <summary>
		/// This is something of a misnomer in that the AOM cannot have committed
		/// Records but is the operational state under which Record validation is
		/// performed after being parsed.
		/// </summary>
		Initializing_Validation,

		/// <summary>
		/// The AOM is ready for general use.
		/// </summary>
		Ready
	}
}
