/*
 * Marks properties that the serializers write as enum XML attributes.
 */
using System;
using System.Xml.Serialization;


namespace ValroTro.Aom.Serialization.Attributes
{
    /// <summary>
    /// Custom attribute applied to AOM class properties.
    /// Identifies them as being AOM enum properties.
    /// </summary>
	public class AomXmlEnumAttribute : Attribute
	{           
		/// <summary>
		/// VintageSerializer writes enum names when Type is "String" and numbers otherwise.
		/// </summary>
		public string		Type;
	}
}
