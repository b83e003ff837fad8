/*
 * Validates a tree of SimpleElement nodes read from XML against a schema Definition, correcting or
 * pruning the tree in place as it goes. Every method shares one ValidatorContext that holds the
 * current element, its resolved class, a dotted path and the ErrorHandler. Validate seeds that
 * context, and ValidateElement then works on whatever context.Element holds: it resolves the
 * class, moves enum-named attributes into Enums, prunes children, validates attributes and enums,
 * and recurses into the children through ValidateElements. The handler's callbacks decide whether
 * validation continues after a fault and can supply corrected values. The first false from any
 * stage ends the whole walk with false.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml.Schema;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using ValroTro.Aom;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Schema.Validation.Errors;
using ValroTro.Aom.Xml;
using ValroTro.Aom.Serialization;

namespace ValroTro.Aom.Schema.Validation
{
    /// <summary>
    /// One Validator owns a single context that is reused across the whole recursive walk, so each
    /// call to Validate overwrites the state left by the previous run.
    /// </summary>
    public class Validator
    {
        /// <summary>
        /// Mutable state read and written by every method here. Recursive calls overwrite Element,
        /// Class, Path and the two type names, and only Path is saved and restored around each
        /// child.
        /// </summary>
        public ValidatorContext Context;

        public Validator()
        {
            Context = new ValidatorContext();
        }

        /// <summary>
        /// Throws on null arguments, except rootId. A null rootId leaves the root path empty,
        /// because concatenating null onto "" yields "". Returns false as soon as any stage fails
        /// or the handler asks to stop.
        /// </summary>
        public bool Validate(SimpleElement element, Definition schema, ErrorHandler handler, string rootElementType, string rootId)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }

            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            if (rootElementType == null)
            {
                throw new ArgumentNullException("rootElementType");
            }

            // The context is reset so that results and the path from an earlier run do not carry
            // into this one. The root is both the instance and the current element at the start.
            Context.ContextResult.Clear();
            Context.Instance = element;
            Context.Schema = schema;
            Context.Path = "";
            Context.Element = element;
            Context.Handler = handler;
            Trace.WriteLine("Validate: Start");
            // ValidateElement reads context.Element rather than a parameter, which is why Element
            // is set above before this call.
            bool ret = ValidateElement(Context, rootElementType, rootId);
            Trace.WriteLine("Validate: End");
            return ret;
        }

        /// <summary>
        /// Validates context.Element against the expected schema type, so callers must point
        /// context.Element at the node first. The path grows by one segment. For example, Path
        /// "Root" with elementId "Item(3)" becomes "Root.Item(3)", and an empty path takes the id
        /// alone.
        /// </summary>
        public bool ValidateElement(ValidatorContext context, string AomSchemaClassType, string elementId)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (AomSchemaClassType == null)
            {
                throw new ArgumentNullException("AomSchemaClassType");
            }

            if (context.Path == "")
            {
                context.Path += elementId;
            }
            else
            {
                context.Path = context.Path + "." + elementId;
            }

            ClassInheritanceAncestory ancestory = ClassInheritanceAncestory.Undefined;
            context.AomSchemaClassType = AomSchemaClassType;
            context.XmlElementType = context.Element.NodeType;
            string intermediaryClass = null;
            bool isCollection = false;
            // Relates the expected schema type to the XML node's own type. The outputs say how the
            // two are related and, for the Distant case, which intermediary class lies between
            // them.
            context.Schema.DetermineAncestry(AomSchemaClassType, context.Element.NodeType, out ancestory, out intermediaryClass, out isCollection);

            // An unrelated node type fails immediately, without calling the handler.
            if (ancestory == ClassInheritanceAncestory.None)
            {
                // The XML element type passed in isn't in the path of the schema type passed in. Fail. 
                return false;
            }

            AomClass classDefinition;

            // Self, Descendent and Ancestor validate against the class named by the XML node type.
            // Distant uses the intermediary class instead. If the dictionary lacks the key, the
            // indexer throws KeyNotFoundException.
            switch (ancestory)
            {
                case ClassInheritanceAncestory.Self:
                    classDefinition = context.Schema.GetStaticSchema().Classes[context.XmlElementType];
                    context.Class = classDefinition;
                    break;

                case ClassInheritanceAncestory.Descendent:
                    classDefinition = context.Schema.GetStaticSchema().Classes[context.XmlElementType];
                    context.Class = classDefinition;
                    break;

                case ClassInheritanceAncestory.Ancestor:
                    classDefinition = context.Schema.GetStaticSchema().Classes[context.XmlElementType];
                    context.Class = classDefinition;
                    break;

                case ClassInheritanceAncestory.Distant:
                    classDefinition = context.Schema.GetStaticSchema().Classes[intermediaryClass];
                    context.Class = classDefinition;
                    break;
            }

            bool res = false;
            // Attributes are sorted into attributes and enums before the children are pruned. Both
            // steps run against the class resolved above, before the node type is rewritten below.
            ProcessAttributesIntoAttributesAndEnums(context, context.Class, context.Element);
            res = ProcessElements(context, context.Class, context.Element);

            if (res == false)
            {
                return false;
            }

            // After pruning, Descendent and Distant nodes are relabelled with the expected schema
            // type. ValidateElements later looks up the class by element.NodeType, so it sees the
            // schema type, while context.Class still holds the class resolved from the XML type.
            switch (ancestory)
            {
                case ClassInheritanceAncestory.Descendent:
                    context.Element.NodeType = AomSchemaClassType;
                    context.XmlElementType = AomSchemaClassType;
                    break;

                case ClassInheritanceAncestory.Distant:
                    context.Element.NodeType = AomSchemaClassType;
                    context.XmlElementType = AomSchemaClassType;
                    break;

                case ClassInheritanceAncestory.Self:

                default:
                    break;
            }

            // Attributes, then enums, then children are validated, and each stage returns false at
            // once so later stages never run on a failed node.
            res = ValidateAttributes(context, context.Class, context.Element);

            if (res == false)
            {
                return false;
            }

            res = ValidateEnums(context, context.Class, context.Element);

            if (res == false)
            {
                return false;
            }

            res = ValidateElements(context, context.Class, context.Element, context.Element.ElementList);

            if (res == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recurses into each child of element and removes keyed duplicates from elementList while
        /// it iterates. The parent's class is looked up again from element.NodeType, which
        /// ValidateElement may already have rewritten to the schema type. Any child whose node type
        /// has no class in the schema makes the whole call fail.
        /// </summary>
        public bool ValidateElements(ValidatorContext context, AomClass classDefinition, SimpleElement element, List<SimpleElement> elementList)
        {
            int enumIndexer = 0;
            AomClass memberClassDefinition;
            SimpleElement memberElement;
            AomClass memberElementClassDefinition;

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (classDefinition == null)
            {
                throw new ArgumentNullException("classDefinition");
            }

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (elementList == null)
            {
                throw new ArgumentNullException("elementList");
            }

            bool res = false;
            res = context.Schema.GetStaticSchema().Classes.TryGetValue(element.NodeType, out memberClassDefinition);
            
            if (res == false) 
            {
                return false;
            }

            for (int elementCounter = 0; elementCounter < elementList.Count; elementCounter++)
            {
                memberElement = elementList[elementCounter];
                res = context.Schema.GetStaticSchema().Classes.TryGetValue(memberElement.NodeType, out memberElementClassDefinition);

                if (res == false)
                {
                    return false;
                }

                object memberId = "";
                bool success = false;
                // A child with an id is a named object. It must exist in the parent class's
                // inheritance hierarchy, and it is validated against the object's declared type
                // with the id as its path segment. ProcessElements has already removed ids that
                // are not found, so the else branch normally does not run.
                res = memberElement.Attributes.TryGetValue("id", out memberId);
                
                if (res == true) 
                {
                    res = false;
                    
                    AomObject referencedObject;
                    res = context.Schema.IsObjectInInheritanceHierarchy(memberClassDefinition.FullyQualifiedName, memberId.ToString(), out referencedObject);

                    if (res == true)
                    {
                        string previousPath = context.Path;
                        context.Element = memberElement;
                        success = ValidateElement(context, referencedObject.FullyQualifiedTypeName, memberId.ToString());
                        
                        if (success == false)
                        {
                            return false;
                        }
                        
                        // The path is restored after the child returns, so the next sibling's
                        // segment is appended to the parent's path rather than to this child's.
                        context.Path = previousPath;
                    }
                    else
                    {
                        return false;
                    }

                    continue;
                }

                // ValidateElement works on context.Element, so it must point at this child before
                // any recursive call below.
                context.Element = memberElement;
                
                // Children without an id are only recursed into for collection classes. For other
                // classes, ProcessElements has already removed such children.
                if (classDefinition.IsCollection == false)
                {
                    continue;
                }

                object classKey = null;
                string aomType = "";

                if (classDefinition.IsKeyedCollection == true)
                {
                    AomClass keyedClassDefinition;
                    res = context.Schema.GetStaticSchema().Classes.TryGetValue(classDefinition.ElemType, out keyedClassDefinition);
                    if (res == false)
                    {
                        return false;
                    }

                    // Attributes are sorted here, before the key is read, because the child has
                    // not been through ValidateElement yet. A key name that matches an enum of the
                    // child's class is moved into Enums and is then not found as an attribute.
                    ProcessAttributesIntoAttributesAndEnums(context, memberElementClassDefinition, memberElement);
                    res = memberElement.Attributes.TryGetValue(classDefinition.Key, out classKey);

                    if (res == true) 
                    {   
                        // Convert for filesystem safety
                        classKey = Helpers.EncodeXMLCompatibleString(classKey.ToString());
                        // The encoded key becomes the path segment, so a key of Alpha gives a
                        // segment of Item("Alpha") after encoding.
                        aomType = "Item(\"" + classKey + "\")";
                    }
                    else
                    {
                        AomAttribute keyAttribute;
                        res = context.Schema.IsAttributeInInheritanceHierarchy(keyedClassDefinition.FullyQualifiedName, classDefinition.Key, out keyAttribute);
                        
                        if (res == false)
                        {
                            return false;
                        }

                        // A missing key attribute is filled with the schema default and written
                        // back onto the element. Every child without a key therefore shares the
                        // default key, and only the first one is kept.
                        memberElement.Attributes[classDefinition.Key] = keyAttribute.Default;
                        
                        classKey = Helpers.EncodeXMLCompatibleString(keyAttribute.Default);
                        aomType = "Item(\"" + classKey + "\")";
                    }

                    SimpleElement dummyElement;

                    // KeyedCollectionElementMap lives on the parent element and records keys
                    // already accepted, so a second child with the same key is treated as a clash.
                    res = element.KeyedCollectionElementMap.TryGetValue(classKey.ToString(), out dummyElement);
                    
                    if (res == true)
                    {
                        // We already have this item in the children.
                        
                        if (context.Handler != null)
                        {
                            success = context.Handler.OnClashingKeyedItem(context, classDefinition, keyedClassDefinition, classKey.ToString());
                            
                            if (success == false)
                            {
                                return false;
                            }
                        }

                        // The duplicate is dropped whether or not a handler exists. The counter is
                        // stepped back so the next sibling is not skipped: removing index 1 from
                        // [a,b,c] gives [a,c], the counter returns to 0, and the loop's increment
                        // lands on c.
                        elementList.RemoveAt(elementCounter);
                        elementCounter--;
                    }
                    else
                    {
                        string previousPath = context.Path;
                        
                        success = ValidateElement(context, classDefinition.ElemType, aomType);
                        
                        if (success == false)
                        {
                            return false;
                        }

                        context.Path = previousPath;

                        // The key is recorded only after the child validates, so a child that
                        // failed never blocks a later one.
                        element.KeyedCollectionElementMap[classKey.ToString()] = memberElement;
                    }
                }
                else
                {
                    // Must be an Indexed or Enum collection
                    aomType = "Item(" + Convert.ToString(enumIndexer) + ")";
                    // Indexed and enum collections number their children from zero in order. Only
                    // id-less children are counted, so the third such child is validated under the
                    // path segment Item(2).
                    string previousPath = context.Path;
                    success = ValidateElement(context, classDefinition.ElemType, aomType);
                    context.Path = previousPath;
                    
                    if (success == false)
                    {
                        return false;
                    }

                    enumIndexer++;
                }
            }

            return true;
        }

        /// <summary>
        /// Moves each attribute that the class declares as an enum into element.Enums, and deletes
        /// any that is neither an attribute nor an enum of the class. The id attribute is always
        /// left in place. If an attribute value is null, the method returns at once and leaves any
        /// attributes not yet visited unsorted.
        /// </summary>
        public void ProcessAttributesIntoAttributesAndEnums(ValidatorContext context, AomClass classDefinition, SimpleElement element)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (classDefinition == null)
            {
                throw new ArgumentNullException("classDefinition");
            }

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            Dictionary<string, object>.Enumerator enumerator = element.Attributes.GetEnumerator();

            while (enumerator.MoveNext())
            {
                KeyValuePair<string, object> kv = enumerator.Current;

                if (kv.Value == null) 
                {
                    return;
                }
                
                bool success = false;

                if (kv.Key != "id")
                {
                    
                    success = false;

                    success = context.Schema.IsAttributeInInheritanceHierarchy(classDefinition.FullyQualifiedName, kv.Key);
                    
                    if (success == false)
                    {
                        // Try Enum instead...
                        success = context.Schema.IsEnumInInheritanceHierarchy(classDefinition.FullyQualifiedName, kv.Key);
                        
                        if (success == true)
                        {
                            element.Enums[kv.Key] = kv.Value.ToString();
                            element.Attributes.Remove(kv.Key);
                            // Removing an entry invalidates a Dictionary enumerator, so the scan
                            // restarts from the beginning. Entries already kept are visited again
                            // and pass through unchanged, and the loop ends once a full pass makes
                            // no removal.
                            enumerator = element.Attributes.GetEnumerator();
                        }
                        else
                        {
                            // Neither an attribute nor an enum of this class.
                            element.Attributes.Remove(kv.Key);
                            enumerator = element.Attributes.GetEnumerator();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prunes element.ElementList in place before validation. Named children must be objects of
        /// the class and must not repeat. Unnamed children are kept only in collections whose
        /// element type they relate to, and are also copied to ElementArrayList. Every removal
        /// steps the counter back so that the shifted next child is still visited.
        /// </summary>
        public bool ProcessElements(ValidatorContext context, AomClass classDefinition, SimpleElement element)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (classDefinition == null)
            {
                throw new ArgumentNullException("classDefinition");
            }

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            context.Class = classDefinition;

            for (int elementCounter = 0; elementCounter < element.ElementList.Count; elementCounter++)
            {
                SimpleElement tmpElement = element.ElementList[elementCounter];

                object id;
                tmpElement.Attributes.TryGetValue("id", out id);

                if (id != null)
                {
                    bool success;
                    AomObject aomObject;
                    success = context.Schema.IsObjectInInheritanceHierarchy(classDefinition.FullyQualifiedName, id.ToString(), out aomObject);
                    // An id unknown to the class's hierarchy is dropped silently, without
                    // consulting the handler.
                    if (!success)
                    {
                        element.ElementList.RemoveAt(elementCounter);
                        elementCounter--;
                        continue;
                    }

                    SimpleElement existingElement;
                    // ElementMap holds ids already accepted at this level, so the first occurrence
                    // of an id wins and later ones are clashes.
                    element.ElementMap.TryGetValue(id.ToString(), out existingElement);

                    if (existingElement == null)
                    {
                        if (aomObject != null)
                        {
                            ClassInheritanceAncestory ancestory;
                            bool isCollection;
                            string intermediaryClass;
                            context.Schema.DetermineAncestry(aomObject.FullyQualifiedTypeName, tmpElement.NodeType, out ancestory, out intermediaryClass, out isCollection);
                            if (ancestory == ClassInheritanceAncestory.None)
                            {
                                // The object does not validate against the type in the schema.
                                if (context.Handler != null)
                                {
                                    // When no handler is set, or it returns true, the mistyped
                                    // object is removed and the scan continues.
                                    bool continueValidation = context.Handler.OnInvalidObjectType(context, aomObject, tmpElement.NodeType, id.ToString());
                                    if (continueValidation == false)
                                    {
                                        return false;
                                    }
                                }
                                // Remove the object so it doesn't break the application that consumes the SIR.
                                element.ElementList.RemoveAt(elementCounter);
                                elementCounter--;
                                continue;
                            }
                            // Only ids whose type relates to the schema object are recorded, so a
                            // removed mistyped child does not block a later child with the same
                            // id.
                            element.ElementMap[id.ToString()] = tmpElement;
                        }
                    }
                    else
                    {
                        // The object already exists at this level.
                        if (context.Handler != null)
                        {
                            bool continueValidation = context.Handler.OnClashingObjectId(context, id.ToString());
                            if (continueValidation == false)
                            {
                                return false;
                            }
                        }

                        // The clashing duplicate is removed even when no handler is set.
                        element.ElementList.RemoveAt(elementCounter);
                        elementCounter--;
                    }
                }
                else
                {
                    // It doesn't have an id, this is NOT an ancestor object so it should be removed if it doesn't belong here.
                    if (classDefinition.IsCollection == true)
                    {
                        ClassInheritanceAncestory ancestory;
                        bool isCollection;
                        string intermediaryClass;
                        // An unnamed child in a collection is kept when its node type has any
                        // relationship to the collection's element type other than None.
                        context.Schema.DetermineAncestry(tmpElement.NodeType, classDefinition.ElemType, out ancestory, out intermediaryClass, out isCollection);
                        if (ancestory != ClassInheritanceAncestory.None)
                        {
                            // It does belong here so store it off for use when processing the children after
                            // the method returns. 
                            element.ElementArrayList.Add(tmpElement);
                        }
                        else
                        {
                            // It doesn't belong here, throw it away. 
                            element.ElementList.RemoveAt(elementCounter);
                            elementCounter--;
                        }
                    }
                    else
                    {                
                        // It doesn't belong here, throw it away. 
                        element.ElementList.RemoveAt(elementCounter);
                        elementCounter--;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a new attribute dictionary from the validated or corrected value of each
        /// attribute, which also avoids changing the dictionary being enumerated. The new
        /// dictionary never receives "id", so the element loses its id attribute from here on. That
        /// is why ValidateElements reads each child's id before recursing into it.
        /// </summary>
        public bool ValidateAttributes(ValidatorContext context, AomClass classDefinition, SimpleElement element)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (classDefinition == null)
            {
                throw new ArgumentNullException("classDefinition");
            }

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            Dictionary<string, object> attributesToKeep = new Dictionary<string, object>();

            foreach (KeyValuePair<string, object> kv in element.Attributes)
            {                
                if (kv.Key != "id")
                {
                    object valueToUse;
                    bool success;
                    // ValidateAttribute throws for a name that the class does not declare.
                    // ProcessAttributesIntoAttributesAndEnums normally removes such names before
                    // this point.
                    success = ValidateAttribute(context, classDefinition, element, kv.Key, out valueToUse);
                    if (!success)
                    {
                        return false;
                    }

                    attributesToKeep[kv.Key] = valueToUse;
                }
            }

            element.Attributes = attributesToKeep;

            return true;
        }

        /// <summary>
        /// Produces the value to store for one attribute. Non-string values are first coerced to
        /// the schema type, then range, pattern or format constraints are checked, and the handler
        /// is asked for a corrected value after each kind of failure. It throws
        /// AomApplicationException if the name is missing from the element or from the class's
        /// hierarchy.
        /// </summary>
        public bool ValidateAttribute(ValidatorContext context, AomClass classDefinition, SimpleElement element, string attributeName, out object valueToUse)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (classDefinition == null)
            {
                throw new ArgumentNullException("classDefinition");
            }

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (attributeName == null)
            {
                throw new ArgumentNullException("attributeName");
            }

            AomAttribute attribute;
            object value;

            bool success = element.Attributes.TryGetValue(attributeName, out value);
            
            if (success == false)
            {
                throw new AomApplicationException("You called ValidateAttribute with an attribute name not in the element. ");
            }
            
            success = context.Schema.IsAttributeInInheritanceHierarchy(classDefinition.FullyQualifiedName, attributeName, out attribute);
            
            if (!success)
            {
                throw new AomApplicationException("ERROR: The attributeName (" + attributeName + ") does not exist in the schema. ");
            }

            // The out parameter must be assigned before any return, and the early return for a
            // stop from the handler happens before the final assignment below.
            valueToUse = element.Attributes[attributeName];
            
            if (attribute.Type != "string")
            {
                AttributeViolation violation = AttributeViolation.None;

                // An OverflowException, such as "200" for integer8, is reported as Overflow. Any
                // other conversion failure, such as "abc" for integer32, is reported as
                // TypeMismatch. In both cases value keeps its original text.
                try
                {
                    value = CoerceValueToAttributeType(attribute.Type, value);
                }
                catch (OverflowException)
                {
                    violation = AttributeViolation.Overflow;
                }
                catch (Exception)
                {
                    violation = AttributeViolation.TypeMismatch;
                }

                if (violation != AttributeViolation.None)
                {
                    if (context.Handler != null)
                    {
                        string correctedValue;
                        bool continueValidation = context.Handler.OnInvalidAttribute(context, attribute, value.ToString(), violation, out correctedValue);
                        if (!continueValidation)
                        {
                            return false;
                        }

                        // The handler's correction is coerced again and stored as text, except for
                        // date and time values. If the correction also fails to convert, the
                        // exception escapes this method.
                        value = CoerceValueToAttributeType(attribute.Type, correctedValue);

                        if (!(value is DateTime)) 
                        {
                            value = value.ToString();
                        }
                    }
                }
            }

            // Without a type violation, value now holds the typed result of coercion. For example,
            // "42" for integer16 has become a short, and the range checks below convert it to
            // their own common numeric type.
            bool isViolation = false;

            // All signed widths are compared as Int64 against the optional minvalue and maxvalue
            // properties. For example, 300 with maxvalue "255" gives 300 > 255, which is a
            // violation, while either bound may be absent.
            if (attribute.Type == "integer8" || attribute.Type == "integer16" || attribute.Type == "integer32" || attribute.Type == "integer64")
            {
                Int64 intValue = Convert.ToInt64(value);

                string minVal = null;
                string maxVal = null;
                attribute.Properties.TryGetValue("minvalue", out minVal);
                attribute.Properties.TryGetValue("maxvalue", out maxVal);

                if (minVal != null)
                {
                    Int64 curVal = 0;
                    curVal = Convert.ToInt64(minVal);
                    if (intValue < curVal)
                    {
                        isViolation = true;
                    }
                }

                if (maxVal != null)
                {
                    Int64 curVal = 0;
                    curVal = Convert.ToInt64(maxVal);
                    if (intValue > curVal)
                    {
                        isViolation = true;
                    }
                }
            }
            else if (attribute.Type == "uinteger8" || attribute.Type == "uinteger16" || attribute.Type == "uinteger32" || attribute.Type == "uinteger64")
            {
                UInt64 intValue = Convert.ToUInt64(value);

                string minVal = null;
                string maxVal = null;
                attribute.Properties.TryGetValue("minvalue", out minVal);
                attribute.Properties.TryGetValue("maxvalue", out maxVal);

                if (minVal != null)
                {
                    UInt64 curVal = 0;
                    curVal = Convert.ToUInt64(minVal);
                    if (intValue < curVal)
                    {
                        isViolation = true;
                    }
                }
                
                if (maxVal != null)
                {
                    UInt64 curVal = Convert.ToUInt64(maxVal);
                    if (intValue > curVal) 
                    {
                        isViolation = true;
                    }
                }
            }
            else if (attribute.Type == "real32" || attribute.Type == "real64")
            {
                double realValue = Convert.ToDouble(value);

                string minVal = null;
                string maxVal = null;
                attribute.Properties.TryGetValue("minvalue", out minVal);
                attribute.Properties.TryGetValue("maxvalue", out maxVal);

                if (minVal != null)
                {
                    double curVal = 0;
                    curVal = Convert.ToDouble(minVal, CultureInfo.InvariantCulture);
                    if (realValue < curVal)
                    {
                        isViolation = true;
                    }
                }

                if (maxVal != null)
                {
                    double curVal = 0;
                    curVal = Convert.ToDouble(maxVal, CultureInfo.InvariantCulture);
                    if (realValue > curVal)
                    {
                        isViolation = true;
                    }
                }
            }
            else if (attribute.Type == "string")
            {
                string regex = null;
                attribute.Properties.TryGetValue("regexp", out regex);
                if (regex != null)
                {
                    // The pattern is compiled on each call and matched against the whole text with
                    // IsMatch, so it matches anywhere in the text unless the pattern is anchored.
                    Regex rx = new Regex(regex, RegexOptions.None);

                    if (rx.IsMatch(value.ToString()) == false)
                    {
                        isViolation = true;
                    }
                }
            }
            else if (attribute.Type == "guid")
            {   
                try
                {
                    string guid;
                    // A guid that the helper accepts is replaced by the helper's output string.
                    // Any exception from the helper counts as a constraint violation.
                    GUID.CreateGUIDStringFromString(value.ToString(), out guid);
                    value = guid;
                }
                catch (Exception){
                    isViolation = true;
                }
            }

            // The handler's corrected value is stored as given, without being coerced or checked
            // again. With no handler, the violating value is kept and validation succeeds.
            if (isViolation == true)
            {
                AttributeViolation violation = AttributeViolation.ConstraintViolation;

                if (context.Handler != null)
                {
                    string correctedValue;
                    bool continueValidation = context.Handler.OnInvalidAttribute(context, attribute, value.ToString(), violation, out correctedValue);
                    if (!continueValidation)
                    {
                        return false;
                    }

                    value = correctedValue;
                }
            }

            valueToUse = value;

            return true;
        }

        /// <summary>
        /// Converts the text form of value to the CLR type for a schema type name. Names not listed
        /// here, including "string", return the text unchanged. Conversion exceptions propagate to
        /// the caller, and a null value throws when ToString is called on it.
        /// </summary>
        public object CoerceValueToAttributeType(string attributeType, object value)
        {
            object outValue = value.ToString();

            if (attributeType == "integer8")
            {
                outValue = Convert.ToSByte(outValue);
            }
            
            else if (attributeType == "uinteger8")
            {
                outValue = Convert.ToByte(outValue);
            }

            else if (attributeType == "integer16")
            {
                outValue = Convert.ToInt16(outValue);
            }

            else if (attributeType == "uinteger16")
            {
                outValue = Convert.ToUInt16(outValue);
            }

            else if (attributeType == "integer32")
            {
                outValue = Convert.ToInt32(outValue);
            }

            else if (attributeType == "uinteger32")
            {
                outValue = Convert.ToUInt32(outValue);
            }

            else if (attributeType == "integer64")
            {
                outValue = Convert.ToInt64(outValue);
            }

            else if (attributeType == "uinteger64")
            {
                outValue = Convert.ToUInt64(outValue);
            }

            else if (attributeType == "boolean")
            {
                // The text is upper-cased first, so "True", "true" and "TRUE" all reach
                // Convert.ToBoolean as Boolean.TrueString. Other text such as "yes" makes
                // Convert.ToBoolean throw FormatException.
                string asString = outValue.ToString().ToUpper();
                
                if (asString == "TRUE")
                {
                    asString = Boolean.TrueString;
                }
                else if (asString == "FALSE")
                {
                    asString = Boolean.FalseString;
                }

                outValue = Convert.ToBoolean(asString);
            }

            else if (attributeType == "real32")
            {
                outValue = Convert.ToSingle(outValue, CultureInfo.InvariantCulture);
            }

            else if (attributeType == "real64")
            {
                outValue = Convert.ToDouble(outValue, CultureInfo.InvariantCulture);
            }

            else if (attributeType == "guid")
            {
                string guid;
                GUID.CreateGUIDStringFromString(outValue.ToString(), out guid);
                outValue = guid;
            }

            else if (attributeType == "time")
            {
                // Time and datetime read from value directly rather than from the text copy, which
                // has the same content.
                outValue = AomDateTime.ReadTime(value.ToString());
            }

            else if (attributeType == "datetime")
            {
                outValue = AomDateTime.ReadDateTime(value.ToString());
            }

            return outValue;
        }

        /// <summary>
        /// Replaces element.Enums with a new dictionary holding each enum's validated or corrected
        /// value, which avoids changing the dictionary while enumerating it.
        /// </summary>
        public bool ValidateEnums(ValidatorContext context, AomClass classDefinition, SimpleElement element)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (classDefinition == null)
            {
                throw new ArgumentNullException("classDefinition");
            }

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            Dictionary<string, string> enumsOut = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> kv in element.Enums)
            {
                string enumOut = "";
                bool success = ValidateEnum(context, context.Class, element, kv.Key, out enumOut);
                if (!success)
                {
                    return false;
                }

                enumsOut[kv.Key] = enumOut;
            }

            element.Enums = enumsOut;
            return true;
        }

        /// <summary>
        /// Checks that an enum's text is one of the identifiers of its enumeration type. An enum
        /// name missing from the class's hierarchy, or a type missing from Enumerations, returns
        /// false without calling the handler.
        /// </summary>
        public bool ValidateEnum(ValidatorContext context, AomClass classDefinition, SimpleElement element, string enumName, out string valueToUse)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (classDefinition == null)
            {
                throw new ArgumentNullException("classDefinition");
            }

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (enumName == null)
            {
                throw new ArgumentNullException("enumName");
            }

            string value = element.Enums[enumName];
            valueToUse = value;

            AomEnum enumObject;
            bool success = context.Schema.IsEnumInInheritanceHierarchy(classDefinition.FullyQualifiedName, enumName, out enumObject);
            
            if (success == false)
            {
                return false;
            }

            AomEnumeration enumeration;
            
            success = context.Schema.GetStaticSchema().Enumerations.TryGetValue(enumObject.FullyQualifiedTypeName, out enumeration);
            
            if (!success)
            {
                return false;
            }

            AomEnumerationIdentifier enumId;
            
            // The lookup uses the value text as the identifier key.
            success = enumeration.Identifiers.TryGetValue(value, out enumId);

            if (!success)
            {
                string correctedValue;
                bool continueValidation = context.Handler.OnInvalidEnum(context, context.Class, enumObject, value, out correctedValue);
                
                if (!continueValidation) 
                {
                    return false;
                }

                // The handler's corrected value is used as given, without being looked up again.
                value = correctedValue;
            }

            valueToUse = value;

            return true;
        }
    }
}
