/*
 * Writes AOM objects to XML in a legacy layout, using the same reflection walk as Serializer but
 * with several differences. Elements are named by the last dot-separated part of the class
 * attribute's name, and the identifier goes in a "_NAME" attribute. Dates get no special
 * formatting, and enums can be written as numbers. Attributes are found only when declared on the
 * class or property itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Xml;


using ValroTro.Aom;
using ValroTro.Aom.Attributes;
using ValroTro.Aom.Serialization.Attributes;

namespace ValroTro.Aom.Serialization
{
	/// <remarks>
	/// 'Vintage' - retro - legacy support version of the serialization class, used for converting between object types
	/// that do not match and share common attributes (like 'Name'), but otherwise are incompatible with the schema -
	/// resulting in a compatible aom::XML object - rather than some form of default object type serialization.
	/// </remarks>	
	public class VintageSerializer
	{
		/// <summary>
		/// The assembly is loaded by name when the class is first used; if that load fails, the
		/// type initializer throws and no member of the class can be used.
		/// </summary>
		public static Assembly	m_assembly = Assembly.Load("ValroTro.Aom");

		/// <summary>
		/// Writes an Aom object out as XML using an <see cref="XmlTextWriter"/>.
		/// </summary>
		/// <param name="xmlWriter">Text writer to which the aom object data will be serialized.</param>
		/// <param name="theObject">Aom object to be serialized.</param>
		/// <param name="theObjectId">Identifier of the Aom object.</param>
		/// <param name="writeNullValues">Indicates whether null values should be written out to the XML writer.</param>
		/// <param name="autoCloseWriter">When set to 'true', closes the XML writer when the process has finished executing.</param>
		public static void Write(XmlTextWriter xmlWriter, 
								 AomObjectBase theObject, 
								 string theObjectId, 
								 bool writeNullValues, 
								 bool autoCloseWriter)
		{
			// A null theObject throws NullReferenceException at GetType() below, because no
			// argument is checked.
			Type xmlClassAttributeType = m_assembly.GetType("ValroTro.Aom.Serialization.Attributes.AomXmlClassAttribute");

			// inherit is false, so a subclass whose own declaration lacks the class attribute is
			// skipped even when a base class has it.
			object[] customAttributes = theObject.GetType().GetCustomAttributes(xmlClassAttributeType, false);

			if ( customAttributes.Length == 0 )
			{
				return;
			}

			// Indented formatting is set on the caller's writer on every call.
			xmlWriter.Formatting = System.Xml.Formatting.Indented;

			AomXmlClassAttribute xmlClassAttributeTag = customAttributes[0] as AomXmlClassAttribute;

			// For a class attribute name "A.B.Folder" the element is named "Folder"; a name
			// without a dot gives LastIndexOf -1, so Substring(0) keeps the whole name.
			string vintageClassName = xmlClassAttributeTag.FullyQualifiedName.Substring(xmlClassAttributeTag.FullyQualifiedName.LastIndexOf(".")+1);

			// Write the start tag for the class.
			xmlWriter.WriteStartElement( vintageClassName );
			
			// Write the attributes
			WriteAttributes(xmlWriter, theObject, writeNullValues);

			// Same id rule as Serializer: nested objects get their property name, and collection
			// children get none.
			if (theObjectId != null && theObjectId.Length > 0)
			{
				xmlWriter.WriteStartAttribute("_NAME");
				xmlWriter.WriteString(theObjectId);
				xmlWriter.WriteEndAttribute();
			}
					
			// Write the enums
			WriteEnums(xmlWriter, theObject, writeNullValues);

			// Write the object property data.
			WriteObjects(xmlWriter, theObject, writeNullValues);

			// Write the object Element data.
			WriteElements(xmlWriter, theObject, writeNullValues);

			// Closes the class element after the nested objects and children; the attributes,
			// _NAME and enums all precede them because the writer refuses attributes once content
			// has begun.
			xmlWriter.WriteEndElement();

			// Nested calls pass false, so only the outermost call closes the writer.
			if ( autoCloseWriter )
			{
				xmlWriter.Close();
			}
		}

		/// <summary>
		/// Writes the XmlSerializedData attributes assocated with an AOM object.
		/// </summary>
		/// <param name="xmlWriter">Text writer to which the aom object data will be serialized.</param>
		/// <param name="theObject">Aom object to be serialized.</param>
		/// <param name="writeNullValues">Indicates whether null values should be written out to the XML writer.</param>
		public static void WriteAttributes(XmlTextWriter xmlWriter, AomObjectBase theObject, bool writeNullValues)
		{
			Type xmlAttributeAttributeType = m_assembly.GetType("ValroTro.Aom.Serialization.Attributes.AomXmlAttributeAttribute");

			Type objectType = theObject.GetType();
			PropertyInfo[] propertyInfos = objectType.GetProperties();

			// Scan the object for attribute properties so we can set the
			// attributes as XML attributes.
			foreach(PropertyInfo propertyInfo in propertyInfos)
			{
				// inherit is false here, unlike in Serializer.
				Object[] customAttributes = propertyInfo.GetCustomAttributes(xmlAttributeAttributeType, false);

				if ( customAttributes.Length > 0 )
				{
                    // Null attributes are skipped unless writeNullValues is set, using the same
                    // IsAttributeNull test as Serializer.
                    if (writeNullValues || !theObject.IsAttributeNull(propertyInfo.Name))
                    {
                        xmlWriter.WriteStartAttribute(propertyInfo.Name);

                        // The value comes from a late-bound getter call by property name, with
                        // properties handled in reflection order.
                        Object result = objectType.InvokeMember(propertyInfo.Name, BindingFlags.GetProperty, null, theObject, null);

                        // Every value, dates included, is written through Convert.ToString, which
                        // formats a DateTime with the current culture.
                        xmlWriter.WriteString(Convert.ToString(result));

                        xmlWriter.WriteEndAttribute();

                    }   //  (writeNullValues

				}   //  if (customAttributes.Length == 0)
			}   //  foreach(PropertyInfo propertyInfo in propertyInfos)
		}

		/// <summary>
		/// Writes the XmlSerializedData enum atributes assocated with an AOM object.
		/// </summary>
		/// <param name="xmlWriter">Text writer to which the aom object data will be serialized.</param>
		/// <param name="theObject">Aom object to be serialized.</param>
		/// <param name="writeNullValues">Indicates whether null values should be written out to the XML writer.</param>
		public static void WriteEnums(XmlTextWriter xmlWriter, AomObjectBase theObject, bool writeNullValues)
		{
			Type xmlEnumAttributeType = m_assembly.GetType("ValroTro.Aom.Serialization.Attributes.AomXmlEnumAttribute");

			Type objectType = theObject.GetType();
			PropertyInfo[] propertyInfos = objectType.GetProperties();

			// Scan the object for attribute properties so we can set the
			// attributes as XML attributes.
			foreach(PropertyInfo propertyInfo in propertyInfos)
			{
				Object[] customAttributes = propertyInfo.GetCustomAttributes(xmlEnumAttributeType, false);

				if ( customAttributes.Length > 0 )
				{
                    // IsEnumNull decides whether the enum counts as null, by property name, before
                    // the getter is called.
                    if ( writeNullValues || !theObject.IsEnumNull(propertyInfo.Name) )
                    {

                        Object result = objectType.InvokeMember(propertyInfo.Name, BindingFlags.GetProperty, null, theObject, null);

						if ( customAttributes.Length > 0 )
						{
							// The first AomXmlEnumAttribute on the property supplies the Type
							// setting.
							AomXmlEnumAttribute enumAttribute = customAttributes[0] as AomXmlEnumAttribute;

							if ( enumAttribute != null )
							{
								string value;
								// For enum Colour { Red = 1, Green = 2 } holding Green, Type
								// "String" writes "Green", while any other Type writes "2".
								if ( enumAttribute.Type == "String" )
								{
									value = result.ToString();
								}
								else
								{
									// Enum.Format with "D" writes the underlying integer value as
									// decimal text.
									value = Enum.Format(result.GetType(), result, "D");
								}

								// The attribute is started only after the value is computed, so
								// when the cast above yields null no attribute is written.
								xmlWriter.WriteStartAttribute(propertyInfo.Name);
								xmlWriter.WriteString(value);
								xmlWriter.WriteEndAttribute();
							}
						}
                    }//  (writeNullValues ||
				}   //  if (customAttributes.Length == 0)
			}   //  foreach(PropertyInfo propertyInfo in propertyInfos)   
    
    
		}

		/// <summary>
		/// Writes the AOM objects associated with the XmlSerializedData objects of an AOM object.
		/// </summary>
		/// <param name="xmlWriter">Text writer to which the aom object data will be serialized.</param>
		/// <param name="theObject">Aom object to be serialized.</param>
		/// <param name="writeNullValues">Indicates whether null values should be written out to the XML writer.</param>
		public static void WriteObjects(XmlTextWriter xmlWriter, AomObjectBase theObject, bool writeNullValues)
		{
			Type xmlObjectAttributeType = m_assembly.GetType("ValroTro.Aom.Serialization.Attributes.AomXmlObjectAttribute");

			Type objectType = theObject.GetType();
			PropertyInfo[] propertyInfos = objectType.GetProperties();

			// Scan the object for attribute properties so we can set the
			// attributes as XML attributes.
			foreach(PropertyInfo propertyInfo in propertyInfos)
			{
				Object[] customAttributes = propertyInfo.GetCustomAttributes(xmlObjectAttributeType, false);

				if ( customAttributes.Length > 0 )
				{
                    // Object properties are skipped when IsObjectNull reports null, unless
                    // writeNullValues is set.
                    if ( writeNullValues || !theObject.IsObjectNull(propertyInfo.Name) )
                    {
                        // Each object property's name goes to the Trace listeners before the
                        // property is written.
                        Trace.WriteLine("Property Name: " + propertyInfo.Name);

                        // The as cast yields null for a value that isn't an AomObjectBase.
                        AomObjectBase result = objectType.InvokeMember( propertyInfo.Name, 
                                                                        BindingFlags.GetProperty, 
                                                                        null, 
                                                                        theObject, 
                                                                        null ) as AomObjectBase;
					
                        // Recursion uses this class's Write, so nested objects keep the legacy
                        // layout.
                        if ( result != null )
                        {
                            Write(xmlWriter, result, propertyInfo.Name, writeNullValues, false);
                        }

                    }   //  (writeNullValues ||
				}   //  if (customAttributes.Length == 0)
			}   //  foreach(PropertyInfo propertyInfo in propertyInfos)   
		}

		/// <summary>
		/// Writes the child AOM elements of an AOM object.
		/// </summary>
		/// <param name="xmlWriter">Text writer to which the aom object data will be serialized.</param>
		/// <param name="theObject">Aom object to be serialized.</param>
		/// <param name="writeNullValues">Indicates whether null values should be written out to the XML writer.</param>
		public static void WriteElements(XmlTextWriter xmlWriter, AomObjectBase theObject, bool writeNullValues)
		{
			// Only enumerable objects have child elements; each child is written in enumeration
			// order with an empty id.
			IEnumerable	theEnumerable = theObject as IEnumerable;

			if ( theEnumerable == null )
			{
				return;
			}

			IEnumerator	e = theEnumerable.GetEnumerator();

			while ( e.MoveNext() )
			{
				Write(xmlWriter, e.Current as AomObjectBase, "", writeNullValues, false);
			}
		}		
	}
}
