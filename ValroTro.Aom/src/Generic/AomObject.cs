/*
 * Root of a data-bound object tree that re-raises its children's before-change and validating
 * events as its own. Each forwarded event gets a new path that starts with the name under which
 * the sending child is registered in m_objectNameMap. The event's Sender is also replaced by this
 * object, so listeners see every change coming from the root with a full dotted path.
 * NullifyObject uses the same map to clear a child by setting the property of that name to null
 * through reflection.
 */
using ValroTro.Aom.Events;

namespace ValroTro.Aom.Generic
{
    /// <summary>
    /// This is a generic object class used to fake the expected DSubRAD environment.
    /// This is helpful in case were data-bound and want to use the same generic engine for
    /// both instead of having to write specialized code in the data-bound case.
    /// 
    /// Note: This class can do a nullification of a sub-object, but the caller must bind
    /// the actual object back to us ... Since we don't have binding contexts and only give
    /// you the root object we can't handle unhandled sub-object operations properly.
    /// </summary>
    public class AomObject : AomObjectBase
    {
        ///<summary>Handle this event by deriving a new object from AomObjectBase</summary>
        protected override void OnGenericBeforeEvent(AomObjectBase sender, AomEventArgsBase eventArgs)
		{
            // Events marked not to propagate stop here, with no path rewrite and no re-raise.
            if (!eventArgs.Propagate)
            {
                return;
            }
			DetermineObjectContext(eventArgs);

            // Before-change events go out as Changing only after the path and sender have been
            // rewritten, so listeners never see the child-relative path.
            OnChanging(this, eventArgs);
		}	//end of event handler OnGenericBeforeEvent()

        ///<summary>Handle this event by deriving a new object from AomObjectBase</summary>
        protected override void OnInternalValidatingEvent(AomObjectBase sender, AomEventArgsBase eventArgs)
        {
            if (!eventArgs.Propagate)
            {
                return;
            }
			DetermineObjectContext(eventArgs);

            // Internal validating events go out as Changed, after the same path and sender
            // rewrite.
            OnChanged(this, eventArgs);
		}	//end of event handler OnInternalValidatingEvent()

        /// <summary>
        /// This method will determine the full path of an event. The sender of the event must be
        /// supplied and if the path must be extended to whatever the sender currently is, then
        /// supply a non-zero length suffix.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="suffix"></param>
        /// <param name="newPath"></param>
        protected virtual void DetermineObjectContext(AomObjectBase sender, string suffix, out string newPath)
        {
            string objectNameInThisContext = "";
            // A sender that is not registered in m_objectNameMap gets the '(UNKNOWN)' prefix
            // instead of causing an error.
            bool exists = m_objectNameMap.TryGetValue(sender, out objectNameInThisContext);
            if (!exists)
            {
                objectNameInThisContext = "(UNKNOWN)";
            }

            // Example: a sender registered as 'Settings' with the suffix 'Timeout' gives
            // 'Settings.Timeout'; an empty suffix gives just 'Settings'.
            if (suffix.Length > 0)	//CANONICAL-PATH-EXTEND
            {
                objectNameInThisContext = objectNameInThisContext + "." + suffix;
            }
            newPath = objectNameInThisContext;
        }	//end of method DetermineObjectContext()

        /// <summary>
        /// This method determines the path (ie: "abcd.fgh")  by referencing the data structures
        /// set up by the data-bind methods (BindAllObjects.. whatever).
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void DetermineObjectContext(AomEventArgsBase eventArgs)
        {
            string updatedPath;
            string oldPath = eventArgs.Path;
            // The event's existing path becomes the suffix, so the new path is the sender's
            // registered name followed by the path the event already had.
            DetermineObjectContext(eventArgs.Sender, oldPath, out updatedPath);
            eventArgs.Path = updatedPath;
			eventArgs.Sender = this;	//It is important that you always set this to the root object
										//of the subcribed data store.
        }	//end of method DetermineObjectContext()

        //@returns the passed in value
        public override AomObjectBase NullifyObject(AomObjectBase theObject)
        {
            string objectNameInThisContext;
            // Only a registered child has a property name to clear. An unregistered object leaves
            // this object unchanged, and the argument is returned in both cases.
            bool exists = m_objectNameMap.TryGetValue(theObject, out objectNameInThisContext);
            if (exists)
            {
                object[] setPropertyArgs = { null };
                // Sets the property named for the child to null through reflection; the property
                // must be public and settable on this object's runtime type.
                GetType().InvokeMember(objectNameInThisContext, System.Reflection.BindingFlags.SetProperty, null, this, setPropertyArgs);

                return theObject;
            }
            else
            {
                return theObject;
            }
        }	//end of method NullifyObject()

        /// <summary>
        /// This will default the attributes of the object to default values for each type
        /// this will cause TM events and write to the underlying instance data very fast
        /// </summary>
        protected override void ResetPrimitiveTypes()
        {
            // The default values are written after the base reset, so they are the values the
            // attributes end up with.
            base.ResetPrimitiveTypes();
            GiveAttributesDefaultValue();
        }
    }
}
