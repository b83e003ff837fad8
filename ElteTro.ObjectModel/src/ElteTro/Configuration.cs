/*
 * Holds the top-level settings object: two boolean attributes and five child objects for
 * application settings, appearance, private folders, global exclusions and virtual services.
 * Boolean reads return the stored value or the schema default. Child reads create, store and
 * subscribe to a new child on first access, so they never return null. Every setter runs the same
 * sequence: build change arguments, raise the before-change event, update storage and child
 * subscriptions, then raise the after-change and property-changed notifications inside a
 * transaction when a transaction manager exists. ManufactureInstance is the entry point, and
 * ToString yields the XML.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;

using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Events;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;
using AomObject = ValroTro.Aom.Generic.AomObject;

// Namespace: ElteTro
namespace ElteTro
{
    /// <summary>
	/// The configuration class is the parent. The configuration class contains all the values which are applicable to both the gui 
	/// and the agent (service). These settings do not relate to specific application items.
    /// </summary>
	[AomXmlClass(FullyQualifiedName="ElteTro.Configuration")]
	public class Configuration : AomObject
	{
        #region Members defined by class

        /// <summary>
        /// Set this to a concrete class of Configuration to have that class
        /// constructed instead of the standard class.  The specified class must derive from
        /// Configuration and must have a public constructor of the form: ConstructorClass().
        /// Enter only the class name, '.cs' and '.dll' should be omitted.  The class name should be
        /// prefixed by the namespace regardless.  An example is provided below:
        /// 
        /// 	Configuration.SubClassName = "Namespace.OverriddenClassName";
        /// 	Configuration.SubClassAssembly = Assembly.LoadFrom("Namespace.OverriddenClassName.dll");
        /// 
        /// NOTE: The standard class (non-derived) should not have the above members set as it has no need
        /// to use polymorphism to instantiate itself.  The members are set in the derived classes when the
        /// base schema class is overridden.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        /// <summary>
        /// Substitution needs SubClassAssembly set and this name non-empty and namespace-qualified;
        /// otherwise the base Configuration is built.
        /// </summary>
        public static string SubClassName = null;

        /// <summary>
        /// Protected, so instances come from ManufactureInstance, which adds the Reset.
        /// </summary>
        protected Configuration()// Standard Constructor
        {
        }

        /// <summary>
        /// This method manufactures a fully initialized instance of this class.  If an overriding subclass is defined
        /// (defined in the schema file) then that subclass will be constructed.  Otherwise an instance of the base
        /// class is constructed.
        /// </summary>
        public static Configuration ManufactureInstance()
        {
            Configuration newObject = null;

            // Both name checks must hold; a null or empty SubClassName builds the base
            // Configuration even when an assembly is set.
            if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
            {
                Type newType = SubClassAssembly.GetType(SubClassName, true);

                // A subclass provides a parameterless static ManufactureInstance returning a
                // Configuration; it is invoked by name with no target object.
                newObject = newType.InvokeMember(
                    "ManufactureInstance",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    null,
                    null) as Configuration;
            }
            else
            {
                newObject = new Configuration();
            }

            // Reset is applied to the result of either path.
            newObject.Reset();

            return newObject;
        }

        #endregion

        #region Overrides from AomBase

        // Schema definition info.
        [Category("Aom Schema Definition")]
        public override String AomSchemaClassName
        {
            get
            {
                // Must equal the AomXmlClass FullyQualifiedName; it also prefixes the schema
                // default keys such as "ElteTro.Configuration.PurgeOnLogOff".
                return "ElteTro.Configuration";
            }
        }

        [Category("Aom Schema Definition")]
        public override Definition AomSchemaDefinition
        {
            get
            {                
                // The defaults for PurgeOnLogOff and EnableKeyLoggerDetection are read from this
                // definition's Static.Attributes table.
                return ElteTro.Schema.ElteTroSchema.Definition;
            }
        }

        #endregion

        #region Members implied by schema

        /// <summary>
        /// Attribute PurgeOnLogOff
        /// </summary>
        [AomXmlAttribute]
        public System.Boolean PurgeOnLogOff
        {
           // Worked read: on a fresh Configuration nothing is stored, so PurgeOnLogOff returns the
           // schema default; after it is set to true, reads return true from m_attributes.
           get
           {
               object value;
               // A flag that was never assigned has no entry, so the read falls through to the
               // schema default.
               if (!m_attributes.TryGetValue("PurgeOnLogOff", out value))
               {
                   AomAttribute attribute;
                   // The key is the class name plus the attribute name; if the schema lacks it,
                   // every read of the unset flag throws ApplicationException.
                   if (!ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Configuration.PurgeOnLogOff", out attribute))
                   {
                       throw new ApplicationException("ERROR: The attribute 'ElteTro.Configuration.PurgeOnLogOff' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
                   }

                   // The default is converted on each read and not cached in m_attributes, so the
                   // attribute stays unset.
                   return Convert.ToBoolean(attribute.Default);
               }

               // Values stored by the setter are boxed bools, so this conversion returns them
               // unchanged.
               return Convert.ToBoolean(value);
            }
           
            set
            {
                object oldValue;
                // Old value for the event: the stored flag, or the schema default when nothing is
                // stored. A missing schema entry leaves no default here instead of throwing.
                if (!m_attributes.TryGetValue("PurgeOnLogOff", out oldValue))
                {
                   AomAttribute attribute;
                   if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Configuration.PurgeOnLogOff", out attribute))
                   {
                       oldValue = Convert.ToBoolean(attribute.Default);
                    }
                }

                // Handlers of OnChanging receive both the new and the old value before storage
                // changes.
                PropertyArgs eventArgs = new PropertyArgs(
                    this,
                    "PurgeOnLogOff",
                    true,
                    value,                    
                    oldValue);

                // Fire BeforePropertyChange event
                OnChanging(this, eventArgs);

                // Assign the variable
                m_attributes["PurgeOnLogOff"] = value;

                // Storage is updated before the transaction starts, so BeginTransaction, Commit
                // and Rollback wrap only the notifications that follow.
                Manager currentTransactionManager = TransactionManager;

                // Begin transaction...
                try
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.BeginTransaction();
                    }

                    // Type switches to Modify here, after OnChanging, so only the after-change
                    // handlers see it.
                    eventArgs.Type = ValroTro.Aom.Events.Action.Modify;

                    // Fire AfterPropertyChanged event
                    OnChanged(this, eventArgs);

                    // Notify that a basic property has changed
                    OnPropertyChanged("PurgeOnLogOff");

                    // Commit transaction...
                    if (currentTransactionManager != null)
                    {
                        // Commit is reached only if both notifications completed without throwing.
                        currentTransactionManager.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (currentTransactionManager != null)
                    {
                        // On any exception from the notifications the transaction is rolled back
                        // and the exception is rethrown to the caller.
                        currentTransactionManager.Rollback();
                    }
                    throw e;
                }
            }
        }

        /// <summary>
        /// Attribute EnableKeyLoggerDetection
        /// </summary>
        [AomXmlAttribute]
        public System.Boolean EnableKeyLoggerDetection
        {
           get
           {
               object value;
               if (!m_attributes.TryGetValue("EnableKeyLoggerDetection", out value))
               {
                   AomAttribute attribute;
                   // Looks up "ElteTro.Configuration.EnableKeyLoggerDetection", with the same
                   // fallback and exception rules as PurgeOnLogOff.
                   if (!ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Configuration.EnableKeyLoggerDetection", out attribute))
                   {
                       throw new ApplicationException("ERROR: The attribute 'ElteTro.Configuration.EnableKeyLoggerDetection' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
                   }

                   return Convert.ToBoolean(attribute.Default);
               }

               // A stored value goes through Convert.ToBoolean, so it must be something that
               // conversion accepts, such as a boxed bool.
               return Convert.ToBoolean(value);
            }
           
            // The setter never compares the old and new values, so assigning the value already
            // held still raises every event and opens a transaction.
            set
            {
                object oldValue;
                if (!m_attributes.TryGetValue("EnableKeyLoggerDetection", out oldValue))
                {
                   AomAttribute attribute;
                   // When no flag is stored, the schema default becomes the reported old value; a
                   // missing schema entry is tolerated here, though the getter would throw.
                   if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Configuration.EnableKeyLoggerDetection", out attribute))
                   {
                       oldValue = Convert.ToBoolean(attribute.Default);
                    }
                }

                PropertyArgs eventArgs = new PropertyArgs(
                    this,
                    "EnableKeyLoggerDetection",
                    true,
                    value,                    
                    oldValue);

                // Fire BeforePropertyChange event
                OnChanging(this, eventArgs);

                // Assign the variable
                m_attributes["EnableKeyLoggerDetection"] = value;

                // Captured once, so the manager that began the transaction is the one that commits
                // or rolls back.
                Manager currentTransactionManager = TransactionManager;

                // Begin transaction...
                try
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.BeginTransaction();
                    }

                    eventArgs.Type = ValroTro.Aom.Events.Action.Modify;

                    // Fire AfterPropertyChanged event
                    OnChanged(this, eventArgs);

                    // Notify that a basic property has changed
                    OnPropertyChanged("EnableKeyLoggerDetection");

                    // Commit transaction...
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Rollback();
                    }
                    // The exception propagates after rollback, with the new flag already in
                    // m_attributes.
                    throw e;
                }
            }
        }

        /// <summary>
        /// Object ApplicationSettings 
        /// </summary>
        [AomXmlObject]
        [Browsable(false)]
        public ApplicationSettingsCollection ApplicationSettings
        {
            get
            {
                object value;
                // A stored child is returned as is; the cast expects only an
                // ApplicationSettingsCollection under this key.
                if (m_objects.TryGetValue("ApplicationSettings", out value))
                {
                    return (ApplicationSettingsCollection) value;
                }

                // The first read with nothing stored manufactures a new collection, stores it and
                // subscribes to it, so the getter never returns null and repeated reads return the
                // same instance.
                ApplicationSettingsCollection newObj = ElteTro.ApplicationSettingsCollection.ManufactureInstance();
                m_objects["ApplicationSettings"] = newObj;
                // The subscription is registered under the name ApplicationSettings; the setter
                // removes it from the old child before attaching a replacement.
                SubscribeToChildObject("ApplicationSettings", newObj);
                return newObj;
            }
            set
            {
                // A value that reports IsOwned is rejected with AomObjectAlreadyOwnedException
                // before any event fires; null skips this check and clears the property.
                if (value != null && value.IsOwned)
                {
                    throw new AomObjectAlreadyOwnedException();
                }

                object oldValue;
                // No default here: oldValue is whatever is stored, or null when nothing is stored
                // yet.
                m_objects.TryGetValue("ApplicationSettings", out oldValue);

                PropertyArgs eventArgs = new PropertyArgs(
                    this,
                    "ApplicationSettings",
                    true,
                    value,                    
                    oldValue);

                // Fire BeforePropertyChange 
                OnChanging(this, eventArgs);

                // Only an existing child has a subscription to drop.
                if (oldValue != null)
                {
                    UnsubscribeFromChildObject("ApplicationSettings");
                }

                // Assign back onto the object
                m_objects["ApplicationSettings"] = value;

                if (value == null)
                {
                    // Assigning null stores and then removes the entry, leaving the key absent;
                    // the next read of ApplicationSettings then manufactures a fresh collection.
                    m_objects.Remove("ApplicationSettings");
                }

                if (value != null)
                {
                    // The new child is subscribed under the same name before the notifications
                    // run.
                    SubscribeToChildObject("ApplicationSettings", value);
                }

                // Captured once so BeginTransaction, Commit and Rollback all go to the same
                // manager even if TransactionManager changes during a handler.
                Manager currentTransactionManager = TransactionManager;

                // Begin transaction...
                try
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.BeginTransaction();
                    }

                    eventArgs.Type = ValroTro.Aom.Events.Action.Modify;

                    // Fire AfterPropertyChanged   
                    OnChanged(this, eventArgs);

                    // Notify that a basic property has changed
                    OnPropertyChanged("ApplicationSettings");

                    // Commit transaction...
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Rollback();
                    }
                    throw e;
                }
            }
        }

        /// <summary>
        /// Object AppearanceSettings 
        /// </summary>
        [Browsable(false)]
        [AomXmlObject]
        public AppearanceSettings AppearanceSettings
        {
            get
            {
                object value;
                if (m_objects.TryGetValue("AppearanceSettings", out value))
                {
                    return (AppearanceSettings) value;
                }

                // Worked case: reading AppearanceSettings on a new Configuration creates one
                // AppearanceSettings through its ManufactureInstance; a second read finds it in
                // m_objects and returns that same object.
                AppearanceSettings newObj = ElteTro.AppearanceSettings.ManufactureInstance();
                m_objects["AppearanceSettings"] = newObj;
                SubscribeToChildObject("AppearanceSettings", newObj);
                // The returned object is the one now stored, so changes made through it stay part
                // of this configuration.
                return newObj;
            }
            set
            {
                if (value != null && value.IsOwned)
                {
                    // Same ownership rule as the other children: a value that already reports
                    // IsOwned is refused.
                    throw new AomObjectAlreadyOwnedException();
                }

                object oldValue;
                // oldValue is null when AppearanceSettings was never read or set, because the
                // getter is what first stores a child.
                m_objects.TryGetValue("AppearanceSettings", out oldValue);

                PropertyArgs eventArgs = new PropertyArgs(
                    this,
                    "AppearanceSettings",
                    true,
                    value,                    
                    oldValue);

                // Fire BeforePropertyChange 
                OnChanging(this, eventArgs);

                if (oldValue != null)
                {
                    UnsubscribeFromChildObject("AppearanceSettings");
                }

                // Assign back onto the object
                m_objects["AppearanceSettings"] = value;

                // After null is set, a later read builds a new AppearanceSettings, so callers
                // never observe null from this property.
                if (value == null)
                {
                    m_objects.Remove("AppearanceSettings");
                }

                if (value != null)
                {
                    // Subscription happens before OnChanged, so handlers run with the new child
                    // already attached.
                    SubscribeToChildObject("AppearanceSettings", value);
                }

                Manager currentTransactionManager = TransactionManager;

                // Begin transaction...
                try
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.BeginTransaction();
                    }

                    eventArgs.Type = ValroTro.Aom.Events.Action.Modify;

                    // Fire AfterPropertyChanged   
                    OnChanged(this, eventArgs);

                    // Notify that a basic property has changed
                    OnPropertyChanged("AppearanceSettings");

                    // Commit transaction...
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Rollback();
                    }
                    throw e;
                }
            }
        }

        /// <summary>
        /// Object PrivateFolders 
        /// </summary>
        [Browsable(false)]
        [AomXmlObject]
        public PrivateFolderDictionary PrivateFolders
        {
            get
            {
                object value;
                // Returns the stored dictionary when there is one, including one assigned through
                // the setter.
                if (m_objects.TryGetValue("PrivateFolders", out value))
                {
                    return (PrivateFolderDictionary) value;
                }

                // Lazily built through PrivateFolderDictionary.ManufactureInstance, which gives a
                // case-insensitive map keyed by each folder's Path with an array view attached.
                PrivateFolderDictionary newObj = ElteTro.PrivateFolderDictionary.ManufactureInstance();
                m_objects["PrivateFolders"] = newObj;
                SubscribeToChildObject("PrivateFolders", newObj);
                return newObj;
            }
            set
            {
                if (value != null && value.IsOwned)
                {
                    throw new AomObjectAlreadyOwnedException();
                }

                object oldValue;
                // Reads the current dictionary without triggering lazy creation, so an untouched
                // property reports null as its old value.
                m_objects.TryGetValue("PrivateFolders", out oldValue);

                PropertyArgs eventArgs = new PropertyArgs(
                    this,
                    "PrivateFolders",
                    true,
                    value,                    
                    oldValue);

                // Fire BeforePropertyChange 
                OnChanging(this, eventArgs);

                if (oldValue != null)
                {
                    // The replaced dictionary is detached from this object's subscriptions before
                    // the swap.
                    UnsubscribeFromChildObject("PrivateFolders");
                }

                // Assign back onto the object
                m_objects["PrivateFolders"] = value;

                if (value == null)
                {
                    // Setting PrivateFolders to null removes the dictionary; the next read starts
                    // a new dictionary, not the old one.
                    m_objects.Remove("PrivateFolders");
                }

                if (value != null)
                {
                    SubscribeToChildObject("PrivateFolders", value);
                }

                Manager currentTransactionManager = TransactionManager;

                // Begin transaction...
                try
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.BeginTransaction();
                    }

                    eventArgs.Type = ValroTro.Aom.Events.Action.Modify;

                    // Fire AfterPropertyChanged   
                    OnChanged(this, eventArgs);

                    // Notify that a basic property has changed
                    OnPropertyChanged("PrivateFolders");

                    // Commit transaction...
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Rollback();
                    }
                    throw e;
                }
            }
        }

        /// <summary>
        /// Object GlobalExclusions 
        /// </summary>
        [AomXmlObject]
        [Browsable(false)]
        public GlobalExclusionCollection GlobalExclusions
        {
            get
            {
                object value;
                if (m_objects.TryGetValue("GlobalExclusions", out value))
                {
                    return (GlobalExclusionCollection) value;
                }

                GlobalExclusionCollection newObj = ElteTro.GlobalExclusionCollection.ManufactureInstance();
                m_objects["GlobalExclusions"] = newObj;
                // Subscription happens at creation as well as in the setter, so lazily created and
                // assigned children are treated alike.
                SubscribeToChildObject("GlobalExclusions", newObj);
                return newObj;
            }
            set
            {
                // The ownership check comes first, so a rejected value leaves the stored
                // collection, its subscription and the events untouched.
                if (value != null && value.IsOwned)
                {
                    throw new AomObjectAlreadyOwnedException();
                }

                object oldValue;
                m_objects.TryGetValue("GlobalExclusions", out oldValue);

                PropertyArgs eventArgs = new PropertyArgs(
                    this,
                    "GlobalExclusions",
                    true,
                    value,                    
                    oldValue);

                // Fire BeforePropertyChange 
                OnChanging(this, eventArgs);

                if (oldValue != null)
                {
                    UnsubscribeFromChildObject("GlobalExclusions");
                }

                // Assign back onto the object
                m_objects["GlobalExclusions"] = value;

                if (value == null)
                {
                    // Null clears the child; reading GlobalExclusions afterwards yields a newly
                    // manufactured collection, not null.
                    m_objects.Remove("GlobalExclusions");
                }

                if (value != null)
                {
                    SubscribeToChildObject("GlobalExclusions", value);
                }

                Manager currentTransactionManager = TransactionManager;

                // Begin transaction...
                try
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.BeginTransaction();
                    }

                    eventArgs.Type = ValroTro.Aom.Events.Action.Modify;

                    // Fire AfterPropertyChanged   
                    OnChanged(this, eventArgs);

                    // Notify that a basic property has changed
                    OnPropertyChanged("GlobalExclusions");

                    // Commit transaction...
                    if (currentTransactionManager != null)
                    {
                        // Commit runs only after both notifications return normally; otherwise the
                        // catch rolls back.
                        currentTransactionManager.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Rollback();
                    }
                    throw e;
                }
            }
        }

        /// <summary>
        /// Object VirtualServices 
        /// </summary>
        [Browsable(false)]
        [AomXmlObject]
        public ServiceDictionary VirtualServices
        {
            get
            {
                object value;
                if (m_objects.TryGetValue("VirtualServices", out value))
                {
                    return (ServiceDictionary) value;
                }

                // VirtualServices is created on first read through
                // ServiceDictionary.ManufactureInstance and kept for later reads.
                ServiceDictionary newObj = ElteTro.ServiceDictionary.ManufactureInstance();
                m_objects["VirtualServices"] = newObj;
                SubscribeToChildObject("VirtualServices", newObj);
                return newObj;
            }
            set
            {
                if (value != null && value.IsOwned)
                {
                    throw new AomObjectAlreadyOwnedException();
                }

                object oldValue;
                m_objects.TryGetValue("VirtualServices", out oldValue);

                // The event arguments carry the old dictionary, null when none was stored, and the
                // new one, which may be null.
                PropertyArgs eventArgs = new PropertyArgs(
                    this,
                    "VirtualServices",
                    true,
                    value,                    
                    oldValue);

                // Fire BeforePropertyChange 
                OnChanging(this, eventArgs);

                if (oldValue != null)
                {
                    // The previous dictionary is detached before the new one is stored, so both
                    // are never subscribed under "VirtualServices" at once.
                    UnsubscribeFromChildObject("VirtualServices");
                }

                // Assign back onto the object
                m_objects["VirtualServices"] = value;

                if (value == null)
                {
                    m_objects.Remove("VirtualServices");
                }

                if (value != null)
                {
                    SubscribeToChildObject("VirtualServices", value);
                }

                Manager currentTransactionManager = TransactionManager;

                // Begin transaction...
                try
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.BeginTransaction();
                    }

                    // From here on the arguments are marked as a Modify action for OnChanged.
                    eventArgs.Type = ValroTro.Aom.Events.Action.Modify;

                    // Fire AfterPropertyChanged   
                    OnChanged(this, eventArgs);

                    // Notify that a basic property has changed
                    OnPropertyChanged("VirtualServices");

                    // Commit transaction...
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Rollback();
                    }
                    // Rethrown after rollback; by then the new dictionary is already stored and
                    // subscribed.
                    throw e;
                }
            }
        }
        #endregion

        /// <summary>
        /// Produce a XML file representing the collection.
        /// </summary>
        public override String ToString()
        {
            // Returns the base class's Xml serialisation of this configuration.
            return Xml;
        }
	}
}
