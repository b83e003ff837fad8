/*
 * Dictionary of AomParameter entries keyed by string.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	public class AomParameterMap : Dictionary<string, AomParameter>
	{
        public AomParameterMap()
		{
		}
	}
}
