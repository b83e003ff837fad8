/*
 * Dictionary of AomEnum schema entries keyed by string.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	public class AomEnumMap : Dictionary<string, AomEnum>
	{
        public AomEnumMap()
		{
		}
	}
}
