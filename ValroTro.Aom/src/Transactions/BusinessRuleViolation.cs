/*
 * Record of one business rule violation; Severity starts as None.
 */
namespace ValroTro.Aom.Transactions
{
	public class BusinessRuleViolation
	{
		public Severity	Severity;		

		public BusinessRuleViolation()
		{
			Severity			= Severity.None;			
		}
	}
}
