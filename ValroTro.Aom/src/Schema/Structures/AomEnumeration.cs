/*
 * Schema description of one enumeration: its name, its identifiers keyed by name, its type and a
 * readable name=value list built by Sanitize.
 */
using System;
using System.Collections.Generic;
using ValroTro.Aom.Xml;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization;

namespace ValroTro.Aom.Schema.Structures
{
	public class AomEnumerationIdentifiersMap : Dictionary<string, AomEnumerationIdentifier>
	{
		public AomEnumerationIdentifiersMap() : base()
		{
		}
	}

	public class AomEnumeration 
	{
		#region AomEnumeration class definitions
		public string								Name;		// this is the schema name of the enumeration definition			
		public string								FullyQualifiedName;
		public AomEnumerationIdentifiersMap			Identifiers;
		public AomEnumerationType					Type;
        public string                               NameValues;

		public AomEnumeration()
		{
			// Type stays Undefined until set.
			Type								= AomEnumerationType.Undefined;
			Identifiers							= new AomEnumerationIdentifiersMap();				
		}

        /// <summary>
        /// Builds the readable name=value list of the enumeration into NameValues
        /// </summary>
        /// <param name="theDelimiter"></param>
		public void Sanitize(string theDelimiter)
		{
			// The delimiter is empty before the first pair, so none leads; identifiers a with
			// value 1 and b with value 2, joined with ",", give "a=1,b=2", and no identifiers give
			// "".
			string	delimiter  = "";
			// Reset on each call, so calling Sanitize again rebuilds the list instead of appending
			// to it.
			NameValues = "";
			foreach(KeyValuePair<string,AomEnumerationIdentifier> pair in Identifiers)
			{
				NameValues += delimiter + pair.Key + "=" + pair.Value.Value;
				delimiter	= theDelimiter;
			}
		}
		#endregion				
	}
}
