/*
 * Checks SchedulingType values against a pipe-delimited list of allowed numbers and gives the name
 * of a valid value. IsValid searches that list as text, and GetDescriptionOf refuses any value
 * that IsValid rejects.
 */
using System;
using System.Collections.Generic;

namespace Scheduling
{
	public class SchedulingTypeHelpers
	{
		#region === Allowed Values ===========================================================================
		/// <summary>
		/// AllowedValues lists all the valid values of the enumeration. 
		/// </summary>
        public static string AllowedValues = "|0|1|2|";

        #region List With Descriptions
        /// <summary>
        /// AllowedValues lists all the valid values of the enumeration, along with their descriptions. 
        /// </summary>
        public static string AllowedValuesDescription = "|0 (None)|1 (Time)|2 (DateTime)|";
        #endregion
        #endregion === Allowed Values ========================================================================



        #region === Helper Methods ===========================================================================
        /// <summary>
        /// Determines whether or not a value is a valid value of the enumeration.  
        /// </summary>
        /// <param name="theValue"> Specifies the value. </param>
        /// <returns> true, if the value is valid; otherwise false. </returns>
        public static bool IsValid(SchedulingType theValue)
        {
            // NOTE: Is this value a valid SchedulingType value? 
            string localValue = "|" + Convert.ToString((int)theValue) + "|";
            localValue.ToUpper();

            // For example, value 2 gives '|2|', which is found at index 5 of '|0|1|2|', so the
            // result is true. Value -1 gives '|-1|', which is not found, so the result is false.
            int localIndex = AllowedValues.IndexOf(localValue);

            if (localIndex == -1)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns the description of a value. This method returns the name of the constant's identifier in the enumeration.
        /// </summary>
		/// <param name="theValue"> Specifies the value. </param>
        /// <returns> A string, which specifies the description. </returns>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// Thrown if the value does not exist in the enumeration. 
		/// </exception>
        public static string GetDescriptionOf(SchedulingType theValue)
        {
            if (!(IsValid(theValue)))
            {
                throw new System.ArgumentOutOfRangeException("theValue", "The specified value does not exist in the enumeration and therefore has no description. ");
            }

			// Convert.ToString on an enum value gives the constant's identifier alone, not an
			// entry such as '1 (Time)' from AllowedValuesDescription.
			return Convert.ToString(theValue);
        }
        #endregion == Helper Methods ======================================================================
	}
}
