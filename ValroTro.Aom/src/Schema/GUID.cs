/*
 * Normalises a GUID string to upper-case hyphenated form, or creates a new GUID when given "*".
 */
using System;

namespace ValroTro.Aom.Schema
{
	public class GUID
	{	
		/// <summary>
		/// Converts a string to an upper-case GUID string, creating a new GUID when the string is "*".
		/// </summary>
		/// <param name="theString"></param>
		/// <param name="theResult"></param>
		public static void CreateGUIDStringFromString(string theString, out string theResult)
		{
			theResult = "";
            if (theString == null)
            {
                throw new ArgumentNullException("theString");
            }

			// Upper-casing first means the letter case of the input never affects the result.
			string aString = theString.ToUpper();

            if (theString == "*")
            {
                aString = System.Guid.NewGuid().ToString();
                theResult = aString;
                theResult = theResult.ToUpper();
            }
            else
            {
                // Brackets of any kind are stripped, so "[a1b2c3d4-e5f6-4711-8899-aabbccddeeff]"
                // becomes "A1B2C3D4-E5F6-4711-8899-AABBCCDDEEFF".
                aString = aString.Replace("{", "");
                aString = aString.Replace("(", "");
                aString = aString.Replace("[", "");
                aString = aString.Replace("}", "");
                aString = aString.Replace(")", "");
                aString = aString.Replace("]", "");
                // The Guid constructor throws FormatException when the remaining text isn't a
                // valid GUID.
                System.Guid guid = new System.Guid(aString);
                theResult = guid.ToString().ToUpper();
            }
		}

	}
}
