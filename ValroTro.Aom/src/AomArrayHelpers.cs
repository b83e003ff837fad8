/*
 * Parses an index list such as "2,5,7-9" into ranges in an IndexRangeCollection, and returns
 * through out parameters how many indices the list covers and the largest one. Each
 * comma-separated item becomes one range; a single number becomes a range from the number to
 * itself. Items must rise strictly and must not overlap.
 */
using System;

namespace ValroTro.Aom
{
    /// <summary>
    /// Provides helper functions for manipulating array data.
    /// </summary>
    public class AomArrayHelpers
    {
        /// <summary>
        /// Parses a comma separated list of integers and ranges of integers
        /// and populates an <see cref="IndexRange"/> collection based on that information.
        /// </summary>
        /// <param name="theCollection"><see cref="IndexRangeCollection"/> object to be populated with the result of the parsing.</param>
        /// <param name="indices">A comma separated list of integers, or ranges of integers e.g. "2,5,7-9" </param>
        /// <param name="count">The number of indices specified by <params>indices</params>.</param>
        /// <param name="highestIndex">The index the largest index specified by <params>indices</params>.</param>
        public static void IndicesToArrayHelper(string indices, IndexRangeCollection theCollection, out int count, out int highestIndex)
        {
            // The collection is emptied before anything is checked, so after any exception it
            // holds only the ranges accepted before the bad item.
            if (theCollection != null) theCollection.Clear();

            count = 0;
            // Starting at -1 lets a first index of 0 pass the strictly-ascending test below.
            highestIndex = -1;

            if (indices == null)
            {
                throw new ArgumentNullException("indices");
            }

            if (theCollection == null)
            {
                throw new ArgumentNullException("theCollection");
            }

            // Only outer whitespace is trimmed; a space between items fails the character check.
            string trimmedString = indices.Trim();

            if (trimmedString.Length == 0)
            {
                throw new ArgumentOutOfRangeException("indices", "The String parameter is empty. It must contain at least one index. ");
            }

            //check there's no unallowed characters
            string allowedCharacters = "01234567890-,";
            for (int i = 0 ; i < trimmedString.Length ; i++ )
            {
                if ( ! allowedCharacters.Contains("" + trimmedString[i] ) )
                {
                    throw new ArgumentOutOfRangeException("indices", "The String contains non-numeric characters. ");
                }
            }


            //split the string into array of item ranges
            foreach (string r in trimmedString.Split(','))
            {
                // An empty item, as in "2,,5", or a dash with nothing on one side, as in "-5",
                // reaches Convert.ToInt32 as an empty string and throws FormatException, so
                // negative indices can't be written.
                if (r.Contains("-") )
                {
                    //item is a range - convert to start and finish
                    //e.g. 23-27 indicates a contiguous array of indices between 23 and 27.

                    string[] range = r.Split('-');

                    // More than one dash, as in "1-2-3", splits into three parts and is rejected.
                    if (range.Length != 2)
                    {
                        throw new ArgumentOutOfRangeException("indices", "The String is badly formatted. It should contain a comma-separated list of integers, or integers in the form x-y (to specify a range). ");
                    }

                    int rangeStart = System.Convert.ToInt32(range[0]);
                    int rangeEnd = System.Convert.ToInt32(range[1]);

                    // A range must span at least two indices; "4-4" is rejected and must be
                    // written as "4".
                    if (rangeEnd <= rangeStart)
                    {
                        throw new ArgumentOutOfRangeException("indices", "One of the ranges is invalid because the second value is less than or equal to the the first. ");
                    }

                    // Each item must start above the previous item's end: "3-6,7" is accepted, but
                    // "3-6,6" and "5,2" are not.
                    if (rangeStart <= highestIndex)
                    {
                        throw new ArgumentOutOfRangeException("indices", "The indexes are not in sequential order or have been repeated. ");
                    }

                    highestIndex = rangeEnd;

                    // Worked example for "2,5,7-9": 2 and 5 add one each, and 7-9 adds 9 - 7 + 1 =
                    // 3, giving count 5, highestIndex 9 and ranges [2,2], [5,5], [7,9].
                    count += (rangeEnd - rangeStart) + 1;

                    theCollection.Add(new IndexRange(rangeStart, rangeEnd));
                }
                else
                {
                    //item is a single number - can be stored as a range anyway e.g. a1-a1.
                    int rangeStart = System.Convert.ToInt32(r);

                    if (rangeStart <= highestIndex)
                    {
                        throw new ArgumentOutOfRangeException("indices", "The indexes are not in sequential order or have been repeated. ");
                    }

                    theCollection.Add(new IndexRange(rangeStart, rangeStart));

                    count++;

                    highestIndex = rangeStart;

                }
            }
        }
    }
}
