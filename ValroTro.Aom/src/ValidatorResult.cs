/*
 * Holds the results of a validation run as a list of text descriptions and a list of error
 * records; Clear empties both so the object can be reused.
 */
using System.Collections.Generic;

namespace ValroTro.Aom
{
	/// <summary>
	/// Storage class for validation errors - can be passed to display forms - a single instance is 
	/// held internally in the Validator
	/// </summary>
	public class ValidatorResult
	{
		public List<string>				ErrorDescriptionList;
		public List<ValidatorErrorBase>	Errors;	

		public ValidatorResult()
		{
			ErrorDescriptionList	= new List<string>();
			Errors					= new List<ValidatorErrorBase>();			
		}

		public void Clear()
		{
			ErrorDescriptionList.Clear();
			Errors.Clear();
		}		
	}
}
