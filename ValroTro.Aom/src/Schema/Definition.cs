/*
 * Base for a schema defined in code. A derived class supplies the AomStaticSchema of classes with
 * their attributes, enums and child objects, and a factory that creates an object for a schema
 * class name. Once the classes and their parents are defined, BuildInheritanceLists must run so
 * that each class holds its chain of ancestors; the Is...InInheritanceHierarchy lookups search
 * that chain, and DetermineAncestry walks the Inheritance parent map to relate two classes.
 * InstantiateObject reads XML into a SimpleElement through Serializer, checks it with Validator,
 * and passes it to Manufacture, which creates the instance and fills it recursively.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.IO;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Schema.Validation;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Schema.Validation.Errors;

namespace ValroTro.Aom.Schema
{
    /// <summary>
    /// The schema definition class handles all the different 
    /// operations you could possibly perform on a schema (data serialization
    /// and parsing, marshalling and unmarshalling, and other helpful utility
    /// methods that help you validate the schema programmatically and get infomation
    /// about it.
    /// 
    /// To use it, you will need to subclass off of it and define a derived class that overrides
    /// GetStaticSchema and ManufactureInstance.
    /// </summary>
    public abstract class Definition
    {
        #region System Methods

        /// <summary>
        /// Derived classes override this method to return a static schema definition.
        /// </summary>
        /// <returns>See summary</returns>
        public abstract AomStaticSchema GetStaticSchema();

        /// <summary>
        /// Abstract method for creating instances based on the contents of
        /// SchemaClassName
        /// </summary>
        /// <param name="schemaClassName">Name of the class</param>
        /// <returns></returns>
        public abstract AomObjectBase ManufactureInstance(string schemaClassName);

        /// <summary>
        /// Optionally defined by the deriver, this public member is the root namespace
        /// of contents in the schema that will be used when a binary name is generated.
        /// If no value is set, it defaults to null and is ignored. If a value exists,
        /// it is added to the second string in a binary two-tuple class name.
        ///
        /// A binary two-tuple class name is:
        ///
        /// RootNamespaceName.SomeNameSpace.YourClass,YourExecutable
        /// </summary>
        public string RootNamespaceName;
        #endregion
        #region Schema Methods

        /// <summary>
        /// Are the two classes in the passed in set siblings (determine which
        /// ancestor they are related too) or both the same class type. This routine
        /// is used when parsing to determine remoting integrity. Sometimes in
        /// ParseXml a class is found in one location but a class with the same name
        /// is expected. This means that the namespace used to identify the class is the
        /// same as the type that we are expecting. This routine will determine the
        /// inheritance remototing among classes form the same namespace that should be
        /// exchanged across a remoting framework.
        /// </summary>
        /// <param name="firstClass">This is the class that is seen to be a the root of
        /// some branch.</param>
        /// <param name="secondClass">This is a class that may be in the same branch.</param>
        /// <param name="ancestry">This out parameter defines the ancestry of the classes
        /// with respect to each other.</param>
        /// <param name="commonClass">This parameter denotes the most common base class between
        /// the two classes.</param>
        /// <param name="isCollection"></param>
        public virtual void DetermineAncestry(string firstClass, string secondClass, out ClassInheritanceAncestory ancestry, out string commonClass, out bool isCollection)
        {
            // Both names must be non-null and defined in the schema's Classes, or an exception is
            // thrown before any search starts.
            if (firstClass == null)
            {
                throw (new ArgumentNullException("firstClass"));
            }
            if (secondClass == null)
            {
                throw (new ArgumentNullException("secondClass"));
            }

            // Defaults set up front; every path below overwrites all three out values before it
            // returns.
            ancestry = ClassInheritanceAncestory.None;
            isCollection = false;
            commonClass = "";

            // In the walks below, Inheritance maps each class name to its direct parent's name,
            // and an empty string marks a class that extends nothing. Every loop stops on that
            // empty string.
            AomStaticSchema staticSchema = GetStaticSchema();

            if (!staticSchema.Classes.ContainsKey(firstClass))
            {
                throw (new ArgumentOutOfRangeException("firstClass", "Does not exist in the schema. You must specify the name of a defined class. "));
            }
            if (!staticSchema.Classes.ContainsKey(secondClass))
            {
                throw (new ArgumentOutOfRangeException("secondClass", "Does not exist in the schema. You must specify the name of a defined class. "));
            }
            
            // The same name on both sides gives Self, with the class itself as the common class
            // and its own IsCollection flag.
            if (firstClass == secondClass)											//CANONICAL
            {
                ancestry = ClassInheritanceAncestory.Self;
                isCollection = staticSchema.Classes[firstClass].IsCollection;
                commonClass = firstClass;
                return;
            }

            // Climbs from secondClass's parent toward the root looking for firstClass. Example:
            // with C extending B and B extending A, firstClass A and secondClass C visit B and
            // then A, which gives Ancestor with common class A.
            string parent = staticSchema.Inheritance[secondClass];
            while (parent != "")
            {
                if (parent == firstClass)														//CANONICAL
                {
                    ancestry = ClassInheritanceAncestory.Ancestor;
                    isCollection = staticSchema.Classes[firstClass].IsCollection;
                    commonClass = firstClass;
                    return;
                }
                parent = staticSchema.Inheritance[parent];
            }

            // The same climb in the other direction: firstClass C and secondClass A give
            // Descendent with common class A. isCollection is still taken from firstClass here, as
            // it is in every case.
            parent = staticSchema.Inheritance[firstClass];
            while (parent != "")
            {
                if (parent == secondClass)														//CANONICAL
                {
                    ancestry = ClassInheritanceAncestory.Descendent;
                    isCollection = staticSchema.Classes[firstClass].IsCollection;
                    commonClass = secondClass;
                    return;
                }
                parent = staticSchema.Inheritance[parent];
            }

            //find distant relation, if one exists -- this is marginally better than finding out objects
            //are not related, but its still not precise
            string name = secondClass;
            // Neither class is on the other's chain. So for each class on secondClass's chain,
            // starting with secondClass itself, the whole chain of firstClass is searched, and the
            // first match becomes the common class. Example: B1 and B2 both extend A. The name B2
            // finds no match among B1 and A, then the name A matches A, which gives Distant with
            // common class A. The work grows with the product of the two chain lengths.
            while (name != "")
            {
                string name2 = firstClass;
                while (name2 != "")
                {
                    if (name2 == name)																//CANONICAL
                    {
                        ancestry = ClassInheritanceAncestory.Distant;
                        isCollection = staticSchema.Classes[firstClass].IsCollection;
                        commonClass = name2;
                        return;
                    }
                    name2 = staticSchema.Inheritance[name2];
                }
                name = staticSchema.Inheritance[name];
            }

        //CANONICAL
        //none related, everybody goes home
        ancestry = ClassInheritanceAncestory.None;
            // The two chains share no class, so the result is None with an empty common class;
            // isCollection still comes from firstClass.
            isCollection = staticSchema.Classes[firstClass].IsCollection;
            commonClass = "";
            return;
        }	//end of method DetermineAncestry()

        /// <summary>
        /// Checks for an attribute in the inheritance hierarchy. Returns true if
        /// the attribute is there, false if it is not. 
        /// </summary>
        /// <param name="className"></param>
        /// <param name="attributeName"></param>
        public bool IsAttributeInInheritanceHierarchy(string className, string attributeName)
        {
            // Overload for callers that need only the yes/no answer; the definition that was found
            // is discarded.
            AomAttribute attributeDefinition;
            return IsAttributeInInheritanceHierarchy(className, attributeName, out attributeDefinition);
        }

        /// <summary>
        /// Checks for an attribute in the inheritance hierarchy. Returns true if
        /// the attribute is there, false if it is not. If it is in the hierarchy
        /// then returns the definition of the build-time schema definition.
        /// </summary>
        /// <param name="className">Name of class to check for</param>
        /// <param name="attributeName">Name of attribute</param>
        /// <param name="attributeDefinition">Definition</param>
        public bool IsAttributeInInheritanceHierarchy(string className, string attributeName, out AomAttribute attributeDefinition)
        {
            if (className == null)
            {
                throw (new ArgumentNullException("className"));
            }
            if (attributeName == null)
            {
                throw (new ArgumentNullException("attributeName"));
            }
            // Stays null unless a class in the chain declares the attribute.
            attributeDefinition = null;

            AomStaticSchema staticSchema = GetStaticSchema();
            AomClass theClass = staticSchema.Classes[className];
            if (theClass == null)
            {
                throw (new AomApplicationException("The 'className' you specified does not exist in the schema. "));
            }

            // InheritanceList starts with the class itself and then lists its ancestors nearest
            // first, as BuildInheritanceLists fills it. So the nearest definition wins: if both C
            // and its base A declare 'Name', C's definition is returned. The search relies on
            // BuildInheritanceLists having already run.
            foreach (AomClass currentClass in theClass.InheritanceList)
            {
                AomAttribute attribute;
                // TryGetValue leaves attribute null when this class does not declare the name, so
                // the search moves on to the next ancestor.
                currentClass.Attributes.TryGetValue(attributeName, out attribute);
                if (attribute != null)
                {
                    attributeDefinition = attribute;
                    return true;
                }
            }
            // No class in the chain declares the attribute, so the out value stays null.
            return false;
        }	//end of method IsAttributeInInheritanceHierarchy()

        /// <summary>
        /// Checks for an enum in the inheritance hierarchy. Returns true if
        /// the enum type is there, false if it is not.
        /// </summary>
        /// <param name="className"></param>
        /// <param name="enumName"></param>
        public bool IsEnumInInheritanceHierarchy(string className, string enumName)
        {
            // Discards the found definition, like the attribute overload does.
            AomEnum enumDefinition;
            return IsEnumInInheritanceHierarchy(className, enumName, out enumDefinition);
        }

        /// <summary>
        /// Checks for an enum in the inheritance hierarchy. Returns true if
        /// the enum type is there, false if it is not. If it is in the hierarchy
        /// then returns the definition of the build-time schema definition.
        /// </summary>
        /// <param name="className">Name of class to check for</param>
        /// <param name="enumName">Name of enum</param>
        /// <param name="enumDefinition">Definition of the enum</param>
        public bool IsEnumInInheritanceHierarchy(string className, string enumName, out AomEnum enumDefinition)
        {
            if (className == null)
            {
                throw (new ArgumentNullException("className"));
            }
            if (enumName == null)
            {
                throw (new ArgumentNullException("enumName"));
            }

            // Stays null unless some class in the chain declares the enum.
            enumDefinition = null;

            AomStaticSchema staticSchema = GetStaticSchema();
            AomClass theClass = staticSchema.Classes[className];
            if (theClass == null)
            {
                throw (new AomApplicationException("The 'className' you specified does not exist in the schema. "));
            }

            //search up whole inheritance stack
            foreach (AomClass currentClass in theClass.InheritanceList)
            {
                AomEnum theEnum;
                // Enums are searched class by class in the same nearest-first order as attributes;
                // a derived class's enum hides a base enum of the same name.
                currentClass.Enums.TryGetValue(enumName, out theEnum);
                if (theEnum != null)
                {
                    enumDefinition = theEnum;
                    return true;
                }
            }
            // No class in the chain declares the enum, so enumDefinition stays null.
            return false;
        }	//end of method IsEnumInInheritanceHierarchy()

        /// <summary>
        /// Checks for an object in the inheritance hierarchy. Returns true if
        /// the object type is there, false if it is not.
        /// </summary>
        /// <param name="className"></param>
        /// <param name="objectName"></param>
        public bool IsObjectInInheritanceHierarchy(string className, string objectName)
        {
            AomObject objectDefinition;
            // Discards the found object definition and returns only whether one exists.
            return IsObjectInInheritanceHierarchy(className, objectName, out objectDefinition);
        }

        /// <summary>
        /// Checks for an object definition in the inheritance hierarchy. Returns true if
        /// the object type is there, false if it is not. If it is in the hierarchy
        /// then returns the definition of the build-time schema definition.
        /// </summary>
        /// <param name="className">Name of class to check for</param>
        /// <param name="objectName">Name of object</param>
        /// <param name="objectDefinition">The class definition</param>
        public bool IsObjectInInheritanceHierarchy(string className, string objectName, out AomObject objectDefinition)
        {
            if (className == null)
            {
                throw (new ArgumentNullException("className"));
            }
            if (objectName == null)
            {
                throw (new ArgumentNullException("objectName"));
            }

            objectDefinition = null;

            AomStaticSchema staticSchema = GetStaticSchema();
            AomClass theClass = staticSchema.Classes[className];
            if (theClass == null)
            {
                throw (new AomApplicationException("The 'className' you specified does not exist in the schema. "));
            }
            //search up whole inheritance stack
            foreach (AomClass currentClass in theClass.InheritanceList)
            {
                AomObject myObject;
                // Objects holds each class's named child-object definitions. The first class in
                // the chain that declares objectName supplies the definition.
                currentClass.Objects.TryGetValue(objectName, out myObject);
                if (myObject != null)
                {
                    objectDefinition = myObject;
                    return true;
                }
            }
            // No class in the chain declares the child object, so objectDefinition stays null.
            return false;
        }	//end of method IsObjectInInheritanceHierarchy()

        /// <summary>
        /// This method call builds all the inheritance lists for all the classes in
        /// the schema. It should be called by the schema define routine after all
        /// inheritance definitions have been created (all calls to
        /// schema.Classes["xxx"].ExtendsClass = "yyy" )have been completed.
        /// </summary>
        public void BuildInheritanceLists()
        {
            // For every class, follows the parent links upward and appends each class met to the
            // starting class's InheritanceList, beginning with the class itself.
            foreach (KeyValuePair<string, AomClass> theClass in GetStaticSchema().Classes)
            {
                if (theClass.Value == null)
                {
                    return;
                }

                AomClass startingClass = theClass.Value;
                AomClass currentClass = startingClass;
                while (true)
                {
                    // Example: with Ns.C extending Ns.B and Ns.B extending Ns.A, the list for Ns.C
                    // becomes [C, B, A], for Ns.B [B, A], and for Ns.A [A].
                    startingClass.InheritanceList.Add(currentClass);

                    // An empty ExtendsClassName marks a root class and ends its chain.
                    if (currentClass.ExtendsClassName.Length == 0)
                    {
                        break;
                    }

                    // Classes is keyed by namespace-qualified names, so the parent's key joins its
                    // namespace and class name with a dot. A class extending B in namespace Ns
                    // looks up 'Ns.B'.
                    string parentClassName = currentClass.ExtendsNamespaceName + "." + currentClass.ExtendsClassName;
                    AomClass nextClass = GetStaticSchema().Classes[parentClassName];
                    if (nextClass == null)
                    {
                        break;
                    }

                    currentClass = nextClass;
                }
            }
        }	//end of method BuildInheritanceLists()

        #endregion
        #region Serialization Methods

        /// <summary>
        /// Builds an AomObjectBase based on a simple element data structure.
        /// This is used by Serializer. The instance is created by ManufactureInstance
        /// and then the contents of the element are applied to it.
        /// </summary>
        /// <param name="schemaClassName">Type of class to build</param>
        /// <param name="element">SimpleElement object structure</param>
        public AomObjectBase Manufacture(string schemaClassName, SimpleElement element)
        {
            if (schemaClassName == null)
            {
                throw (new ArgumentNullException("schemaClassName"));
            }
            if (element == null)
            {
                throw (new ArgumentNullException("element"));
            }

            // The derived factory decides which concrete object backs schemaClassName. A null
            // result is passed straight back, and nothing is applied to it.
            AomObjectBase theNewObject = ManufactureInstance(schemaClassName);
            if (theNewObject == null)
            {
                return null;
            }

            // Content is applied only after the instance exists, so the factory's defaults are
            // overwritten by whatever the element supplies.
            ApplyElementToObject(schemaClassName, element, theNewObject);

            return theNewObject;
        }	//end of method Manufacture()
        #endregion
        /// <summary>
        /// Fills theObject from element in a fixed order: scalar attributes, then enums, then
        /// single child objects, then collection members.
        /// </summary>
        public void ApplyElementToObject(string schemaClassName, SimpleElement element, AomObjectBase theObject)
        {
            ApplyAttributesToObject(schemaClassName, theObject, element);
            ApplyEnumsToObject(schemaClassName, theObject, element);
            ApplyObjectsToObject(schemaClassName, theObject, element);

            AomClass classDefinition;
            // TryGetValue is used here, so a class name missing from Classes skips the collection
            // step instead of throwing.
            GetStaticSchema().Classes.TryGetValue(schemaClassName, out classDefinition);
            if (classDefinition == null)
            {
                return;
            }

            // Only classes marked IsCollection receive members. Keyed collections take them from
            // KeyedCollectionElementMap, and plain arrays take them from ElementArrayList.
            if (classDefinition.IsCollection)
            {
                if (classDefinition.IsKeyedCollection)
                {
                    ApplyMapObjectsToObject(schemaClassName, theObject, element);
                }
                else
                {
                    ApplyArrayObjectsToObject(schemaClassName, theObject, element);
                }
            }
        }	//end of method ApplyElementToObject()

        /// <summary>
        /// Applies the attributes from a SimpleElement to the schema class
        /// corresponding to the element.
        /// </summary>
        /// <param name="className">Name of class to check for</param>
        /// <param name="theObject">The object</param>
        /// <param name="element">SimpleElement contents</param>
        public void ApplyAttributesToObject(string className, AomObjectBase theObject, SimpleElement element)
        {
            // Each attribute name is checked against the whole inheritance chain of className, so
            // inherited attributes are applied too. SetAttributeQuickly receives the value as it
            // was parsed into the element.
            foreach (KeyValuePair<string, object> theAttribute in element.Attributes)
            {
                bool isDefinedByClass = IsAttributeInInheritanceHierarchy(className, theAttribute.Key);
                if (isDefinedByClass)
                {
                    theObject.SetAttributeQuickly(theAttribute.Key, theAttribute.Value);
                }
                //else silent failure, if annot exist just move along
            }
        }	//end of method ApplyAttributesToObject()

        /// <summary>
        /// Applies the enumeration definitions from a SimpleElement to the
        /// schema class corresponding to the element.
        /// </summary>
        /// <param name="className">Name of the class to check for</param>
        /// <param name="theObject">The object contents</param>
        /// <param name="element">SimpleElement contents</param>
        public void ApplyEnumsToObject(string className, AomObjectBase theObject, SimpleElement element)
        {
            // Enum values arrive as strings and are handed to SetEnumQuickly by name, after the
            // same chain check as attributes; names the chain does not declare are skipped without
            // an error.
            foreach (KeyValuePair<string, string> eNum in element.Enums)
            {
                bool isDefinedByClass = IsEnumInInheritanceHierarchy(className, eNum.Key);
                if (isDefinedByClass)
                {
                    theObject.SetEnumQuickly(eNum.Key, eNum.Value);
                }
            }
        }	//end of method ApplyEnumsToObject()

        /// <summary>
        /// Applies the children contents as definied by the SimpleElement to the
        /// corresponding schema class. Children are defined as non-array, non-keyed
        /// collections that may be defined as properties for a given class.
        /// </summary>
        /// <param name="className">Name of the class to check for</param>
        /// <param name="theObject">The object</param>
        /// <param name="element">SimpleElement object with definitions</param>
        public void ApplyObjectsToObject(string className, AomObjectBase theObject, SimpleElement element)
        {
            foreach (KeyValuePair<string, SimpleElement> elementDefinition in element.ElementMap)
            {
                // Each declared child element is built recursively using its own NodeType, which
                // may name a subclass of the declared type. It is then stored through the public
                // property whose name equals the schema object name.
                bool isDefinedByClass = IsObjectInInheritanceHierarchy(className, elementDefinition.Key);
                if (isDefinedByClass)
                {
                    AomObjectBase theElement = Manufacture(elementDefinition.Value.NodeType, elementDefinition.Value);
                    object[] objectArguments = { theElement };
                    // The property is set by reflection. If Manufacture returned null for the
                    // child, the property is set to null.
                    theObject.GetType ().InvokeMember(elementDefinition.Key, BindingFlags.SetProperty, null, theObject, objectArguments);
                }
                //else silent failure, if annot exist just move along
            }
        }	//end of method ApplyObjectsToObject()

        /// <summary>
        /// Applies the children of a keyed collection as definied by the SimpleElement
        /// to the corresponding schema class (which is defined as keyed collection).
        /// </summary>
        /// <param name="className">Name of the class to check</param>
        /// <param name="theObject">The object to check</param>
        /// <param name="element">SimpleElement with definitions</param>
        public void ApplyMapObjectsToObject(string className, AomObjectBase theObject, SimpleElement element)
        {
            // The dictionary keys are not used. Each child is built from its element and handed to
            // the collection's Add method.
            foreach (KeyValuePair<string, SimpleElement> theChild in element.KeyedCollectionElementMap)
            {
                AomObjectBase childObject = Manufacture(theChild.Value.NodeType, theChild.Value);
                if (childObject == null)
                {
                    // A child that cannot be manufactured ends the loop, so neither it nor any
                    // later child is added.
                    return;
                }

                Type theObjectType = theObject.GetType ();
                object[] objectArguments = { childObject };
                // InvokeMember with InvokeMethod requires theObject to have a public Add method
                // that accepts the single child argument.
                theObjectType.InvokeMember("Add", BindingFlags.InvokeMethod, null, theObject, objectArguments);
            }
        }	//end of method ApplyMapObjectsToObject()

        /// <summary>
        /// Applies the children of an array collection as definied by the SimpleElement
        /// to the corresponding array collection schema class.
        /// </summary>
        /// <param name="className">Name of class to check for</param>
        /// <param name="theObject">The object containing the data</param>
        /// <param name="element">SimpleElement with definitions</param>
        public void ApplyArrayObjectsToObject(string className, AomObjectBase theObject, SimpleElement element)
        {
            // Children are built and added in ElementArrayList order, so the collection receives
            // them in that order.
            foreach (SimpleElement theChild in element.ElementArrayList)
            {
                AomObjectBase childObject = Manufacture(theChild.NodeType, theChild);
                if (childObject == null)
                {
                    // As for keyed collections, a null child stops the remaining children from
                    // being added.
                    return;
                }

                Type theObjectType = theObject.GetType ();
                object[] objectArguments = { childObject };
                theObjectType.InvokeMember("Add", BindingFlags.InvokeMethod, null, theObject, objectArguments);
            }
        }	//end of method ApplyArrayObjectsToObject()

        public AomObjectBase InstantiateObject(string className, string xml)
        {
            // Shorthand for the string overload without forced coercion.
            return InstantiateObject(className, xml, false);
        }

        /// <summary>
        /// Instantiates an object of type CLASSNAME and parses the xml for that object and creates the contents of it
        /// </summary>
        /// <param name="className"></param>
        /// <param name="xml"></param>
        /// <param name="bForceCoersion">If a non-related type is encountered, should we force a coersion (FALSE is the default)?</param>
        public AomObjectBase InstantiateObject(string className, string xml, bool bForceCoersion)
        {
            if (xml == null)
            {
                throw (new ArgumentNullException("xml"));
            }

            // The string is wrapped in a StringReader and an XmlTextReader, so that the
            // reader-based overload does the parsing.
            StringReader stringReader = new StringReader(xml);
            XmlTextReader xmlTextReader = new XmlTextReader(stringReader);

            return InstantiateObject(className, xmlTextReader, bForceCoersion);
        }

        /// <summary>
        /// Instantiates an object of type CLASSNAME and parses the xml for that object and creates the contents of it
        /// </summary>
        /// <param name="className"></param>
        /// <param name="xmlReader"></param>
        public AomObjectBase InstantiateObject(string className, XmlTextReader xmlReader)
        {
			// Shorthand for the reader overload without forced coercion.
			return InstantiateObject(className, xmlReader, false);
		}

		/// <summary>
        /// Instantiates an object of type CLASSNAME and parses the xml for that object and creates the contents of it
        /// </summary>
        /// <param name="className"></param>
        /// <param name="xmlReader"></param>
        /// <param name="bForceCoersion">If a non-related type is encountered, should we force a coersion (FALSE is the default)?</param>
        public AomObjectBase InstantiateObject(string className, XmlTextReader xmlReader, bool bForceCoersion)
        {
            ValidatorContext context;
            // The validation context is dropped in this overload; the out overload is the one that
            // shows why null was returned.
            return InstantiateObject(className, xmlReader, bForceCoersion, out context);
        }

        /// <summary>
        /// Instantiate the object of class type 'className'
        /// </summary>
        /// <param name="className"></param>
        /// <param name="xmlReader"></param>
        /// <param name="bForceCoersion"></param>
        /// <param name="context"></param>
        public AomObjectBase InstantiateObject(string className, XmlTextReader xmlReader, bool bForceCoersion, out ValidatorContext context)
        {
            if (className == null)
            {
                throw (new ArgumentNullException("className"));
            }
            if(xmlReader  == null)
            {
                throw(new ArgumentNullException("xmlReader"));
            }

            // Assigned at the start to satisfy the out parameter. It is set only when validation
            // fails.
            context = null;

            // Serializer reads the whole element tree from the reader before anything is checked
            // or built; className is passed to the read as the expected class.
            SimpleElement theElement = Serializer.Read(xmlReader, this, className);

            Validator validator = new Validator();
            ErrorHandler errorHandler = new ErrorHandler();
            bool validated = false;
            // With forced coercion the element is checked as className; otherwise it is checked as
            // the type the XML names. Example: className 'Ns.Base' with an element whose type is
            // 'Ns.Derived' is checked and built as Ns.Derived by default, but as Ns.Base when
            // bForceCoersion is true.
            if (bForceCoersion)
            {
                validated = validator.Validate(theElement, this, errorHandler, className, "");
            }
            else
            {
                validated = validator.Validate(theElement, this, errorHandler, theElement.NodeType, "");
            }

            // On failure null is returned and context carries the validator's context; on success
            // context stays null.
            if (validated == false)
            {
                context = validator.Context;
                return null;
            }

            AomObjectBase theObject;
            // Manufacture uses the same class choice as validation, so the object built is of the
            // class that was checked.
            if (bForceCoersion)
            {
                theObject = Manufacture(className, theElement);
            }
            else
            {
                theObject = Manufacture(theElement.NodeType, theElement);
            }

            return theObject;
        }	//end of method InstantiateObject()
    }	//end of class Definition
}	//end of namespace
