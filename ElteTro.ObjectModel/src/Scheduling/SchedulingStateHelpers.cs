/*
 * Checks SchedulingState values against a pipe-delimited string of the allowed numbers and gives
 * their names. IsValid tests whether a value's number is in that string. GetDescriptionOf refuses
 * any value IsValid rejects, then returns the value's name.
 */
using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using System;
using System.Xml.XPath;

namespace Scheduling {
    /// <summary>
    /// This class provides a set of helper methods for the AOM enum <c>Scheduling.SchedulingState</c>. It 
    /// consists of public static members to produce strings of permissible values within an instance of SchedulingState.
    /// </summary>
    public class SchedulingStateHelpers {
        /// <summary>
        /// Returns whether the specified value is valid
        /// </summary>
        /// <param name="theValue">The value of type <c>SchedulingState</c> to be tested to determine whether it is defined within the enumeration</param>
        /// <returns>
        ///     <para><c>true</c> if value specified exists within the enumeration</para>
        ///     <para><c>false</c> if the value is not in the enumeration</para>
        /// </returns>
        public static bool IsValid (SchedulingState theValue) {
            // Wrapping the number in pipes makes the search match whole values only: 3 becomes
            // "|3|" and is found, 6 becomes "|6|" and is not, and "|1|" cannot match inside a
            // longer entry such as "|13|".
            String candidateValue = "|" + Convert.ToString ( (Int32) theValue ) + "|";
            candidateValue.ToUpper ();
            if (AllowedValues.IndexOf ( candidateValue ) == -1) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns a textual description of the specified value
        /// </summary>
        /// <param name="theValue">The value of type <c>SchedulingState</c> to be tested to determine whether it is defined within the enumeration</param>
        /// <returns>A description of the specified state in string format</returns>
        public static string GetDescriptionOf (SchedulingState theValue) {
            // Only values that IsValid accepts get a description; anything else throws
            // ArgumentOutOfRangeException.
            if (!IsValid ( theValue )) {
                throw new ArgumentOutOfRangeException ( "theValue", "The specified value does not exist in the enumeration and therefore has no description. " );
            }
            // Returns the value's name as Convert.ToString gives it, not the text held in
            // AllowedValuesDescription.
            return Convert.ToString ( theValue );
        }

        /// <summary>
        /// String representation of the allowed values for <c>SchedulingState</c>
        /// </summary>
        public static String AllowedValues = "|0|1|2|3|4|5|";
        /// <summary>
        /// String representation of the allowed values with human readable descriptions for <c>SchedulingState</c>
        /// </summary>
        public static String AllowedValuesDescription = "|0 (None)|1 (Queued)|2 (Pending)|3 (Executing)|4 (Completed)|5 (NeverExecuted)|";
    }
}
