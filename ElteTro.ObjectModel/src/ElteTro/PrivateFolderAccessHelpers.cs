/*
 * Checks PrivateFolderAccess values against a pipe-delimited list of known numbers and returns a
 * value's enum name as its description, rejecting values that are not on the list.
 */
using System;

namespace ElteTro
{    
    /// <summary>
    /// This class provides getter methods for information about a PrivateFolderAccess enumerated value.
    /// </summary>
    public class PrivateFolderAccessHelpers
    {
        /// <summary>
        /// This string value is a list of all the values in the enumeration that currently exist.
        /// </summary>
        public static string AllowedValues = "|0|1|2|3|";
        /// <summary>
        /// Holds the same numbers as AllowedValues, each paired with a label; neither method here
        /// reads it.
        /// </summary>
        public static string AllowedValuesDescription = "|0 (Full)|1 (ReadOnly)|2 (None)|3 (Virtual)|";
        
        /// <summary>
        /// This method returns a boolean to indicate whether or not the supplied 
        /// value exists as a value in the enumeration. 
        /// </summary>
        /// <param name="theValue">The PrivateFolderAccess enumerated value.</param>
        /// <returns>
        /// Indicates whether or not the supplied value exists as a value in the enumeration.
        /// </returns>
        public static bool IsValid(PrivateFolderAccess theValue)
        {
            // Lookup allowed values list.
            string valueKey = "|" + Convert.ToString((Int32) theValue) + "|";
            valueKey.ToUpper();

            // The pipes around the number make only whole entries match: 1 finds "|1|", while 12
            // would look for "|12|" and miss. An integer cast to the enum but not listed, say 7,
            // gives false.
            if ((AllowedValues.IndexOf(valueKey)) == -1)
            {
                return false;
            }

            return true;
        }

		/// <summary>
		/// This method retrieves the description for the value supplied.
		/// </summary>
		/// <param name="theValue">The PrivateFolderAccess enumerated value.</param>
		/// <returns>
		/// The description of the value provided returned as string.  These are the descriptions that apear in the drop
        /// down lists within the UI.
		/// </returns>
        public static string GetDescriptionOf(PrivateFolderAccess theValue)
        {
            if (!IsValid(theValue))
            {
                // Validation comes first because converting an undefined enum value would give a
                // bare number rather than a name.
                throw new ArgumentOutOfRangeException("theValue", "The specified value does not exist in the enumeration and therefore has no description. ");
            }

            // Is enumerated type itself.
            return Convert.ToString(theValue);
        }
    }
}
