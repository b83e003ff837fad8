/*
 * Dictionary of AomMethod schema entries keyed by string.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	public class AomMethodMap : Dictionary<string, AomMethod>
	{
        public AomMethodMap()
		{
		}
	}
}
