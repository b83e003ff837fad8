/*
 * Dictionary of AomAttribute schema entries keyed by string.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	public class AomAttributeMap : Dictionary<string, AomAttribute>
	{
        public AomAttributeMap()
		{
		}
	}
}
