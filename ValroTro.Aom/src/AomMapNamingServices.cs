/*
 * Supplies successor values for naming map entries. Each numeric type returns its input plus one,
 * the string service increments the number that replaces '*' in a pattern, and the guid service
 * returns a string from the GUID helper.
 */
using System;

namespace ValroTro.Aom
{
    public class AomMapNamingServiceSByte
    {
        public static sbyte Next(sbyte v) {
            // The assignment to v only changes the local copy, so the caller's variable is
            // unchanged. Outside a checked context the cast wraps, so 127 is followed by -128.
            return v = (sbyte)(v+1);
        }
    }

    public class AomMapNamingServiceByte
    {
        public static byte Next(byte v) 
        {
            // Outside a checked context, 255 wraps to 0. The same wrapping applies at each type's
            // maximum in the classes below.
            return v = (byte)(v+1);
        }
    }
    public class AomMapNamingServiceInt16
    {
        public static short Next(Int16 v) {
            return v = (short)(v + 1);
        }
    }
    public class AomMapNamingServiceUInt16
    {
        public static ushort Next(ushort v) {
            return v = (ushort)(v + 1);
        }
    }
    public class AomMapNamingServiceInt32
    {
        public static Int32 Next(Int32 v) {
            return v = v + 1;
        }
    }
    public class AomMapNamingServiceUInt32
    {
        public static uint Next(uint v) {
            return v = v + 1;
        }
    }
    public class AomMapNamingServiceInt64
    {
        public static Int64 Next(Int64 v) {
            return v = v + 1;
        }
    }
    public class AomMapNamingServiceUInt64
    {
        public static UInt64 Next(UInt64 v) {
            return v = v + 1;
        }
    }

    public class AomMapNamingServiceString
    {
        /// <summary>
        /// Splits the pattern on '*' and parses the part of v between the prefix and suffix as an
        /// unsigned number. For example, with pattern "Item*X" and v "Item7X", the prefix is
        /// "Item", the suffix is "X", the middle "7" becomes 8 and the result is "Item8X". An empty
        /// or null v gives "Item1X".
        /// </summary>
        public static string Next(string v, string pattern) 
        {
            char[] delimeter = new char[] {'*'};
            string[] patternSplit = pattern.Split(delimeter);

            // A pattern without '*' splits into a single piece, so it is rejected before any
            // parsing.
            if (patternSplit.Length == 1) 
            {
                throw new ArgumentOutOfRangeException("pattern", "The pattern does not contain a '*' character for the naming service. ");
            }

            if (v == null || v.Length == 0)
            {
                return string.Format("{0}{1}{2}", new object[]{patternSplit[0], "1", (patternSplit.Length > 1 ? string.Join("", patternSplit, 1, patternSplit.Length - 1) : "")});
            }

            if (string.Compare(v.Substring(0, patternSplit[0].Length), patternSplit[0]) != 0)
            {
                throw new ArgumentOutOfRangeException("v", "The pattern and the value passed in are not the equivalent. ");
            }

            if (pattern.IndexOf('*') <= pattern.Length - 1) 
            {    
                
                string end = pattern.Substring(pattern.IndexOf('*')+1, pattern.Length - (pattern.IndexOf('*')+1));
                // The numeric part runs from the end of the prefix up to the start of the suffix,
                // so its length is v's length minus both. Text that does not parse makes
                // Convert.ToUInt64 throw.
                string mappedValue = v.Substring(patternSplit[0].Length, v.Length - end.Length - patternSplit[0].Length);

                UInt64 intPart = Convert.ToUInt64(mappedValue);
                intPart++;

                // Every piece after the first '*' is joined back together without separators, so
                // any further '*' characters in the pattern do not reappear in the result.
                return string.Format("{0}{1}{2}", new object[]{patternSplit[0], intPart, (patternSplit.Length > 1 ? string.Join("", patternSplit, 1, patternSplit.Length - 1) : "")});
            }

            return "";
        }
    }

    public class AomMapNamingServiceGuid
    {
        public static string Next()
        {
            string guidString;
            // Returns whatever string the GUID helper produces when given "*" as input.
            Aom.Schema.GUID.CreateGUIDStringFromString("*", out guidString);
            return guidString;
        }
    }
}
