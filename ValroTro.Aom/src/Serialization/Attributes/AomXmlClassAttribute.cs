/*
 * Custom attribute with one public field, FullyQualifiedName, set with named-argument syntax where
 * applied; with no AttributeUsage it may go on any target, once.
 */
using System;
using System.Xml;

namespace ValroTro.Aom.Serialization.Attributes
{	
    /// <summary>
    /// Used to aid serialization and deserialization for AOM derivatives.
    /// The Xml class suite work would normally be specified fully in a schema (forms DLL and plugin DLL have schemas), 
    /// but on rare occasions the object name and property type names have to be re-specified in this case.
    /// </summary>
    public class AomXmlClassAttribute : Attribute
	{
		public string FullyQualifiedName;		
	}
}
