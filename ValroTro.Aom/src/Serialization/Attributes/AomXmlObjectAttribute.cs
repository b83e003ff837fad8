/*
 * Marker attribute with no data or behavior of its own.
 */
using System;

namespace ValroTro.Aom.Serialization.Attributes
{
	public class AomXmlObjectAttribute : Attribute
	{
		public AomXmlObjectAttribute()
		{
		}
	}
}
