/*
 * Writes AOM objects to XML by reflection and reads XML back into a tree of SimpleElement nodes.
 * Write opens an element named after the class's AomXmlClassAttribute, then fills it through
 * WriteAttributes, the id, WriteEnums, WriteObjects and WriteElements. The last two recurse into
 * Write for object-valued properties and for enumerated children. All XML attributes are written
 * before any child element, because an XmlTextWriter rejects attributes once element content has
 * begun. The Read overloads all lead to one stack-based loop that mirrors element nesting and can
 * check the root element against a schema class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;


using ValroTro.Aom;
using ValroTro.Aom.Attributes;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Schema.Structures;


namespace ValroTro.Aom.Serialization
{
	/// <remarks>
    /// Provides methods for converting and serializing AOM objects to an XML document.
	/// </remarks>
	public class Serializer
	{
		/// <summary>
		/// Every attribute type is looked up by full name in the assembly that defines Serializer,
		/// so the attribute classes must live there.
		/// </summary>
		public static Assembly	m_assembly = Assembly.GetAssembly(typeof(Serializer));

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
            if (xmlWriter == null)
            {
                throw new ArgumentNullException("xmlWriter");
            }

			if ( theObject == null )
			{
                throw new ArgumentNullException("theObject");
			}

            if (theObjectId == null)
            {
                throw new ArgumentNullException("theObjectId");
            }

			Type xmlClassAttributeType = m_assembly.GetType("ValroTro.Aom.Serialization.Attributes.AomXmlClassAttribute");

			// Passing true also finds the class attribute when it is declared on a base class.
			object[] customAttributes = theObject.GetType().GetCustomAttributes(xmlClassAttributeType, true);

			// An object whose class carries no class attribute writes nothing at all, not even an
			// empty element.
			if ( customAttributes.Length == 0 )
			{
				return;
			}

			// Indented formatting is set on every call, which changes the caller's writer for
			// everything written after it.
			xmlWriter.Formatting = System.Xml.Formatting.Indented;

			// The first attribute found supplies the element name.
			AomXmlClassAttribute xmlClassAttributeTag = customAttributes[0] as AomXmlClassAttribute;

			// Write the start tag for the class.
			xmlWriter.WriteStartElement( xmlClassAttributeTag.FullyQualifiedName );
			
			// Write the attributes
			WriteAttributes(xmlWriter, theObject, writeNullValues);

			// Nested objects get their property name as id, while collection children pass an
			// empty id and so get no id attribute.
			if ( theObjectId != null && theObjectId.Length > 0 )
			{
				xmlWriter.WriteStartAttribute("id");
				xmlWriter.WriteString(theObjectId);
				xmlWriter.WriteEndAttribute();
			}

			// Enums must come before WriteObjects and WriteElements open child elements; otherwise
			// the writer throws on attributes written after content.
			WriteEnums(xmlWriter, theObject, writeNullValues);

			// Write the object property data.
			WriteObjects(xmlWriter, theObject, writeNullValues);

			// Write the object Element data.
			WriteElements(xmlWriter,theObject,writeNullValues);

			// Closes the class element, including any children written above.
			xmlWriter.WriteEndElement();

			// Nested calls always pass false, so only the outermost Write closes the writer.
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

            if (xmlWriter == null)
            {
                throw new ArgumentNullException("xmlWriter");
            }

			if ( theObject == null )
			{
                throw new ArgumentNullException("theObject");
			}

			// If the attribute type isn't in the assembly, this stops with ApplicationException
			// before any property is examined.
			Type xmlAttributeAttributeType = m_assembly.GetType("ValroTro.Aom.Serialization.Attributes.AomXmlAttributeAttribute");

            if (xmlAttributeAttributeType == null)
            {
                throw new ApplicationException("ERROR: The 'ValroTro.Aom.Serialization.Attributes.AomXmlAttributeAttribute' attribute definition was not found in the assembly. ");
            }

			Type objectType = theObject.GetType();
			PropertyInfo[] propertyInfos = objectType.GetProperties();

			// Scan the object for attribute properties so we can set the
			// attributes as XML attributes.
			foreach(PropertyInfo propertyInfo in propertyInfos)
			{
				// Only public properties carrying AomXmlAttributeAttribute are written.
				Object[] customAttributes = propertyInfo.GetCustomAttributes(xmlAttributeAttributeType, true);

				if ( customAttributes.Length > 0 )
				{
                    // Null attributes are skipped unless writeNullValues is set; whether a value
                    // is null is asked of the object by property name, not judged from the value
                    // itself.
                    if ( writeNullValues || !theObject.IsAttributeNull(propertyInfo.Name) )
                    {
                        // The XML attribute is named exactly as the C# property.
                        xmlWriter.WriteStartAttribute(propertyInfo.Name);

                        // The value is fetched with a late-bound getter call, with properties
                        // handled in the order reflection returns them.
                        Object result = objectType.InvokeMember( propertyInfo.Name, 
                                                                 BindingFlags.GetProperty, 
                                                                 null, 
                                                                 theObject, 
                                                                 null );

						// Dates need the schema's attribute type to choose between a time-only
						// text form and a full date-time text form.
						if ( result is DateTime )
						{
							AomAttribute attributeDefinition;
							// If the attribute isn't found in the class's schema inheritance
							// chain, or its type is neither "time" nor "datetime", nothing is
							// written between start and end, giving an empty attribute value.
							if ( theObject.AomSchemaDefinition.IsAttributeInInheritanceHierarchy(theObject.AomSchemaClassName, propertyInfo.Name, out attributeDefinition) )
							{
								if ( attributeDefinition.Type == "time" )
								{
									xmlWriter.WriteString( AomDateTime.WriteTime( ( DateTime) result ) );
								}
								else if ( attributeDefinition.Type == "datetime" )
								{
									xmlWriter.WriteString( AomDateTime.WriteDateTime( ( DateTime) result ) );
								}
							}
						}
						else
						{
							// Convert.ToString renders other values in the invariant culture, as the
							// validator reads reals back; a null becomes an empty string.
							xmlWriter.WriteString(Convert.ToString(result, System.Globalization.CultureInfo.InvariantCulture));
						}

                        xmlWriter.WriteEndAttribute();
                    }   //  (writeNullValues ||
				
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
            if (xmlWriter == null)
            {
                throw new ArgumentNullException("xmlWriter");
            }

            if (theObject == null)
            {
                throw new ArgumentNullException("theObject");
            }			

			// Enum properties are found through AomXmlEnumAttribute, separately from the plain
			// attributes above.
			Type xmlEnumAttributeType = m_assembly.GetType("ValroTro.Aom.Serialization.Attributes.AomXmlEnumAttribute");

			Type objectType = theObject.GetType();
			PropertyInfo[] propertyInfos = objectType.GetProperties();

			// Scan the object for attribute properties so we can set the
			// attributes as XML attributes.
			foreach(PropertyInfo propertyInfo in propertyInfos)
			{
				Object[] customAttributes = propertyInfo.GetCustomAttributes(xmlEnumAttributeType, true);

				if ( customAttributes.Length > 0 )
				{
                    // IsEnumNull, the enum counterpart of IsAttributeNull, decides whether an enum
                    // counts as null.
                    if (writeNullValues || !theObject.IsEnumNull(propertyInfo.Name))
                    {

                        xmlWriter.WriteStartAttribute(propertyInfo.Name);

                        Object result = objectType.InvokeMember(propertyInfo.Name, BindingFlags.GetProperty, null, theObject, null);

                        // Convert.ToString on an enum writes its member name, for example Green
                        // rather than 2.
                        xmlWriter.WriteString(Convert.ToString(result));

                        xmlWriter.WriteEndAttribute();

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
            if (xmlWriter == null)
            {
                throw new ArgumentNullException("xmlWriter");
            }

            if (theObject == null)
            {
                throw new ArgumentNullException("theObject");
            }			

			Type xmlObjectAttributeType = m_assembly.GetType("ValroTro.Aom.Serialization.Attributes.AomXmlObjectAttribute");

			Type objectType = theObject.GetType();
			PropertyInfo[] propertyInfos = objectType.GetProperties();

			// Scan the object for attribute properties so we can set the
			// attributes as XML attributes.
			foreach(PropertyInfo propertyInfo in propertyInfos)
			{
				Object[] customAttributes = propertyInfo.GetCustomAttributes(xmlObjectAttributeType, true);

				if ( customAttributes.Length > 0 )
				{
                    // A property that reports null is skipped unless writeNullValues is set.
                    if ( writeNullValues || !theObject.IsObjectNull(propertyInfo.Name))
                    {
                        // The as cast gives null for a value that isn't an AomObjectBase.
                        AomObjectBase result = objectType.InvokeMember( propertyInfo.Name, 
                                                                        BindingFlags.GetProperty, 
                                                                        null, 
                                                                        theObject, 
                                                                        null ) as AomObjectBase;
					
                        // The child is written as a nested element whose id is the property name,
                        // so a property named Owner gives an element with id="Owner".
                        if (result != null)
                        {
                            Serializer.Write(xmlWriter, result, propertyInfo.Name, writeNullValues, false);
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
            if (xmlWriter == null)
            {
                throw new ArgumentNullException("xmlWriter");
            }

            if (theObject == null)
            {
                throw new ArgumentNullException("theObject");
            }		

			// Only objects that are themselves enumerable have child elements; others return here
			// with nothing written.
			IEnumerable	theEnumerable = theObject as IEnumerable;

			if ( theEnumerable == null )
			{
				return;
			}

			IEnumerator	e = theEnumerable.GetEnumerator();

			// Children are written in enumeration order, each as a full nested element through
			// Write.
			while ( e.MoveNext() )
			{
				// A child that isn't an AomObjectBase is passed on as null.
				Serializer.Write(xmlWriter, e.Current as AomObjectBase, "", writeNullValues, false);
			}
		}	
    
    	/// <summary>
		/// Reads XML data into a <see cref="SimpleElement"/> object.
        /// </summary>
        /// <param name="xmlReader">The XML text reader that provides the XML data.</param>
        /// <returns><see cref="SimpleElement"/> object that stores the structured information that has been read from the XML reader.</returns>
		public static SimpleElement Read(XmlTextReader xmlReader)
		{
            if (xmlReader == null )
            {
                throw new ArgumentNullException("xmlReader");
            }

            // A fresh root element is created and filled by the four-argument Read.
            SimpleElement rootElement = new SimpleElement();

            // Passing null for both the schema and the class name skips the root check.
            Read(xmlReader, rootElement, null, null);

            return rootElement;
		}

        /// <summary>
        /// Reads XML data into a <see cref="SimpleElement"/> object.
        /// </summary>
        /// <param name="xmlReader">The XML text reader that provides the XML data.</param>
        /// <param name="theElement"><see cref="SimpleElement"/> object that stores the structured information that has been read from the XML reader.</param>
        public static void Read(XmlTextReader xmlReader, SimpleElement theElement)
        {
            // The caller's element becomes the root: its NodeType and Attributes are set from the
            // document's root element.
            Read(xmlReader, theElement, null, null);
        }

        /// <summary>
        /// Reads XML data into a <see cref="SimpleElement"/> object.
        /// </summary>
        /// <param name="xmlReader">The XML text reader that provides the XML data.</param>
        /// <param name="theSchema">The XML schema to be used to test XML object nesting compatibility.</param>
        /// <param name="rootSchemaClassType">The name of the schema class type for the root element.</param>
        /// <returns><see cref="SimpleElement"/> object that stores the structured information that has been read from the XML reader.</returns>
        public static SimpleElement Read(XmlTextReader xmlReader, Schema.Definition theSchema, string rootSchemaClassType)
        {
            if (xmlReader == null)
            {
                throw new ArgumentNullException("xmlReader");
            }

            // This is the schema-checking form; both schema arguments are validated in the
            // four-argument Read.
            SimpleElement rootElement = new SimpleElement();

            Read(xmlReader, rootElement, theSchema, rootSchemaClassType);

            return rootElement;
        }

        /// <summary>
        /// Reads XML data into a <see cref="SimpleElement"/> object.
        /// </summary>
        /// <param name="xmlReader">The XML text reader that provides the XML data.</param>
        /// <param name="theElement"><see cref="SimpleElement"/> object that stores the structured information that has been read from the XML reader.</param>
        /// <param name="theSchema">The XML schema to be used to test XML object nesting compatibility.</param>
        /// <param name="rootSchemaClassType">The name of the schema class type for the root element.</param>
        public static void Read(XmlTextReader xmlReader, SimpleElement theElement, Schema.Definition theSchema, string rootSchemaClassType)
        {
            if (xmlReader == null)
            {
                throw new ArgumentNullException("xmlReader");
            }
            if (theElement == null)
            {
                throw new ArgumentNullException("theElement");
            }
            // The schema and the root class name must be given together: supplying only one throws
            // ArgumentNullException naming the missing one.
            if (theSchema == null && rootSchemaClassType != null)
            {
                throw new ArgumentNullException("theSchema");
            }
            if (theSchema != null && rootSchemaClassType == null)
            {
                throw new ArgumentNullException("rootSchemaClassType");
            }

            // The stack holds the chain of open elements, from the root down to the one whose
            // children are being read.
            Stack<SimpleElement> currentLevels = new Stack<SimpleElement>();

            // Pretend that the current level is the root element (no parent element)
            SimpleElement currentLevelElement = theElement;

            // Now go through the XML, starting object open tags are interpreted
            // as meaning that a new element has been added.  Close tags are
            // interpreted as the end of an element.

            while (xmlReader.Read())
            {
                // Reset for each node; it marks a self-closing element that must be popped right
                // after it is pushed.
                bool endParseLevel = false;

                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    // IsEmptyElement is read before the attribute loop below moves the reader off
                    // the element node.
                    endParseLevel = xmlReader.IsEmptyElement;

                    // An empty stack means this is the document's root element, and only the root
                    // is checked against the schema.
                    if (currentLevels.Count == 0)
                    {
                        if (rootSchemaClassType != null)
                        {
                            // Use the theSchema to work out whether the root class type can contain the element just encountered.
                            Schema.ClassInheritanceAncestory ancestory = Schema.ClassInheritanceAncestory.Undefined;

                            try
                            {
                                string commonClassName;
                                bool isCollection;

                                // DetermineAncestry reports how the element name relates to the
                                // root class; its other outputs are not used here.
                                theSchema.DetermineAncestry(rootSchemaClassType, xmlReader.Name, out ancestory, out commonClassName, out isCollection);
                            }
                            catch (Exception)
                            {
                                // Any failure inside DetermineAncestry is reported as
                                // NonRelatedClassTypeException, and the original exception is
                                // discarded.
                                throw new NonRelatedClassTypeException(xmlReader.Name, rootSchemaClassType, theSchema);
                            }
                            // Both an undefined ancestry and a None ancestry count as unrelated.
                            if (ancestory == Schema.ClassInheritanceAncestory.Undefined || ancestory == Schema.ClassInheritanceAncestory.None)
                            {
                                throw new NonRelatedClassTypeException(xmlReader.Name, rootSchemaClassType, theSchema);
                            }
                        }

                    }


                    // For every element below the root, a new SimpleElement is appended to the
                    // parent on top of the stack; the root element instead fills the caller's
                    // element.
                    if (currentLevels.Count > 0)
                    {
                        // Element, add an element to current level element
                        SimpleElement newElement = new SimpleElement();
                        currentLevels.Peek().ElementList.Add(newElement);
                        currentLevelElement = newElement;
                    }
                    // Set the type of the current 'level' element.
                    currentLevelElement.NodeType = xmlReader.Name;
                    // If the xml element has attributes, add them to the level element attribute hash table
                    if (xmlReader.HasAttributes)
                    {
                        // MoveToNextAttribute visits every attribute once, and assignment by key
                        // stores each name with its value.
                        while (xmlReader.MoveToNextAttribute())
                        {
                            currentLevelElement.Attributes[xmlReader.Name] = xmlReader.Value;
                        }
                    }
                    // Pushed even when self-closing, so the pop below can treat empty elements and
                    // closed elements the same way.
                    currentLevels.Push(currentLevelElement);
                }

                // After the attribute loop the reader sits on an attribute node, so a self-closing
                // element is recognised only through endParseLevel.
                if ((xmlReader.NodeType == XmlNodeType.EndElement) || endParseLevel)
                {
                    // Popping leaves currentLevelElement on the finished element rather than its
                    // parent, which is harmless because the next element attaches to Peek(). Trace
                    // for <a x="1"><b/></a>: a fills the root and is pushed; b is appended to a,
                    // pushed and popped at once; and </a> pops a, leaving the stack empty.
                    currentLevelElement = currentLevels.Pop();
                }
            }// while xml reader goes through elements
        }
    }   //  "public class Serializer"
}
