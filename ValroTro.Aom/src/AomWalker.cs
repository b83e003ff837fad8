/*
 * Follows a path of names through an object graph. Both methods split the path into segments with
 * AomPathParser.SplitPath, drop the first segment when it names the source itself, then step from
 * objectSource one segment at a time. An ITEM segment takes the next segment as a map key or an
 * array index; any other segment is read by reflection as a field or property. GetValueAtPath
 * returns text for the final object, GetObjectAtPath the object itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Transactions;
using ValroTro.Aom.BranchManagement;

namespace ValroTro.Aom
{
	public class AomWalker
	{
		public static string GetValueAtPath(string path, object objectSource)
		{
			return AomWalker.GetValueAtPath(path, objectSource, false);
		}

		/// <summary>
		/// An empty path leaves the source unchanged, so the source's own text is returned.
		/// </summary>
		public static string GetValueAtPath(string path, object objectSource, bool bPathContainsObjectSource)
		{
            List<string> parts;

            ValroTro.Aom.Transactions.AomPathParser.SplitPath(path, out parts);

			if(parts.Count > 0)
			{
				// When true, the first segment names the source itself; for segments Root,
				// Servers, ITEM, "web", Port the walk starts at Servers, looks up key web, then
				// reads Port.
				if(bPathContainsObjectSource)
				{
					// drop the first item in the path array
					parts.RemoveAt(0);
				}
			}

			object theObject = objectSource;
			int i=0;
			// Each pass consumes one segment, or two for ITEM; "ITEM" matches in any letter case,
			// while member names match case-sensitively.
			while(i < parts.Count)
			{
				// this value is a string case insensitive
				if(parts[i].ToUpper().CompareTo("ITEM")==0)
				{
					// if we find a ITEM in the path array, use index based Item() method
                    if (parts[i + 1].Contains("\""))
                    {
                        // A quoted next segment means a map key: the quotes are stripped and XML
                        // encoding is undone before IAomMap.Item looks it up.
                        IAomMap theMap = theObject as IAomMap;
                        //  collection item()
                        string key = parts[i + 1];
                        key = key.Replace("\"", "");
                        key = Xml.Helpers.UnencodeXMLCompatibleString(key);
                        theObject = theMap.Item(key);
                        // Skips both ITEM and its key, so the next pass reads the segment after
                        // them.
                        i += 2;
                    }
                    else
                    {
                        IAomArray theArray = theObject as IAomArray;
                        // An unquoted segment is parsed as an integer index; Convert.ToInt32
                        // throws FormatException when it is not a number.
                        int index = Convert.ToInt32(parts[i + 1]);
                        theObject = theArray.GetAt(index);
                        i += 2;
                    }					
				}
				else
				{	// this value can be either a get property value or field value so get it 
					// GetField together with GetProperty lets one call read either a field or a
					// property by this name, so a segment need not say which it is.
					theObject = theObject.GetType().InvokeMember(parts[i], BindingFlags.GetField | BindingFlags.GetProperty, null, theObject, null);
					++i;
				}
			}

			// AomObjectBase results come back as their Xml text; any other value comes back
			// through ToString.
			if(theObject is AomObjectBase)
			{
				return (theObject as AomObjectBase).Xml;
			}
			else
			{
				return theObject.ToString();
			}
		}

		/// <summary>
		/// Walks the path exactly as GetValueAtPath does, but returns the object reached instead of
		/// its text.
		/// </summary>
		public static AomObjectBase GetObjectAtPath(string path, object objectSource, bool bPathContainsObjectSource)
		{
			List<string> parts;

			ValroTro.Aom.Transactions.AomPathParser.SplitPath(path, out parts);

			if(parts.Count > 0)
			{
				if(bPathContainsObjectSource)
				{
					// drop the first item in the path array
					parts.RemoveAt(0);
				}
			}

			object theObject = objectSource;
			int i=0;
			while(i < parts.Count)
			{
				// this value is a string case insensitive
				if(parts[i].ToUpper().CompareTo("ITEM")==0)
				{
					// if we find a ITEM in the path array, use index based Item() method
                    if (parts[i + 1].Contains("\""))
                    {
                        IAomMap theMap = theObject as IAomMap;
                        //  collection item()
                        string key = parts[i + 1];
                        key = key.Replace("\"", "");
                        key = Xml.Helpers.UnencodeXMLCompatibleString(key);
                        theObject = theMap.Item(key);
                        i += 2;
                    }
                    else
                    {
                        IAomArray theArray = theObject as IAomArray;
                        int index = Convert.ToInt32(parts[i + 1]);
                        theObject = theArray.GetAt(index);
                        i += 2;
                    }	
				}
				else
				{	// this value can be either a get property value or field value so get it 
					theObject = theObject.GetType().InvokeMember(parts[i], BindingFlags.GetField | BindingFlags.GetProperty, null, theObject, null);
					++i;
				}
			}

			// Gives null when the final object is not an AomObjectBase, such as a string or a
			// number reached at the end of the path.
			return theObject as AomObjectBase;
		}
	}
}
