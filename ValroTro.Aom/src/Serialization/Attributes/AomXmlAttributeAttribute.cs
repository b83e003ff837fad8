using System;

namespace ValroTro.Aom.Serialization.Attributes {

    /// <summary>
    /// Specifies that for the property or field which this attribute is attached to should be serialized as
    /// an XML attribute rather than an element/
    /// </summary>
    public class AomXmlAttributeAttribute : Attribute {}
}
