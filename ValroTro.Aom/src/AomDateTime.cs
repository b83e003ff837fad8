/*
 * Converts between DateTime values and fixed-position text of the form YYYY-MM-DD HH:MM:SS.mmm.
 * ReadDateTime checks the date part by character position and hands the time part to ReadTime,
 * which returns a time of day on day one of year one; the date and time are then combined into one
 * UTC value. Every parse error, whatever its cause, comes out as a FormatException with the
 * original exception inside. The write methods format the parts of a DateTime with fixed widths
 * and leave its kind alone.
 */
using System;

namespace ValroTro.Aom
{	
	/// <summary>
	/// A helper class for time related manipulation
	/// </summary>
	public class AomDateTime
	{
		/// <summary>
		/// Reads the date and returns as datetime object in UTC
		/// </summary>
		/// <param name="strDate">must be in YYYY-MM-DD HH:MM:SS.mmm format where YYYY is any four digit number, MM is a 
		/// number between 01 and 12,DD is a number between 01 and 31,HH is a number between 00 and 23,MM is a number 
		/// between 00 and 59,SS is a number between 00 and 59,mmm is a number between 000 and 999</param>
		/// <returns></returns>
		public static DateTime ReadDateTime(string strDate)
		{
			try
			{
				// if the date is given as "*", then use the system time				
				if(strDate == "*")
				{
					// "*" gives the current moment, date included, converted from local time to
					// UTC.
					return System.DateTime.Now.ToUniversalTime();	// local time is converted to utc ... due to utility issues
				}

				// Layout by position: year at 0-3, '-' at 4, month at 5-6, '-' at 7, day at 8-9, '
				// ' at 10, time from 11 on; a string shorter than ten characters makes Substring
				// throw, which the catch turns into a FormatException.
				int		year	= Convert.ToInt32(strDate.Substring(0,4));
				if(strDate.Substring(4,1).CompareTo("-")!=0)
				{
					throw new FormatException();
				}

				int		month	= Convert.ToInt32(strDate.Substring(5,2));
				if(strDate.Substring(7,1).CompareTo("-")!=0)
				{
					throw new FormatException();
				}

				int		day	    = Convert.ToInt32(strDate.Substring(8,2)); 

                DateTime timeOfDay;
				// With exactly ten characters the time is midnight; a longer string needs a space
				// at position 10.
				if(strDate.Length>10)
				{
					if(strDate.Substring(10,1).CompareTo(" ")!=0)
					{
						throw new FormatException();
					}

					timeOfDay = ReadTime(strDate.Substring(11));				
				}
                else
                {
                   timeOfDay = ReadTime("00:00:00.000");
                }

                // Out-of-range parts, such as month 13, make this constructor throw, which also
                // ends as a FormatException; the text is taken as UTC as it stands, with no
                // conversion.
                return new DateTime(year, month, day, timeOfDay.Hour, timeOfDay.Minute, timeOfDay.Second, timeOfDay.Millisecond, DateTimeKind.Utc);
			}
			catch(Exception ex)
			{
				throw new FormatException("ERROR: strDate is not in the correct format", ex);
			}
		}

		/// <summary>
		/// converts the time record in HH:MM:SS.mmm format to a DateTime object
		/// </summary>
		/// <param name="strTime">time record in HH:MM:SS.mmm format where HH is a number between 00 and 23,MM is a number 
		/// between 00 and 59,SS is a number between 00 and 59,mmm is a number between 000 and 999</param>
		/// <returns></returns>
		public static DateTime ReadTime(string strTime)
		{
			try
			{
                if (strTime == "*")
                {
                    // get the system current time
                    DateTime dt = System.DateTime.Now.ToUniversalTime();
                    // Unlike ReadDateTime, "*" here keeps only the current UTC time of day and
                    // drops the date.
                    return new DateTime(1, 1, 1, dt.Hour, dt.Minute, dt.Second, dt.Millisecond, DateTimeKind.Utc);
                }
                
                // Seconds and milliseconds default to zero, so "04:05" reads as 04:05:00.000.
                string milliSeconds = "0", seconds = "0";

                string hour = strTime.Substring(0, 2);
                if (strTime.Substring(2, 1).CompareTo(":") != 0)
                {
                    throw new FormatException();
                }
                string minute = strTime.Substring(3, 2);

                // if following the above, we have seconds field present
                if (strTime.Length > 5)
                {
                    // Once the text is longer than five characters, seconds need ':' at 5 and two
                    // digits at 6-7; "04:05:" is too short for Substring and fails.
                    if (strTime.Substring(5, 1).CompareTo(":") != 0)
                    {
                        throw new FormatException();
                    }

                    seconds = strTime.Substring(6, 2);

                    // if following the above, we have milliseconds
                    if (strTime.Length > 9)
                    {
                        if (strTime.Substring(8, 1).CompareTo(".") != 0)
                        {
                            throw new FormatException();
                        }

                        // Milliseconds need at least three digits after the dot, since
                        // Substring(9, 3) throws on fewer, and only the first three are read;
                        // "04:05:06.007" reads as 7 ms.
                        milliSeconds = strTime.Substring(9, 3);
                    }
                }

                int h = Convert.ToInt32(hour);
				int mi = Convert.ToInt32(minute);
				int s = Convert.ToInt32(seconds);
				int ms = Convert.ToInt32(milliSeconds);

                return new DateTime(1, 1, 1, h, mi, s, ms, DateTimeKind.Utc);
			}
			catch (Exception ex)
			{
				throw new FormatException("ERROR: strTime is not in the correct format", ex);
			}
		}

		/// <summary>
		/// Keeps only the time of day and marks it UTC without converting, so a local 10:00 stays
		/// 10:00.
		/// </summary>
		public static DateTime ReadTime(DateTime dt)
		{			
			return new DateTime(1,1,1,dt.Hour, dt.Minute, dt.Second, dt.Millisecond, DateTimeKind.Utc);
		}

        /// <summary>
        /// converts the DateTime object to string in YYYY-MM-DD HH:MM:SS.mmm format
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string Write(DateTime dt)
        {
            // D2 pads month, day, hour, minute and second to two digits and D3 pads milliseconds
            // to three; the year gets at least two digits.
            return string.Format("{0:D2}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}.{6:D3}",
                dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
            
        }

		public static string WriteDateTime(DateTime dt)
		{
            // Produces the same layout as Write, with the time part built by WriteTime.
            return string.Format("{0:D2}-{1:D2}-{2:D2} {3}",
                dt.Year, dt.Month, dt.Day, WriteTime(dt));		
		}
		
        public static string WriteTime(DateTime dt)
		{
            // The three leading zero arguments fill indices 0-2 and are never printed; the format
            // reads indices 3-6 for hour, minute, second and millisecond.
            return string.Format("{3:D2}:{4:D2}:{5:D2}.{6:D3}",
                0, 0, 0, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
		}
	}
}
