/*
 * Base for the model's objects, which keep primitive, enum and child-object values in three
 * dictionaries keyed by attribute name. A child is attached with SubscribeToChildObject, which
 * hooks its Changing and InternalValidating events to this object's handlers, makes this object
 * its Owner and gives it the same transaction manager, so events and registration reach through
 * the whole tree. ParseXml reads XML into an element, validates it against the subclass schema,
 * fires Changing, suspends transactions, resets, applies the element and resumes. GetXml and Clone
 * work through the serializer. The Query methods read public properties by reflection. Subclasses
 * must supply AomSchemaClassName and AomSchemaDefinition, because both return null here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ValroTro.Aom.Events;
using ValroTro.Aom.Schema;
using System.ComponentModel;
using ValroTro.Aom.Schema.Validation;
using ValroTro.Aom.Schema.Validation.Errors;
using ValroTro.Aom.Schema.Structures;
using System.Collections;

namespace ValroTro.Aom
{
    /// <summary>
    /// Aom Object Base Class
    /// 
    /// 
    /// </summary>
    /// <remarks><para>This abstract class (AomObjectBase) implements the base functionality for all generated Aom objects. These are objects such as ActionDefination, Click-Action, Filter etc.</para>
    /// <para>This class should <b>NOT</b> be instantiated directly, instead all Aom objects that are to be instantiated should inherit from it.</para></remarks>
    public abstract class AomObjectBase : System.ComponentModel.INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Object's data holder for all primitve-type attributes.
        /// </summary>
        protected Dictionary<String, Object> m_attributes;
        /// <summary>
        /// Object's data holder for all enumeration-type attributes.
        /// </summary>
        protected Dictionary<String, Object> m_enums;
        /// <summary>
        /// Object's data holder for all Aom-object-type attributes.
        /// </summary>
        protected Dictionary<String, Object> m_objects;
        /// <summary>
        /// Protected data member that stores object-name to handler mappings.
        /// </summary>
        protected Dictionary<string, AomObjectBase> m_nameObjectMap = new Dictionary<string, AomObjectBase>();
        /// <summary>
        /// Protected data member that stores handler to object-name mappings.
        /// </summary>
        protected Dictionary<AomObjectBase, string> m_objectNameMap = new Dictionary<AomObjectBase, string>();

        /// <summary>
        /// General purpose transaction manager for the whole object tree
        /// </summary>
        protected ValroTro.Aom.Transactions.Manager m_transactionManager;

        /// <summary>
        /// Create an object.
        /// </summary>
        public AomObjectBase()
        {
            // A new object starts with all three stores empty, so IsNull reports true until a
            // value is set.
            m_attributes = new Dictionary<String, Object>();
            m_enums = new Dictionary<String, Object>();
            m_objects = new Dictionary<String, Object>();
        }

        /// <summary>
        /// Delegate definition for all events related to Aom.
        /// </summary>
        /// <param name="sender">Reference to the Aom object that dispatched the event</param>
        /// <param name="eventArgs">Arguments that are passed to the event handler</param>
        public delegate void onChangeDelegate(AomObjectBase sender, AomEventArgsBase eventArgs);

        /// <summary>
        /// This event is fired when the state of an Aom object (or one of its attributes) have changed.
        /// </summary>
        public event onChangeDelegate Changing;

        /// <summary>
        /// This event is fired to allow Aom to perform internal validation functions.
        /// </summary>
        public event onChangeDelegate InternalValidating;
        #region Aom object event processing functions

        /// <summary>
        /// Call this method to fire a Aom's "Changing" event.
        /// </summary>
        /// <param name="eventArgs">Arguments to pass to the event handler.</param>
        public void OnChanging(AomEventArgsBase eventArgs)
        {
            // Handlers receive this object as their sender argument; eventArgs.Sender is left as
            // the caller set it.
            DispatchEvents(Changing, this, eventArgs);
        }

        /// <summary>
        /// Call this method to fire Aom's "InternalValidating" event.
        /// </summary>
        /// <param name="eventArgs">Arguments to pass to the event handler.</param>
        public void OnChanged(AomEventArgsBase eventArgs)
        {
            // Despite its name, this raises InternalValidating, not a separate changed event;
            // reset completion and path queries travel through it.
            DispatchEvents(InternalValidating, this, eventArgs);
        }

        /// <summary>
        /// Call this method to fire a Aom's "Changing" event with the given sender.
        /// </summary>
        /// <param name="theSender">Sender to send to the event.</param>
        /// <param name="eventArgs">Arguments to pass to the event handler.</param>
        protected void OnChanging(AomObjectBase theSender, AomEventArgsBase eventArgs)
        {
            // Sender is overwritten before dispatch, so whatever sender the args held before is
            // replaced by this object.
            eventArgs.Sender = theSender;
            OnChanging(eventArgs);
        }

        /// <summary>
        /// Call this method to fire a Aom's "InternalValidating" event with the given sender.
        /// </summary>
        /// <param name="theSender">Sender to send to the event.</param>
        /// <param name="eventArgs">Arguments to pass to the event handler.</param>
        protected void OnChanged(AomObjectBase theSender, AomEventArgsBase eventArgs)
        {
            eventArgs.Sender = theSender;
            OnChanged(eventArgs);
        }
        #endregion        

        /// <summary>
        /// Gets the Aom object's representation in an XML instance document.
        /// </summary>
        [Browsable(false)]
        public string Xml
        {
            // Serializes with an empty id and without null values, so unset attributes and
            // children are left out of the text.
            get { return GetXml("", false); }
        }

        /// <summary>
        /// Parses and validates a unit of XML to update the state of an Aom object.
        /// </summary>
        /// <param name="xml">XML string containing the Aom object's XML instance document representation.</param>
        public ValidatorResult ParseXml(string xml)
        {
            // The public overloads all enable events and use the subclass schema and class name;
            // only throwOnError differs, and it defaults to true.
            return _InternalParseXmlHelper(true, true, AomSchemaDefinition, AomSchemaClassName, xml, true);
        }

        /// <summary>
        /// Parses and validates a unit of XML to update the state of an Aom object.
        /// </summary>
        /// <param name="xmlReader">XMLTextReader object containing the Aom object's XML instance document representation.</param>
        public ValidatorResult ParseXml(XmlTextReader xmlReader)
        {
            return _InternalParseXmlHelper(true, true, AomSchemaDefinition, AomSchemaClassName, xmlReader, true);
        }

        /// <summary>
        /// Parses and validates a unit of XML to update the state of an Aom object.
        /// </summary>
        /// <param name="xml">XML string containing the Aom object's XML instance document representation.</param>
        /// <param name="throwOnError">If an error is encountered during parsing the XML, should an exception be thrown?</param>
        public ValidatorResult ParseXml(string xml, bool throwOnError)
        {
            return _InternalParseXmlHelper(true, true, AomSchemaDefinition, AomSchemaClassName, xml, throwOnError);
        }

        /// <summary>
        /// Parses and validates a unit of XML to update the state of an Aom object.
        /// </summary>
        /// <param name="xmlReader">XMLTextReader object containing the Aom object's XML instance document representation.</param>
        /// <param name="throwOnError">If an error is encountered during parsing the XML, should an exception be thrown?</param>
        public ValidatorResult ParseXml(XmlTextReader xmlReader, bool throwOnError)
        {
            return _InternalParseXmlHelper(true, true, AomSchemaDefinition, AomSchemaClassName, xmlReader, throwOnError);
        }

        /// <summary>
        /// Parses and validates a unit of XML at path specified to update the state of an Aom object.
        /// 
        /// Defaults to not throwing exceptions .
        /// </summary>
        /// <param name="path">URL to a file containing the Aom objects' XML documet representation</param>
        /// <returns>Returns the errors encountered while parsing the file.</returns>
        /// 
        /// <example>
        /// <code>
        /// 
        ///     try
        ///     {
        ///         // Instantiate an ValroTro.Aom.AomObjectBase subclass object
        ///         ValroTro.Aom.Filter filter = new ValroTro.Aom.Filter();
        ///         ValroTro.Aom.Schema.Validation.ValidatorResult validationResult;
        /// 
        ///         // Parse that Aom object from XML and check the validation result
        ///         validationResult = filter.ParseXmlFromUrl("https://server/path/test.xml");
        ///         if (!validationResult.OK)
        ///         {
        ///             int numErrors;
        /// 
        ///             Console.WriteLine("**** ERRORS ****");
        ///             Console.WriteLine("Parse failed with the following errors:");
        ///             for (numErrors = 0; numErrors &lt; validationResult.ErrorDescriptionList.Count; ++numErrors)
        ///             {
        ///                 System.Console.WriteLine("  {0}", validationResult.ErrorDescriptionList[numErrors]);
        ///             }
        ///         }
        ///     }
        ///     catch (Exception ex)
        ///     {
        ///             Console.WriteLine("Parse failed with the following errors:");
        ///             Console.WriteLine("Exception: {0}", ex);
        ///     }
        /// 
        /// </code>
        /// </example>
        public ValidatorResult ParseXmlFromUrl(string path)
        {
            // Unlike the other overloads, this form defaults to collecting errors in the result
            // instead of throwing.
            return ParseXmlFromUrl(path, false);
        }

        /// <summary>
        /// Parses and validates a unit of XML at path specified to update the state of an Aom object.
        /// </summary>
        /// <param name="path">URL to a file containing the Aom objects' XML documet representation</param>
        /// <param name="throwOnError">If an error is encountered during parsing the XML, should an exception be thrown?</param>
        public ValidatorResult ParseXmlFromUrl(string path, bool throwOnError)
        {
            // The reader opens the path itself, so a local file path or a URL can be given.
            System.Xml.XmlTextReader xmlReader = new XmlTextReader(path);
            try
            {
                return _InternalParseXmlHelper(true, true, AomSchemaDefinition, AomSchemaClassName, xmlReader, throwOnError);
            }
            finally
            {
                xmlReader.Close();
            }
        }

        /// <summary>
        /// Internal method that performs the parsing of a unit of XML to update the state of an Aom object.
        /// </summary>
        /// <param name="takeLock"></param>
        /// <param name="fireEvents"></param>
        /// <param name="schema">The schema definition used for parsing.</param>
        /// <param name="className">The schema definition class used for parsing</param>
        /// <param name="xmlReader">XMLTextReader object containing the Aom object's XML instance document representation.</param>
        /// <param name="throwOnError">If an error is encountered during parsing the XML, should an exception be thrown?</param>
        /// <returns>Returns the errors encountered while parsing the file.</returns>
        public ValidatorResult _InternalParseXmlHelper(bool takeLock, bool fireEvents, Definition schema, string className, XmlTextReader xmlReader, bool throwOnError)
        {
            // Missing arguments always throw, whatever throwOnError says; a subclass that does not
            // override the schema properties fails here.
            if (schema == null) { throw new ArgumentNullException("schema"); }
            if (className == null) { throw new ArgumentNullException("className"); }
            if (xmlReader == null) { throw new ArgumentNullException("xmlReader"); }

            // This is owned by Serializer.Read
            ValroTro.Aom.Serialization.SimpleElement element = null;

            // A single validator's result object collects serializer failures as well as schema
            // errors, so callers inspect one ValidatorResult either way.
            ValroTro.Aom.Schema.Validation.Validator validator = new Validator();

            // Deserialize into a simple element
            try
            {

                // Deserialization alone; nothing in this object changes until validation has
                // passed.
                element = Serialization.Serializer.Read(xmlReader, schema, className);
            }

                /////////////////////
                // Exception Handling 
            catch (Serialization.NonRelatedClassTypeException ex)
            {
                // A root element of the wrong class is recorded as an invalid-root-type error that
                // names the element type found, the expected class and the schema.
                if (throwOnError == true) { throw ex; }

                validator.Context.ContextResult.ErrorDescriptionList.Add(ex.ToString());
                validator.Context.ContextResult.Errors.Add(new AomSchemaParserErrorOnInvalidRootElementType("", ex.ElementType, ex.ExpectedSchemaClassType, ex.Schema));

                // The object's state is untouched when this early return is taken.
                return validator.Context.ContextResult;
            }
            catch (ArgumentNullException ex) { throw ex; }
            catch (Exception ex)
            {
                // Any other parser failure, such as malformed XML, becomes a generic parser error
                // that wraps the exception.
                if (throwOnError == true) { throw ex; }

                validator.Context.ContextResult.ErrorDescriptionList.Add(ex.ToString());
                validator.Context.ContextResult.Errors.Add(new AomSchemaParserErrorGeneric(ValroTro.Aom.Source.Parser, ex));

                return validator.Context.ContextResult;
            }

            ErrorHandler errorHandler = new ErrorHandler();
            // When validation fails, the result with its errors is returned before any event fires
            // or any state changes.
            if (validator.Validate(element, schema, errorHandler, className, "") == false)
            {
                return validator.Context.ContextResult;
            }

            // The same args instance serves for the before event here and is later re-typed as
            // OnAfterParseXml.
            ParseXmlArgs args = new ParseXmlArgs(this, "", fireEvents);
            // Changing fires while the old values are still in place, so handlers see the state
            // that is about to be replaced.
            if (fireEvents == false) { }
            else { OnChanging(this, args); }
            
            // Suspend transactions to avoid posting invalid data.
            ValroTro.Aom.Transactions.Manager transMgr = TransactionManager;
            // Suspend and Resume bracket Reset and ApplyElementToObject; Resume runs even if an
            // exception is thrown between them.
            if (transMgr != null) { transMgr.Suspend(); }
            try
            {

            // Reset clears every attribute and detaches all children before the parsed element is
            // applied, so nothing from the earlier state survives; it fires its own reset events
            // as well.
            Reset();

            // having reset the state of the objects, establish their state based on the XML instance document
            schema.ApplyElementToObject(className, element, this);
            
            }
            finally
            {
                // allow transactions to resume but don't post anything to the transaction log
                if (transMgr != null) { transMgr.Resume(true); }
            }

            if (fireEvents == true)
            {
                args.Type = Events.Action.OnAfterParseXml;
                // A reader built over a string has an empty BaseURI, so the parsed source is
                // recorded as this object's freshly serialized XML; a file or URL reader records
                // its URI instead.
                if (xmlReader.BaseURI.Length == 0)
                {
                    args.SourceType = ParseXmlSourceType.String;
                    args.SourceString = this.Xml;
                }
                else
                {
                    args.SourceType = ParseXmlSourceType.File;
                    args.SourceString = xmlReader.BaseURI;
                }
                OnChanged(this, args);
            }
            
            // On success this is the validator's result, which carries no errors.
            return validator.Context.ContextResult;
        }

        /// <summary>
        /// Internal method that performs the parsing of a unit of XML to update the state of an Aom object.
        /// </summary>
        /// <param name="takeLock"></param>
        /// <param name="fireEvents"></param>
        /// <param name="schema">The schema definition used for parsing.</param>
        /// <param name="className">The schema definition class used for parsing</param>
        /// <param name="xml">XML string containing the Aom object's XML instance document representation.</param>
        /// <param name="throwOnError">If an error is encountered during parsing the XML, should an exception be thrown?</param>
        /// <returns>Returns the errors encountered while parsing the file.</returns>
        public ValidatorResult _InternalParseXmlHelper(bool takeLock, bool fireEvents, Definition schema, string className, string xml, bool throwOnError)
        {
            // Null is rejected here; empty or malformed text shows up later as a parser error or
            // exception.
            if (xml == null) { throw new ArgumentNullException("xml"); }

            System.IO.StringReader strReader = new System.IO.StringReader(xml);
            System.Xml.XmlTextReader xmlReader = new XmlTextReader(strReader);
            // Clearing the resolver keeps the string overloads from fetching external resources
            // named in the text.
            xmlReader.XmlResolver = null;

            return _InternalParseXmlHelper(takeLock, fireEvents, schema, className, xmlReader, throwOnError);
        }

        /// <summary>
        /// Returns the Aom object's representation as a XML instance document.
        /// </summary>
        /// <param name="id">Optional ID 'tag' that can be assigned to object so references can be made from one part of an XML document to another</param>
        /// <param name="writeNullValues">Set to true - the serialized XML will write NULL values for any primitive data type or object that is NULL</param>
        /// <returns>Returns the Aom object's XML representation as a string.</returns>
        public string GetXml(string id, bool writeNullValues)
        {
            // The writer sits on a StringBuilder, so the serialized XML is read back from the
            // builder once Serializer.Write returns.
            System.Text.StringBuilder strBuilder = new StringBuilder();
            System.IO.StringWriter strWriter = new System.IO.StringWriter(strBuilder);
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strWriter);

            // id is passed through so the output can be referenced elsewhere; writeNullValues
            // decides whether unset members appear as explicit nulls.
            Serialization.Serializer.Write(xmlWriter, this, id, writeNullValues, true);

            return strBuilder.ToString();
        }

        #region Aom object subscription/tracking methods

        /// <summary>
        /// Subscribes to events fired by all Aom objects (e.g. attributes of <see cref="ValroTro.Aom.Trigger"/> could be subscribed to) .
        /// </summary>
        /// <param name="theName">Name of the object to subscribe to</param>
        /// <param name="theObject">Reference to the Aom object to subscribe to</param>
        /// <remarks>This function subscribes to both the 'Changing' and 'Internal Validating' events fired by Aom. It also uses the 'Owner' system of the objects to easily track who dispatched the event.</remarks>
        protected virtual void SubscribeToChildObject(string theName, AomObjectBase theObject)
        {
            // Subscribes with no well-known name; the three-argument overload does the work and
            // does not use that name.
            SubscribeToChildObject(theName, theObject, null);
        }

        /// <summary>
        /// Subscribes to events fired by all Aom objects (e.g. attributes of <see cref="ValroTro.Aom.Trigger"/> could be subscribed to) .
        /// </summary>
        /// <param name="theName">Name of the object to subscribe to</param>
        /// <param name="theObject">Reference to the Aom object to subscribe to</param>
        /// <param name="wellKnownName">The well known name of the object</param>
        /// <remarks>This function subscribes to both the 'Changing' and 'Internal Validating' events fired by Aom. It also uses the 'Owner' system of the objects to easily track who dispatched the event.</remarks>
        protected virtual void SubscribeToChildObject(string theName, AomObjectBase theObject, string wellKnownName)
        {
            // Several steps must stay together: remove any object already held under theName,
            // record the new child both ways, hook its events, set its Owner and share the
            // transaction manager.
            bool exists = false;
            AomObjectBase oldObject = null;

            // Check if we are existing
            exists = m_nameObjectMap.TryGetValue(theName, out oldObject);
            if (exists == true)
            {
                // Detaching the previous holder of the name stops its events from reaching this
                // object and frees it to be owned elsewhere.
                oldObject.Changing -= new onChangeDelegate(OnGenericBeforeEvent);
                oldObject.InternalValidating -= new onChangeDelegate(OnInternalValidatingEvent);
                oldObject.Owner = null;
                // Passing null unregisters the replaced object and its whole subtree from the
                // manager.
                oldObject.PropagateTransactionManager(null);

                m_nameObjectMap.Remove(theName);
                m_objectNameMap.Remove(oldObject);
            }
            // End check if we are existing


            //add to the map in any case
            m_nameObjectMap[theName] = theObject;
            // The two maps are kept in step, so a name or an object can each be looked up from the
            // other.
            m_objectNameMap[theObject] = theName;

            theObject.Changing += new onChangeDelegate(OnGenericBeforeEvent);
            theObject.InternalValidating += new onChangeDelegate(OnInternalValidatingEvent);
            // Owner throws if theObject already has a different owner, so a child must be detached
            // from its old parent before it is attached here.
            theObject.Owner = this;
            // The child takes this object's current manager, which may be null, and passes it down
            // to its own children.
            theObject.PropagateTransactionManager(m_transactionManager);
        }

        /// <summary>
        /// Unsubscribes from all the events fired by Aom.
        /// </summary>
        protected virtual void UnsubscribeFromAllChildObjects()
        {
            // Detaches every child first and clears the maps after the loop, because changing a
            // dictionary while enumerating it throws.
            foreach (KeyValuePair<AomObjectBase, string> kvp in m_objectNameMap)
            {
                kvp.Key.Changing -= new onChangeDelegate(OnGenericBeforeEvent);
                kvp.Key.InternalValidating -= new onChangeDelegate(OnInternalValidatingEvent);
                kvp.Key.Owner = null;
                // Each child's subtree is unregistered from the manager as it is detached.
                kvp.Key.PropagateTransactionManager(null);
            }

            m_nameObjectMap.Clear();
            m_objectNameMap.Clear();
        }

        /// <summary>
        /// Unsubscribes from all the events of a particular Aom object.
        /// </summary>
        /// <param name="theObjectName">Name of the object to unsubscribe from.</param>
        protected virtual void UnsubscribeFromChildObject(string theObjectName)
        {
            AomObjectBase aomBaseObj;
            bool exists;

            exists = m_nameObjectMap.TryGetValue(theObjectName, out aomBaseObj);
            // An unknown name is ignored rather than raising an error.
            if (exists == false) { return; }

            aomBaseObj.Changing -= new onChangeDelegate(OnGenericBeforeEvent);
            aomBaseObj.InternalValidating -= new onChangeDelegate(OnInternalValidatingEvent);
            aomBaseObj.Owner = null;
            // The child is detached the same way as in the bulk method: handlers removed, owner
            // cleared and subtree unregistered.
            aomBaseObj.PropagateTransactionManager(null);

            m_nameObjectMap.Remove(theObjectName);
            // The reverse map is keyed by the object, so the object just found is used to remove
            // its entry.
            m_objectNameMap.Remove(aomBaseObj);
        }

        #endregion

        #region Aom events handlers

        /// <summary>
        /// Internal method used for logging purposes.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="eventArgs">Event/arguments passed by the event dispatcher</param>
        protected virtual void OnGenericBeforeEvent(AomObjectBase sender, AomEventArgsBase eventArgs)
        {
        }

        /// <summary>
        /// Returns false if the current object has validation issues. E.g. checks to see if the start time is less than end time.
        /// </summary>
        /// <param name="sender">The Aom object that dispatched the event.</param>
        /// <param name="eventArgs">Event/arguments passed by the event dispatcher</param>
        protected virtual void OnInternalValidatingEvent(AomObjectBase sender, AomEventArgsBase eventArgs)
        {
        }
        #endregion

        /// <summary>
        /// This method is used to 'disperse' Aom events to sinks.
        /// </summary>
        /// <param name="theDelegate">Delegate that needs to be invoked.</param>
        /// <param name="theSender">Sender of the event.</param>
        /// <param name="eventArgs">Event/arguments passed by the event dispatcher</param>
        /// <remarks>This method will <b>only</b> return if the event has been propagated to all possible sinks. Breaking into the debugger will show a stack trace for propagation.</remarks>
        protected void DispatchEvents(onChangeDelegate theDelegate, object theSender, AomEventArgsBase eventArgs)
        {
            // An event with no subscribers is a no-op.
            if (theDelegate == null) { return; }

            // Handlers run one by one in subscription order; this loop does not consult Handled or
            // Propagate, so every handler in the list is called.
            foreach (Delegate handler in theDelegate.GetInvocationList())
            {
                // Path is saved before each handler and restored after it, so changes one handler
                // makes to Path are not seen by the next.
                string path = eventArgs.Path;
                object[] args = { theSender, eventArgs };

                // DynamicInvoke wraps a handler's exception in a TargetInvocationException; the
                // inner one is rethrown so callers see the handler's own exception type, and the
                // remaining handlers do not run.
                try { handler.DynamicInvoke(args); }
                catch (Exception e) { throw e.InnerException; }

                eventArgs.Path = path;
            }
        }

        /// <summary>
        /// Performs a union operation on all related AomObjects by recursively unifying their nested Aom object attributes.
        /// </summary>
        /// <param name="objects">List containing all the unions</param>
        public virtual void UnionObjects(List<AomObjectBase> objects)
        {
            // Appends every descendant depth-first, each child before its own children; the object
            // itself is not added. Example: A holding B, which holds C, appends B and then C.
            AomObjectBase obj;

            foreach (KeyValuePair<String, Object> kvp in this.m_objects)
            {
                obj = kvp.Value as AomObjectBase;

                // The list is shared across the recursion and receives every child object in the
                // subtree.
                objects.Add(obj);

                obj.UnionObjects(objects);
            }
        }

        /// <summary>
        /// Get the fully qualified path object relative to the global root TransactionManager
        /// </summary>
        ///
        public string QueryPath()
        {
            // Dispatches through InternalValidating with propagation on; the answer is whatever
            // CurrentPath the handlers up the tree leave behind, or null if none sets it.
            QueryPathArgs args = new QueryPathArgs(this, "", true);

            OnChanged(this, args);

            return args.CurrentPath;
        }
        /// <summary>
        /// Resets the state of the object to a 'null' defnition.
        /// </summary>
        public void Reset()
        {
            // Public resets always fire the before and after events.
            _InternalReset(true);
        }

        /// <summary>
        /// Internal reset helper.
        /// </summary>
        /// <param name="fireEvents">Suppress 'Changing' event if set to false.</param>
        protected void _InternalReset(bool fireEvents)
        {
            _InternalResetImpl(fireEvents);
        }

        /// <summary>
        /// Internal reset helper implementation.
        /// </summary>
        /// <param name="fireEvents">Suppress 'Changing' event if set to false.</param>
        protected void _InternalResetImpl(bool fireEvents)
        {
            // One ResetArgs instance serves both phases: its Type is changed to OnAfterReset
            // before the second dispatch.
            AomEventArgsBase args = new ResetArgs(this, "", fireEvents);

            // Changing fires before anything is cleared, so handlers can still read the old
            // values.
            if (fireEvents == false) { }
            else { OnChanging(this, args); }

            // Primitives and enums are cleared first, then children are detached and removed.
            ResetPrimitiveTypes();
            ResetObjects();

            if (fireEvents == true)
            {
                // Completion is announced through InternalValidating, via OnChanged, with the
                // OnAfterReset action.
                args.Type = Events.Action.OnAfterReset;
                OnChanged(this, args);
            }
        }

        /// <summary>
        /// Resets all the primitive (e.g. String) attributes to null state.
        /// </summary>
        protected virtual void ResetPrimitiveTypes()
        {
            // Clearing removes the keys, and a missing key is what the IsAttributeNull and
            // IsEnumNull checks treat as null.
            m_attributes.Clear();
            m_enums.Clear();
        }

        /// <summary>
        /// Resets all nested Aom object attributes to null state.
        /// </summary>
        protected virtual void ResetObjects()
        {
            // Children are detached from events, ownership and the manager before m_objects is
            // emptied.
            UnsubscribeFromAllChildObjects();
            m_objects.Clear();
        }

        /// <summary>
        /// Checks for attributes of type GUID or TIME that have their default attribute set to '*'.
        /// Sets the value of these attributes in one of two ways:
        /// The GUID is set with a random guid
        /// The TIME is set with the current time
        /// </summary>
        protected virtual void GiveAttributesDefaultValue()
        {
            // Looks up this class in the subclass's static schema; it throws if
            // AomSchemaDefinition is still the null from this base class or the class name is
            // absent.
            AomClass clss = AomSchemaDefinition.GetStaticSchema().Classes[AomSchemaClassName];

            foreach (KeyValuePair<String, AomAttribute> kvp in clss.Attributes)
            {
                // Only attributes whose schema type is "guid" or "time" and whose default is "*"
                // get a value; every other attribute is left as it is.
                if (kvp.Value.Type == "guid" && kvp.Value.Default == "*")
                {
                    // The "*" default is turned into a GUID string by the schema's GUID helper,
                    // and that string is stored directly in the attribute store.
                    ValroTro.Aom.Schema.GUID.CreateGUIDStringFromString("*", out string temp);
                    m_attributes[kvp.Key] = temp;
                }
                else if (kvp.Value.Type == "time" && kvp.Value.Default == "*")
                {
                    // The time helper reads "*" and returns a DateTime, which is stored as the
                    // attribute value; no change event fires.
                    DateTime time = AomDateTime.ReadTime("*");
                    m_attributes[kvp.Key] = time;
                }
            }
        }

        #region Determine if object is owned by another object

        /// <summary>
        /// gets a value indicating whether the object (aom) is owned by another object
        /// </summary>
        /// <returns></returns>
        [Category("Aom Transaction Manager")]
        public bool IsOwned
        {
            get
            {
                // An object counts as owned as soon as any parent has called
                // SubscribeToChildObject on it, until that parent detaches it.
                return (this.Owner != null);
            }
        }
        #endregion

        #region Owner Property

        /// <summary>
        /// Reference to the owner of the Aom object.
        /// </summary>
        private AomObjectBase m_owner;

        /// <summary>
        /// Property that allows you to query an object's owner and also set an object's owner
        /// </summary>
        [Category("Aom Transaction Manager")]
        public AomObjectBase Owner
        {
            get
            {
                return m_owner;
            }
            set
            {
                // Ownership can only pass through null: replacing one owner with another throws,
                // while setting null or setting the first owner is allowed.
                if ((m_owner != null) && (value != null)) throw new AomObjectAlreadyOwnedException();

                m_owner = value;
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Determines if an attribute is in a NULL state.
        /// </summary>
        /// <param name="name">Name of the primitive attribute.</param>
        /// <returns></returns>
        public bool IsAttributeNull(string name)
        {
            // An attribute is null exactly when its key is missing; a key stored with a null value
            // still counts as set.
            if (m_attributes.ContainsKey(name) == true) { return false; }
            else { return true; }
        }

        /// <summary>
        /// Determines if an enum is in a NULL state.
        /// </summary>
        /// <param name="name">Name of the enumeration attribute.</param>
        /// <returns></returns>
        public bool IsEnumNull(string name)
        {
            // Enums follow the same rule: only a missing key counts as null.
            if (m_enums.ContainsKey(name) == true) { return false; }
            else { return true; }
        }

        /// <summary>
        /// Determines if an Aom object is in a NULL state.
        /// </summary>
        /// <param name="name">Name of the Aom object attribute</param>
        /// <returns></returns>
        public bool IsObjectNull(string name)
        {
            // A present child object still counts as null when it and all of its descendants hold
            // no values.
            if (m_objects.ContainsKey(name) == true)
            {
                AomObjectBase objBase = m_objects[name] as AomObjectBase;
                return objBase.IsNull();
            }
            else { return true; }
        }
        #endregion
        

        #region Determine Referencing Objects
        /// <summary>
        /// Returns a collection of objects that have a reference to the current object.
        /// </summary>
        /// <returns>Returns a collection of AomObjectBase objects. If the current object is orphaned from a root TransactionManager null is returned.</returns>
        public System.Collections.IList DetermineReferencingObjects()
        {
            // Null means the object has no manager, which is different from an empty list of
            // referencing objects.
            if (this.TransactionManager == null) return null;
            else return TransactionManager.ReferencingObjects(this);
        }
        #endregion

        #region Query Referenced Objects
        /// <summary>
        /// Returns a collection of objects that the current object has a reference to.
        /// </summary>
        /// <returns>Returns a collection of AomObjectBase objects. If the current object is orphaned from a root TransactionManager null is returned.</returns>
        public System.Collections.IList DetermineReferencedObjects()
        {
            // As with the referencing query, null signals that no manager is connected.
            if (this.TransactionManager == null) return null;
            else return TransactionManager.ReferencedObjects(this);
        }
        #endregion

        #region IsNull
        /// <summary>
        /// Returns a Boolean value depending on whether or not the current object (and all of its child members) are currently in a NULL state.
        /// </summary>
        /// <returns>Returns true if the current object is NULL.</returns>
        public virtual bool IsNull()
        {
            // No attributes or objects, so empty
            if (m_attributes.Count == 0 && m_enums.Count == 0 && m_objects.Count == 0) { return true; }
            // At least one attribute, so not empty
            else if (m_attributes.Count > 0 || m_enums.Count > 0) { return false; }

            // This loop is reached only when both value stores are empty and at least one child
            // exists; the object is null only if every child is null in turn. Example: one child
            // whose stores are all empty gives true.
            foreach (KeyValuePair<String, Object> kvp in m_objects)
            {
                AomObjectBase objBase = kvp.Value as AomObjectBase;

                if (objBase.IsNull() == false) return false;
            }

            return true;
        }
        #endregion

        #region Internal Attribute Setters

        /// <summary>
        /// Writes straight into the attribute store, with no events, validation or transaction
        /// record.
        /// </summary>
        protected internal void SetAttributeQuickly(string attributeName, Object attributeValue)
        {
            m_attributes[attributeName] = attributeValue;
        }

        /// <summary>
        /// Stores an enum value without events. A public property named enumName must exist on the
        /// runtime type; if that property's type is an enum, a string value is converted to it.
        /// </summary>
        protected internal void SetEnumQuickly(string enumName, Object enumValue)
        {
            System.Reflection.PropertyInfo property = this.GetType().GetProperty(enumName);
            object oEnumValue = enumValue;         
            // Only a property whose type derives directly from System.Enum triggers conversion;
            // other values are stored unchanged.
            if (property.PropertyType != null && property.PropertyType.BaseType != null && property.PropertyType.BaseType.FullName == "System.Enum")
            {
                try
                {
                    System.Reflection.Assembly assembly = null;
                    Type theEnumType = null;
                    Type type = this.GetType();
                    // Looks up the enum type by full name in the assembly of the runtime type,
                    // then in the assemblies of its base types, stopping once the type is found or
                    // the chain leaves AomObjectBase subclasses.
                    do
                    {
                        assembly = System.Reflection.Assembly.GetAssembly(type);
                        theEnumType = assembly.GetType(property.PropertyType.FullName);
                        if (theEnumType == null) { type = type.BaseType; }
                    } while (theEnumType == null && type.IsSubclassOf(typeof(AomObjectBase)));
                    // Example: the value "Red" for a property of an enum type with a Red member is
                    // stored as that member, not as the string.
                    oEnumValue = Enum.Parse(theEnumType, enumValue.ToString());
                }
                catch (Exception) { }
            }
            // If conversion failed, the swallowed exception leaves the raw value, for example the
            // string itself, to be stored.
            m_enums[enumName] = oEnumValue;
        }
        #endregion

        /// <summary>
        /// Invokes an property of an object given a property name.
        /// </summary>
        /// <param name="objectName">Name of the child object.</param>
        /// <returns>Returns a enum value or null if the attribute is not set.</returns>
        public AomObjectBase QueryObject(string objectName)
        {
            // Reads the public property of that name by reflection; a value that is not an
            // AomObjectBase comes back as null through the as cast.
            Type type = this.GetType();
            return type.InvokeMember(objectName, System.Reflection.BindingFlags.GetProperty, null, this, null) as AomObjectBase;
        }

        /// <summary>
        /// The class name of the schema representing the current object
        /// </summary>
        public virtual string AomSchemaClassName
        {
            // Base objects have no schema class; generated subclasses override this so parsing,
            // defaults and Clone can find their schema entry.
            get { return null; }
        }

        /// <summary>
        /// The schema representing the current object.
        /// </summary>
        public virtual Definition AomSchemaDefinition
        {
            // Null here makes the parse helpers throw ArgumentNullException and makes Clone and
            // GiveAttributesDefaultValue fail, so subclasses must override it.
            get { return null; }
        }

        /// <summary>
        /// Invokes an attribute property of an object given the property name.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>Returns a value depending on the type of the object. If the attribute is null then null is returned.</returns>
        public object QueryAttribute(string attributeName)
        {
            Type type = this.GetType();
            // Reads the property by name through reflection, so any public property can be
            // queried, not only schema attributes.
            return type.InvokeMember(attributeName, System.Reflection.BindingFlags.GetProperty, null, this, null);
        }

        /// <summary>
        /// Invokes an enum attribute property of an object given the property name.
        /// </summary>
        /// <param name="enumName">Name of the enum attribute.</param>
        /// <returns>Returns an enum value or null if the attribute is not set.</returns>
        public object QueryEnum(string enumName)
        {
            Type type = this.GetType();
            // Works the same way as QueryAttribute; the separate name only marks the intent at the
            // call site.
            return type.InvokeMember(enumName, System.Reflection.BindingFlags.GetProperty, null, this, null);
        }

        /// <summary>
        /// Clones a Aom object.
        /// </summary>
        public AomObjectBase Clone()
        {
            // The copy is rebuilt from this object's serialized XML by the schema, so only what
            // GetXml writes reaches the clone.
            return AomSchemaDefinition.InstantiateObject(AomSchemaClassName, this.Xml, true);
        }

        #region Nullify objects
        /// <summary>
        /// Nullifies the object by removing objects references in the map and setting them to null
        /// </summary>
        /// <param name="theObject">Object to be nulified</param>
        public abstract AomObjectBase NullifyObject(AomObjectBase theObject);
        #endregion

        /// <summary>
        /// Allows any subscribers to this object the chance to look at changed properties and determine issues.
        /// </summary>
        /// <param name="propertyName">Name of property that has changed.</param>
        public void OnPropertyChanged(string propertyName)
        {
            // Raised only when a caller invokes this method; nothing in this class calls it when
            // the stores change.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// General-purpose transaction manager this object is connected to.
        /// </summary>
        [Category("Aom Transaction Manager")]
        public ValroTro.Aom.Transactions.Manager TransactionManager
        {
            get
            {
                return m_transactionManager;
            }
            // Setting the manager also pushes it down to every child object.
            set
            {
                PropagateTransactionManager(value);
                m_transactionManager = value;
            }
        }

        /// <summary>
        /// Reference the given transaction manager
        /// </summary>
        /// <param name="theManager"></param>
        public virtual void PropagateTransactionManager(ValroTro.Aom.Transactions.Manager theManager)
        {
            // Leaves the previous manager before joining the new one, then applies the same
            // manager to the whole subtree; null unregisters every object below.
            if (m_transactionManager != null)
            {
                m_transactionManager.Unregister(this);
            }
            m_transactionManager = theManager;
            if (m_transactionManager != null)
            {
                m_transactionManager.Register(this);
            }

            // Walk the children
            AomObjectBase child;
            // Each child in the object store is visited recursively with the same manager, so the
            // whole subtree shares one manager.
            foreach (KeyValuePair<String, Object> kvp in m_objects)
            {
                child = kvp.Value as AomObjectBase;
                child.PropagateTransactionManager(theManager);
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Event that is fired when the value of an attribute on an object has changed.
        /// 
        /// An attribute is something that is settable via the property* methods of an AOM object.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The ICloneable form returns the same XML-based clone as the typed method.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion
    }
}
