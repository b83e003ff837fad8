/*
 * Holds the static schema tables as public maps: namespaces, classes, attributes, enums, objects,
 * enumerations, inheritance pairs, references and methods. It also holds the type for enumeration
 * identifiers and a class list type.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
    public class AomStaticSchema
    {
	    public AomNamespaceMap Namespaces;
	    public AomClassMap Classes;
	    public AomAttributeMap Attributes;
	    public AomEnumMap Enums;
	    public AomObjectMap Objects;
	    public AomEnumerationMap Enumerations;
	    public AomNameValuePairsMap Inheritance;
        public AomReferenceMap References;
        public AomMethodMap Methods;

        /// <summary>
        /// Every map is created empty, so lookups such as the validator's Classes.TryGetValue never
        /// meet a null map, even before any schema is loaded.
        /// </summary>
        public AomStaticSchema() 
        {
            Namespaces = new AomNamespaceMap();
            Classes = new AomClassMap();
            Attributes = new AomAttributeMap();
            Enums = new AomEnumMap();
            Objects = new AomObjectMap();
            Enumerations = new AomEnumerationMap();
            Inheritance = new AomNameValuePairsMap();
            References = new AomReferenceMap();
            Methods = new AomMethodMap();
        }
    }

    /// <summary>
    /// An entry in an enumeration's Identifiers map. The parameterless constructor leaves all three
    /// fields null.
    /// </summary>
    public class AomEnumerationIdentifier
    {
	    public string Name;
	    public string Value;
	    public string Description;

        public AomEnumerationIdentifier() {}

        public AomEnumerationIdentifier(string name, string value, string description)
        {
            Name = name;
            Value = value;
            Description = description;
        }
    }

    public class AomClassList : List<AomClass>
    {
        public AomClassList() {}
    }
}
