/*
 * Dictionary of AomObject definitions by string key; a duplicate key throws on Add.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	public class AomObjectMap : Dictionary<string,AomObject>
	{
		public AomObjectMap() : base()
		{
		}
	}
}
