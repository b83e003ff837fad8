// File: BusinessRuleViolations.cs


using System.Collections.Generic;

namespace ValroTro.Aom.Transactions
{
	public class BusinessRuleViolations : List<BusinessRuleViolation>
	{
		public BusinessRuleViolations()
		{

		}

		/// <summary>
		/// Concatenates each violation's ToString followed by CRLF, so three violations give three
		/// terminated lines and an empty list gives an empty string.
		/// </summary>
		public override string ToString()
		{
			string theResult = "";
			
			for (int i = 0; i < this.Count; ++i)
			{
				theResult = theResult + this[i].ToString() + "\r\n";
			}

			return theResult;
		}
	}
}
