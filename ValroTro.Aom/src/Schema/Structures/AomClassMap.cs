/*
 * Dictionary of AomClass definitions keyed by name, compared with the default case-sensitive
 * ordinal string comparison; looking up an absent name with the indexer throws
 * KeyNotFoundException, and adding a duplicate throws ArgumentException.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	/// <summary>
	/// This class represents a collection of AOM classes.  The base class is an extension of a hash 
	/// map with string keys defined by System.Collections.Generic.Dictionary.  This is used internally 
	/// by AOM to implement the object type name collection managed by the schema..
	/// This class overrides the base map so that we can add some type safetyness to the map and be used 
	/// transparently.
	/// </summary>
	public class AomClassMap : Dictionary<string, AomClass>
	{
		public AomClassMap() : base()
		{
		}
	}
}
