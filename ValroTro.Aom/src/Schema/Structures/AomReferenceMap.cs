/*
 * Dictionary of AomReference entries by string key; a duplicate key throws on Add.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	public class AomReferenceMap : Dictionary<string, AomReference>
	{
		public AomReferenceMap() : base()
		{
		}
	}
}
