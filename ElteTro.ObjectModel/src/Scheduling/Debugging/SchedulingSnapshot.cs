/*
 * Holds a diagnostic snapshot of a task scheduler as an Aom object: four unsigned settings and
 * five child collections of tasks, execution contexts and registered methods. Scalar values live
 * in the inherited m_attributes cache. Until a value is first set, reads fall through to defaults
 * in the static part of the ElteTro schema definition. Child collections live in m_objects; each
 * is created empty on first read and subscribed as a child. Every setter runs OnChanging, stores
 * the value, then raises OnChanged and OnPropertyChanged inside a transaction when a manager
 * exists, rolling back and rethrowing on failure.
 */
namespace Scheduling.Debugging
{
    using Scheduling;



    /// <summary>
    /// SchedulingSnapshot
    /// </summary>
    [global::ValroTro.Aom.Serialization.Attributes.AomXmlClassAttribute(FullyQualifiedName="Scheduling.Debugging.SchedulingSnapshot")]
    public class SchedulingSnapshot: global::ValroTro.Aom.Generic.AomObject {

        /// <summary>
        /// Assembly that holds the sub class to create instead of this class.
        /// </summary>
        public static System.Reflection.Assembly SubClassAssembly;

        /// <summary>
        /// Full name of the sub class to create instead of this class.
        /// </summary>
        public static string SubClassName;
    
        /// <summary>
        /// This is called when the object is made
        /// </summary>
        /// <remarks>You should not call this function directly.</remarks>
        protected SchedulingSnapshot() {
        }

        /// <summary>
        /// Creates an instance of the object.
        /// </summary>
        public static new SchedulingSnapshot ManufactureInstance()
        {
            // If the assembly and name are not null create an instance of the object based on
            // the names
            SchedulingSnapshot obj = null;
            // A substitute class is built only when both statics are set and the name is
            // non-empty. An empty SubClassName falls back to creating this class directly, even
            // when SubClassAssembly is set.
            if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
            {
                // Assembly.GetType looks the type up by name, so SubClassName has to be the full
                // type name as it is known inside SubClassAssembly.
                System.Type type = SubClassAssembly.GetType(SubClassName, true);
                // Calls the substitute type's own static ManufactureInstance, with no target
                // object and no arguments. The as cast yields null unless the returned object is a
                // SchedulingSnapshot or derives from it, so the substitute must inherit this
                // class.
                obj = type.InvokeMember("ManufactureInstance",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    null,
                    null) as SchedulingSnapshot;
            }
            else
            {
                // create the instance
                obj = new SchedulingSnapshot();
            }

            // Call reset to make sure the object is clean
            obj.Reset();
            // Reset is called on the object whichever branch built it. Callers therefore always
            // receive an object that has been through Reset, not whatever the constructor or the
            // substitute factory left behind.
            return obj;
        }

        /// <summary>
        /// Name of the aom class.
        /// </summary>
        [System.ComponentModel.Category("Aom Schema Definition")]
        public override string AomSchemaClassName
        {
            get
            {
                // This string is the prefix of every schema key looked up below, such as
                // "Scheduling.Debugging.SchedulingSnapshot.PoolSize". Renaming one without the
                // others breaks the default lookups.
                return "Scheduling.Debugging.SchedulingSnapshot";
            }
        }

        /// <summary>
        /// Reference to the schema definition.
        /// </summary>
        [System.ComponentModel.Category("Aom Schema Definition")]
        public override global::ValroTro.Aom.Schema.Definition AomSchemaDefinition
        {
            get
            {
                // The getters and setters below read their defaults from this same definition's
                // Static.Attributes table, so this property and those lookups must refer to one
                // schema.
                return global::ElteTro.Schema.ElteTroSchema.Definition;
            }
        }

        /// <summary>
        /// CompletedDiscardTime
        /// </summary>
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlAttributeAttribute()]
        public uint CompletedDiscardTime {
            // Looks in three places, in order: the local cache under the short name, then the
            // schema default under the full name, then it throws. The default is never written
            // back into the cache, so every read before the first set repeats the schema lookup.
            get {
                object value;
                if (m_attributes.TryGetValue("CompletedDiscardTime", out value))
                {
                    // Convert.ToUInt32 turns the boxed value back into a uint. It throws
                    // OverflowException for a stored value that is negative or above 4294967295.
                    return System.Convert.ToUInt32(value);
                }

                // Not found in local cache so this must be the first time this attribute has been
                // retrieved. Get the default from the schema definition
                global::ValroTro.Aom.Schema.Structures.AomAttribute attribute;
                if (global::ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.Debugging.SchedulingSnapshot.CompletedDiscardTime", out attribute))
                {
                    // The schema default goes through the same conversion. For example, a default
                    // held as the string "60" reads as 60, while a non-numeric default makes
                    // Convert throw FormatException.
                    return System.Convert.ToUInt32(attribute.Default);
                }

                // This is bad because it means the attribute is not defined within the static part of the
                // schema so throw and exception
                throw new System.ApplicationException("ERROR: The attribute 'Scheduling.Debugging.SchedulingSnapshot.CompletedDiscardTime' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            // The previous value is worked out first so that the change arguments carry both
            // sides. If the key is in neither the cache nor the schema, old stays null here
            // instead of throwing as the getter does.
            set {
                object old;
                if (!m_attributes.TryGetValue("CompletedDiscardTime", out old))
                {
                    // Not found in local cache so this must be the first time this attribute has been
                    // retrieved. Get the default from the schema definition
                    global::ValroTro.Aom.Schema.Structures.AomAttribute attribute;
                    if (global::ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.Debugging.SchedulingSnapshot.CompletedDiscardTime", out attribute))
                    {
                        old = System.Convert.ToUInt32(attribute.Default);
                    }
                }

                // The arguments carry the new and the old value. For example, a first set of 300
                // when the schema default is 0 is reported as a change from 0 to 300.
                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "CompletedDiscardTime", true, value, old);

                // OnChanging runs before the store. If it throws, the cached value stays as it was
                // and no OnChanged is raised.
                OnChanging(this, args);

                // The store sits outside the try block. Once it has run, this setter never puts
                // the old value back, even if the events below fail.
                m_attributes["CompletedDiscardTime"] = value;

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    // TransactionManager may be null. In that case the change events below are
                    // still raised, just with no transaction around them.
                    if (transaction != null)
                        transaction.BeginTransaction();

                    // Type is assigned only here, so OnChanging handlers see the arguments before
                    // Type is set to Set.
                    args.Type = ValroTro.Aom.Events.Action.Set;
                    OnChanged(this, args);
                    // OnPropertyChanged follows OnChanged with the same property name. Listeners
                    // bound by name therefore refresh only after the Aom change event has run.
                    OnPropertyChanged("CompletedDiscardTime");

                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    // Any failure in the events or in the commit rolls back the open transaction.
                    // The same exception object is then thrown on to the caller.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        /// <summary>
        /// PoolSize
        /// </summary>
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlAttributeAttribute()]
        public uint PoolSize {
            // Uses the same lookup order as CompletedDiscardTime: cached value, then the schema
            // default under the PoolSize key, then an ApplicationException.
            get {
                object value;
                if (m_attributes.TryGetValue("PoolSize", out value))
                {
                    // The cache holds whatever the setter last stored, so a PoolSize set to 4
                    // reads back as 4 from here without touching the schema.
                    return System.Convert.ToUInt32(value);
                }

                // Not found in local cache so this must be the first time this attribute has been
                // retrieved. Get the default from the schema definition
                global::ValroTro.Aom.Schema.Structures.AomAttribute attribute;
                if (global::ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.Debugging.SchedulingSnapshot.PoolSize", out attribute))
                {
                    return System.Convert.ToUInt32(attribute.Default);
                }

                // This is bad because it means the attribute is not defined within the static part of the
                // schema so throw and exception
                throw new System.ApplicationException("ERROR: The attribute 'Scheduling.Debugging.SchedulingSnapshot.PoolSize' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            // The setter never compares the old and new values. Setting PoolSize to 4 and then 8
            // raises a change from 4 to 8, and setting 8 again still raises the full set of
            // events.
            set {
                object old;
                if (!m_attributes.TryGetValue("PoolSize", out old))
                {
                    // Not found in local cache so this must be the first time this attribute has been
                    // retrieved. Get the default from the schema definition
                    global::ValroTro.Aom.Schema.Structures.AomAttribute attribute;
                    if (global::ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.Debugging.SchedulingSnapshot.PoolSize", out attribute))
                    {
                        old = System.Convert.ToUInt32(attribute.Default);
                    }
                }

                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "PoolSize", true, value, old);

                // If a handler throws here, PoolSize keeps its previous value, because the store
                // on the next step has not happened yet.
                OnChanging(this, args);

                // Keyed by the short name "PoolSize", which is the same key the getter checks
                // first.
                m_attributes["PoolSize"] = value;

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    // With a manager present, OnChanged and OnPropertyChanged run between
                    // BeginTransaction and Commit, so listeners act inside the transaction.
                    if (transaction != null)
                        transaction.BeginTransaction();

                    args.Type = ValroTro.Aom.Events.Action.Set;
                    OnChanged(this, args);
                    // Raised only after OnChanged has returned without throwing.
                    OnPropertyChanged("PoolSize");

                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    // Rollback runs only when a manager exists. Without one, the exception still
                    // reaches the caller with the new value already stored.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        /// <summary>
        /// ThreadWaitTimeout
        /// </summary>
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlAttributeAttribute()]
        public uint ThreadWaitTimeout {
            // Same three-step read as the other scalars. A ThreadWaitTimeout that was never set
            // always reflects the current schema default.
            get {
                object value;
                if (m_attributes.TryGetValue("ThreadWaitTimeout", out value))
                {
                    return System.Convert.ToUInt32(value);
                }

                // Not found in local cache so this must be the first time this attribute has been
                // retrieved. Get the default from the schema definition
                global::ValroTro.Aom.Schema.Structures.AomAttribute attribute;
                if (global::ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.Debugging.SchedulingSnapshot.ThreadWaitTimeout", out attribute))
                {
                    return System.Convert.ToUInt32(attribute.Default);
                }

                // This is bad because it means the attribute is not defined within the static part of the
                // schema so throw and exception
                throw new System.ApplicationException("ERROR: The attribute 'Scheduling.Debugging.SchedulingSnapshot.ThreadWaitTimeout' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            // Being a uint, the value ranges from 0 to 4294967295. The first set reports the
            // schema default as the old value, or null if the schema has no entry.
            set {
                object old;
                if (!m_attributes.TryGetValue("ThreadWaitTimeout", out old))
                {
                    // Not found in local cache so this must be the first time this attribute has been
                    // retrieved. Get the default from the schema definition
                    global::ValroTro.Aom.Schema.Structures.AomAttribute attribute;
                    if (global::ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.Debugging.SchedulingSnapshot.ThreadWaitTimeout", out attribute))
                    {
                        old = System.Convert.ToUInt32(attribute.Default);
                    }
                }

                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "ThreadWaitTimeout", true, value, old);

                // Runs while m_attributes still holds the previous timeout, so handlers can read
                // the property to see the value being replaced.
                OnChanging(this, args);

                m_attributes["ThreadWaitTimeout"] = value;

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    // BeginTransaction comes after the store, so the transaction wraps only the
                    // change events, not the assignment itself.
                    if (transaction != null)
                        transaction.BeginTransaction();

                    args.Type = ValroTro.Aom.Events.Action.Set;
                    OnChanged(this, args);
                    // Notifies name-based listeners that ThreadWaitTimeout changed, after the
                    // Aom-level OnChanged.
                    OnPropertyChanged("ThreadWaitTimeout");

                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    // Rolls back, then rethrows the same exception to the caller of the setter.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        /// <summary>
        /// MonitorThreadIdentifier
        /// </summary>
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlAttributeAttribute()]
        public uint MonitorThreadIdentifier {
            // Reads the cached identifier if present, otherwise the schema default. A missing
            // schema entry makes this getter throw, although the setter tolerates it.
            get {
                object value;
                if (m_attributes.TryGetValue("MonitorThreadIdentifier", out value))
                {
                    return System.Convert.ToUInt32(value);
                }

                // Not found in local cache so this must be the first time this attribute has been
                // retrieved. Get the default from the schema definition
                global::ValroTro.Aom.Schema.Structures.AomAttribute attribute;
                if (global::ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.Debugging.SchedulingSnapshot.MonitorThreadIdentifier", out attribute))
                {
                    return System.Convert.ToUInt32(attribute.Default);
                }

                // This is bad because it means the attribute is not defined within the static part of the
                // schema so throw and exception
                throw new System.ApplicationException("ERROR: The attribute 'Scheduling.Debugging.SchedulingSnapshot.MonitorThreadIdentifier' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            // As with the other scalars, assigning the same identifier twice raises change events
            // both times.
            set {
                object old;
                if (!m_attributes.TryGetValue("MonitorThreadIdentifier", out old))
                {
                    // Not found in local cache so this must be the first time this attribute has been
                    // retrieved. Get the default from the schema definition
                    global::ValroTro.Aom.Schema.Structures.AomAttribute attribute;
                    if (global::ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.Debugging.SchedulingSnapshot.MonitorThreadIdentifier", out attribute))
                    {
                        old = System.Convert.ToUInt32(attribute.Default);
                    }
                }

                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "MonitorThreadIdentifier", true, value, old);

                // The change arguments built just above hold the old identifier, taken from the
                // cache or the schema default.
                OnChanging(this, args);

                m_attributes["MonitorThreadIdentifier"] = value;

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    if (transaction != null)
                        transaction.BeginTransaction();

                    args.Type = ValroTro.Aom.Events.Action.Set;
                    OnChanged(this, args);
                    OnPropertyChanged("MonitorThreadIdentifier");

                    // Commit runs only if both OnChanged and OnPropertyChanged returned normally.
                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    // Failure handling is identical to the other setters: roll back if a manager
                    // exists, then rethrow.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        /// <summary>
        /// AllTasks
        /// </summary>
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlObjectAttribute()]
        [System.ComponentModel.Browsable(false)]
        public TaskBaseDictionary AllTasks {
            // Reading never returns null. The first read builds an empty TaskBaseDictionary
            // through its ManufactureInstance, caches it and subscribes it as child "AllTasks",
            // without raising any change event.
            get {
                object value;
                if (m_objects.TryGetValue("AllTasks", out value))
                {
                    return (TaskBaseDictionary)value;
                }

                // Created through the factory rather than new, so a substitute class registered
                // for TaskBaseDictionary is honoured here too.
                TaskBaseDictionary obj = TaskBaseDictionary.ManufactureInstance();
                m_objects["AllTasks"] = obj;
                // The child is subscribed under the property name, which is the same key the
                // setter later uses to unsubscribe it.
                SubscribeToChildObject("AllTasks", obj);

                return (TaskBaseDictionary)obj;
            }
            // A value that reports IsOwned is rejected before any state changes or events. Null is
            // allowed and clears the property.
            set {
                // Protect against the owned object being added to this object
                if (value != null && value.IsOwned)
                    throw new global::ValroTro.Aom.AomObjectAlreadyOwnedException();

                object old = null;
                m_objects.TryGetValue("AllTasks", out old);
                // old is null when AllTasks was never read or set, or has been cleared. In that
                // case nothing is unsubscribed.
                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "AllTasks", true, value, old);

                OnChanging(this, args);

                // remove the old object from the children collection if there was one
                if (old != null)
                    UnsubscribeFromChildObject("AllTasks");

                // The old child was unsubscribed just before this overwrite, so its later changes
                // no longer reach this object.
                m_objects["AllTasks"] = value;

                // Drop the entry when the object is cleared
                if (value == null)
                    m_objects.Remove("AllTasks");

                // Subscribe to the new object if there is one
                if (value != null)
                {
                    // After clearing with null, nothing is subscribed. The next read of AllTasks
                    // then creates a fresh empty dictionary, so assigning null and reading back
                    // gives an empty collection, not null.
                    SubscribeToChildObject("AllTasks", value);
                }

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    if (transaction != null)
                        transaction.BeginTransaction();

                    args.Type = ValroTro.Aom.Events.Action.Set;
                    OnChanged(this, args);
                    // Raised after the new child is stored and subscribed, so listeners that read
                    // AllTasks see the new collection.
                    OnPropertyChanged("AllTasks");

                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        /// <summary>
        /// QueuedTasksContexts
        /// </summary>
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlObjectAttribute()]
        [System.ComponentModel.Browsable(false)]
        public TaskExecutionContextBaseDictionary QueuedTasksContexts {
            // Lazily creates, caches and subscribes an empty TaskExecutionContextBaseDictionary on
            // first read, just as AllTasks does.
            get {
                object value;
                if (m_objects.TryGetValue("QueuedTasksContexts", out value))
                {
                    return (TaskExecutionContextBaseDictionary)value;
                }

                // ExecutingTasksContexts has the same type but gets its own instance from a
                // separate factory call, so the two dictionaries never share entries through this
                // code.
                TaskExecutionContextBaseDictionary obj = TaskExecutionContextBaseDictionary.ManufactureInstance();
                m_objects["QueuedTasksContexts"] = obj;
                SubscribeToChildObject("QueuedTasksContexts", obj);

                return (TaskExecutionContextBaseDictionary)obj;
            }
            // Assigning an already-owned dictionary throws AomObjectAlreadyOwnedException before
            // OnChanging is raised.
            set {
                // Protect against the owned object being added to this object
                if (value != null && value.IsOwned)
                    throw new global::ValroTro.Aom.AomObjectAlreadyOwnedException();

                object old = null;
                // TryGetValue leaves old null when the key is absent, so the change arguments then
                // report null as the previous value.
                m_objects.TryGetValue("QueuedTasksContexts", out old);
                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "QueuedTasksContexts", true, value, old);

                OnChanging(this, args);

                // remove the old object from the children collection if there was one
                if (old != null)
                    UnsubscribeFromChildObject("QueuedTasksContexts");

                // The entry is stored even for null and then removed on the following step, so a
                // cleared property leaves no key behind in m_objects.
                m_objects["QueuedTasksContexts"] = value;

                // Drop the entry when the object is cleared
                if (value == null)
                    m_objects.Remove("QueuedTasksContexts");

                // Subscribe to the new object if there is one
                if (value != null)
                {
                    // Subscribing the new dictionary lets its own changes reach this object,
                    // mirroring what the getter does for a lazily created one.
                    SubscribeToChildObject("QueuedTasksContexts", value);
                }

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    if (transaction != null)
                        transaction.BeginTransaction();

                    args.Type = ValroTro.Aom.Events.Action.Set;
                    OnChanged(this, args);
                    // Name-based listeners are told QueuedTasksContexts changed once the child
                    // swap is complete.
                    OnPropertyChanged("QueuedTasksContexts");

                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    // By this point the old dictionary has already been unsubscribed and the new
                    // one stored. Only the transaction is rolled back here.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        /// <summary>
        /// PendingTasksContexts
        /// </summary>
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlObjectAttribute()]
        [System.ComponentModel.Browsable(false)]
        public TaskExecutionContextBaseCollection PendingTasksContexts {
            // First read returns a new empty TaskExecutionContextBaseCollection, stored under
            // "PendingTasksContexts" and subscribed as a child.
            get {
                object value;
                if (m_objects.TryGetValue("PendingTasksContexts", out value))
                {
                    return (TaskExecutionContextBaseCollection)value;
                }

                // Built by the collection type's own factory, so any substitute class registered
                // for that type is used.
                TaskExecutionContextBaseCollection obj = TaskExecutionContextBaseCollection.ManufactureInstance();
                m_objects["PendingTasksContexts"] = obj;
                SubscribeToChildObject("PendingTasksContexts", obj);

                return (TaskExecutionContextBaseCollection)obj;
            }
            // Rejects an owned collection up front. Every other path replaces or clears the
            // current collection.
            set {
                // Protect against the owned object being added to this object
                if (value != null && value.IsOwned)
                    throw new global::ValroTro.Aom.AomObjectAlreadyOwnedException();

                object old = null;
                // Picks up the current collection, if any, for the change arguments and for
                // deciding whether to unsubscribe.
                m_objects.TryGetValue("PendingTasksContexts", out old);
                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "PendingTasksContexts", true, value, old);

                OnChanging(this, args);

                // remove the old object from the children collection if there was one
                if (old != null)
                    UnsubscribeFromChildObject("PendingTasksContexts");

                // Overwrites the cached collection. After a null assignment, the next read builds
                // a fresh empty one.
                m_objects["PendingTasksContexts"] = value;

                // Drop the entry when the object is cleared
                if (value == null)
                    m_objects.Remove("PendingTasksContexts");

                // Subscribe to the new object if there is one
                if (value != null)
                {
                    // Subscription is keyed by "PendingTasksContexts", the name the getter and the
                    // unsubscribe step also use.
                    SubscribeToChildObject("PendingTasksContexts", value);
                }

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    if (transaction != null)
                        transaction.BeginTransaction();

                    args.Type = ValroTro.Aom.Events.Action.Set;
                    // OnChanged sees args.Type set to Set together with the new and old
                    // collections.
                    OnChanged(this, args);
                    OnPropertyChanged("PendingTasksContexts");

                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    // The exception reaches the caller after rollback, with the new collection
                    // already stored and subscribed.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        /// <summary>
        /// ExecutingTasksContexts
        /// </summary>
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlObjectAttribute()]
        [System.ComponentModel.Browsable(false)]
        public TaskExecutionContextBaseDictionary ExecutingTasksContexts {
            // Same lazy pattern as the other children: a missing key produces a new empty
            // dictionary, which is cached and subscribed.
            get {
                object value;
                if (m_objects.TryGetValue("ExecutingTasksContexts", out value))
                {
                    return (TaskExecutionContextBaseDictionary)value;
                }

                // Separate from the QueuedTasksContexts instance even though both are
                // TaskExecutionContextBaseDictionary.
                TaskExecutionContextBaseDictionary obj = TaskExecutionContextBaseDictionary.ManufactureInstance();
                m_objects["ExecutingTasksContexts"] = obj;
                SubscribeToChildObject("ExecutingTasksContexts", obj);

                return (TaskExecutionContextBaseDictionary)obj;
            }
            // Null clears the property. A dictionary already owned by another object throws before
            // anything changes.
            set {
                // Protect against the owned object being added to this object
                if (value != null && value.IsOwned)
                    throw new global::ValroTro.Aom.AomObjectAlreadyOwnedException();

                object old = null;
                m_objects.TryGetValue("ExecutingTasksContexts", out old);
                // The change arguments record the outgoing dictionary, or null if none had been
                // created yet.
                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "ExecutingTasksContexts", true, value, old);

                OnChanging(this, args);

                // remove the old object from the children collection if there was one
                if (old != null)
                    UnsubscribeFromChildObject("ExecutingTasksContexts");

                // Stored under the same key the getter checks, so the next read returns exactly
                // this dictionary, or a new empty one if null was set.
                m_objects["ExecutingTasksContexts"] = value;

                // Drop the entry when the object is cleared
                if (value == null)
                    m_objects.Remove("ExecutingTasksContexts");

                // Subscribe to the new object if there is one
                if (value != null)
                {
                    // Only a non-null value is subscribed, so clearing leaves this property with
                    // no child subscription.
                    SubscribeToChildObject("ExecutingTasksContexts", value);
                }

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    if (transaction != null)
                        transaction.BeginTransaction();

                    // Marks the arguments as a Set before OnChanged runs; OnChanging saw them
                    // without this.
                    args.Type = ValroTro.Aom.Events.Action.Set;
                    OnChanged(this, args);
                    OnPropertyChanged("ExecutingTasksContexts");

                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    // Rolls back the transaction opened above, then rethrows.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        /// <summary>
        /// CompletedTasksContexts
        /// </summary>
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlObjectAttribute()]
        [System.ComponentModel.Browsable(false)]
        public TaskExecutionContextBaseCollection CompletedTasksContexts {
            // Like PendingTasksContexts, the first read builds, caches and subscribes an empty
            // TaskExecutionContextBaseCollection.
            get {
                object value;
                if (m_objects.TryGetValue("CompletedTasksContexts", out value))
                {
                    return (TaskExecutionContextBaseCollection)value;
                }

                // A separate instance from the pending collection, despite the shared type.
                TaskExecutionContextBaseCollection obj = TaskExecutionContextBaseCollection.ManufactureInstance();
                m_objects["CompletedTasksContexts"] = obj;
                SubscribeToChildObject("CompletedTasksContexts", obj);

                return (TaskExecutionContextBaseCollection)obj;
            }
            // Guards against adopting a collection that another object already owns.
            set {
                // Protect against the owned object being added to this object
                if (value != null && value.IsOwned)
                    throw new global::ValroTro.Aom.AomObjectAlreadyOwnedException();

                object old = null;
                m_objects.TryGetValue("CompletedTasksContexts", out old);
                // old is whatever was cached for "CompletedTasksContexts", possibly nothing.
                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "CompletedTasksContexts", true, value, old);

                OnChanging(this, args);

                // remove the old object from the children collection if there was one
                if (old != null)
                    UnsubscribeFromChildObject("CompletedTasksContexts");

                // Replacing the collection here, after unsubscribing the old one, keeps exactly
                // one subscribed child per property name.
                m_objects["CompletedTasksContexts"] = value;

                // Drop the entry when the object is cleared
                if (value == null)
                    m_objects.Remove("CompletedTasksContexts");

                // Subscribe to the new object if there is one
                if (value != null)
                {
                    // The new collection is subscribed before the events fire, so it is already
                    // attached when listeners react.
                    SubscribeToChildObject("CompletedTasksContexts", value);
                }

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    if (transaction != null)
                        transaction.BeginTransaction();

                    args.Type = ValroTro.Aom.Events.Action.Set;
                    OnChanged(this, args);
                    // Name-based notification for CompletedTasksContexts, raised after OnChanged.
                    OnPropertyChanged("CompletedTasksContexts");

                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    // Same rollback-and-rethrow path as every other setter.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        /// <summary>
        /// Methods
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [global::ValroTro.Aom.Serialization.Attributes.AomXmlObjectAttribute()]
        public MethodRegistrarDictionary Methods {
            // First read returns a new empty MethodRegistrarDictionary, cached under "Methods" and
            // subscribed as a child, so callers can add entries without creating the dictionary
            // themselves.
            get {
                object value;
                if (m_objects.TryGetValue("Methods", out value))
                {
                    return (MethodRegistrarDictionary)value;
                }

                // Created through MethodRegistrarDictionary.ManufactureInstance, so any substitute
                // class registered for it applies here as well.
                MethodRegistrarDictionary obj = MethodRegistrarDictionary.ManufactureInstance();
                m_objects["Methods"] = obj;
                SubscribeToChildObject("Methods", obj);

                return (MethodRegistrarDictionary)obj;
            }
            // Throws AomObjectAlreadyOwnedException for an owned value before OnChanging, leaving
            // Methods untouched.
            set {
                // Protect against the owned object being added to this object
                if (value != null && value.IsOwned)
                    throw new global::ValroTro.Aom.AomObjectAlreadyOwnedException();

                object old = null;
                // A Methods dictionary never read or set gives a null old value, and no
                // unsubscribe follows.
                m_objects.TryGetValue("Methods", out old);
                global::ValroTro.Aom.Events.PropertyArgs args = new global::ValroTro.Aom.Events.PropertyArgs(this, "Methods", true, value, old);

                OnChanging(this, args);

                // remove the old object from the children collection if there was one
                if (old != null)
                    UnsubscribeFromChildObject("Methods");

                // Once null is assigned, the key is removed on the next step and a later read
                // yields a fresh empty dictionary.
                m_objects["Methods"] = value;

                // Drop the entry when the object is cleared
                if (value == null)
                    m_objects.Remove("Methods");

                // Subscribe to the new object if there is one
                if (value != null)
                {
                    // Subscribing under "Methods" pairs with the
                    // UnsubscribeFromChildObject("Methods") call used on replacement.
                    SubscribeToChildObject("Methods", value);
                }

                // commit work and raise the necessary events in a transaction
                global::ValroTro.Aom.Transactions.Manager transaction = TransactionManager;
                try
                {
                    if (transaction != null)
                        transaction.BeginTransaction();

                    args.Type = ValroTro.Aom.Events.Action.Set;
                    OnChanged(this, args);
                    // Listeners by name learn of the new Methods dictionary only after OnChanged
                    // has completed.
                    OnPropertyChanged("Methods");

                    if (transaction != null)
                        transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    // If OnChanged, OnPropertyChanged or Commit throws, the transaction is rolled
                    // back and the exception is rethrown.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }
        }

        #region Custom Code

        /// <summary>
        /// Returns the Xml for this class
        /// </summary>
        public override string ToString()
        {
            // Returns the inherited Xml property, so string concatenation and formatting of a
            // snapshot produce its XML form.
            return this.Xml;
        }

        #endregion

    }

}
