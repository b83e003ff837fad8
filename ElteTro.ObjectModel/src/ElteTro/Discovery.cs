/*
 * Settings object that owns three child collections: discoverable applications, discoverable
 * folders and virtual services. Each child is created on first read, stored in m_objects under its
 * property name and subscribed to, so a getter never returns null. Each setter refuses a child
 * that is already owned and raises Changing. It then moves the subscription from the old child to
 * the new one and raises Changed and PropertyChanged, inside a transaction when a
 * TransactionManager is attached. Assigning null drops the child, so the next read builds a new
 * empty one.
 */
using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;
using ElteTro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Action = ValroTro.Aom.Events.Action;

namespace ElteTro {

    [AomXmlClassAttribute ( FullyQualifiedName="ElteTro.Discovery" )]
    public class Discovery : AomObject {
        public static System.Reflection.Assembly SubClassAssembly;
        public static string SubClassName;
        protected Discovery () : base () {}

        public static new Discovery ManufactureInstance () {
            Discovery newObject = null;
            // If both static fields are set, the named subclass must have a static, parameterless
            // ManufactureInstance returning a Discovery, or newObject is null and Reset throws.
            if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0) {
                Type newInstanceType = SubClassAssembly.GetType (SubClassName);
                newObject = newInstanceType.InvokeMember ("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as Discovery;
            }
            else {
                newObject = new Discovery ();
            }
            newObject.Reset ();
            return newObject;
        }
        #region AomObjectBase Members
        /// <summary>
        /// Returns the Aom Class Name associated with this instance.
        /// <para>Used by the infrastructure of the core AOM framework</para>
        /// </summary>
        [Category ( "Aom Schema Definition" )]
        public override string AomSchemaClassName {
            get { return "ElteTro.Discovery"; }
        }
        /// <summary>
        /// Returns the Aom Schema Definition associated with this instance.
        /// <para>Used by the infrastructure of the core AOM framework</para>
        /// </summary>
        [Category ( "Aom Schema Definition" )]
        public override Definition AomSchemaDefinition {
            get { return ElteTro.Schema.ElteTroSchema.Definition; }
        }
        #endregion

        #region Object Accessors
        /// <summary>
        /// Implements the Object Accessors (set and get accessors) for aom object Discovery.DiscoverableApplications
        /// </summary>
        /// <exception cref='AomObjectAlreadyOwnedException'>
        /// Is thrown when the assigned value is an instance of AomObject and has previously been assigned to an object.
        /// </exception>
        [Browsable(false)]
        [AomXmlObjectAttribute ()]
        public ElteTro.DiscoverableApplicationDictionary DiscoverableApplications {
            get {
                Object stored;
                // Once a child is stored, every later read returns that same instance.
                if (m_objects.TryGetValue ( "DiscoverableApplications", out stored )) {
                    return (ElteTro.DiscoverableApplicationDictionary)stored;
                }
                // The child comes from its own factory, so any subclass set up for
                // DiscoverableApplicationDictionary is used here as well.
                ElteTro.DiscoverableApplicationDictionary DiscoverableApplications = ElteTro.DiscoverableApplicationDictionary.ManufactureInstance ();
                m_objects["DiscoverableApplications"] = DiscoverableApplications;
                // The subscription is keyed by the property name, the same name the setter passes
                // to UnsubscribeFromChildObject when it replaces this child.
                SubscribeToChildObject ( "DiscoverableApplications", DiscoverableApplications );
                return DiscoverableApplications;
            }
            set {
                // An owned collection is refused before Changing is raised, so the current child
                // stays stored and subscribed.
                if ((value != null) && (value.IsOwned)) {
                    throw new AomObjectAlreadyOwnedException ();
                }
                Object oldValue;
                // oldValue is null when the property was never read or set, and the unsubscribe
                // step below is then skipped.
                m_objects.TryGetValue ( "DiscoverableApplications", out oldValue );
                PropertyArgs propertyargs = new PropertyArgs ( this, "DiscoverableApplications", true, value, oldValue );
                // Changing fires while the old child is still stored and subscribed, so a handler
                // that throws leaves the property exactly as it was.
                OnChanging ( this, propertyargs );
                if (oldValue != null) {
                    // The old child is unsubscribed before the new one is subscribed, because both
                    // subscriptions use the same name.
                    UnsubscribeFromChildObject ( "DiscoverableApplications" );
                }
                m_objects["DiscoverableApplications"] = value;
                if (value == null) {
                    // Assigning null writes the entry and then removes the key; for example,
                    // setting DiscoverableApplications to null and then reading it returns a fresh
                    // empty dictionary, not null.
                    m_objects.Remove ( "DiscoverableApplications" );
                }
                if (value != null) {
                    SubscribeToChildObject ( "DiscoverableApplications", value );
                }
                try {
                    // Only the notifications and the commit are inside the transaction; the swap
                    // of child and subscriptions has already happened.
                    if ( TransactionManager != null ) TransactionManager.BeginTransaction ();
                    propertyargs.Type = Action.UpdateModify;
                    OnChanged ( this, propertyargs );
                    OnPropertyChanged ( "DiscoverableApplications" );
                    if ( TransactionManager != null ) TransactionManager.Commit ();
                }
                catch (Exception exception) {
                    // With no TransactionManager attached, the exception is only rethrown.
                    if ( TransactionManager != null ) TransactionManager.Rollback ();
                    throw exception;
                }
            }
        }
        /// <summary>
        /// Implements the Object Accessors (set and get accessors) for aom object Discovery.DiscoverableFolders
        /// </summary>
        /// <exception cref='AomObjectAlreadyOwnedException'>
        /// Is thrown when the assigned value is an instance of AomObject and has previously been assigned to an object.
        /// </exception>
        [Browsable(false)]
        [AomXmlObjectAttribute ()]
        public ElteTro.DiscoverableFolderCollection DiscoverableFolders {
            get {
                Object stored;
                if (m_objects.TryGetValue ( "DiscoverableFolders", out stored )) {
                    return (ElteTro.DiscoverableFolderCollection)stored;
                }
                // Built by DiscoverableFolderCollection's own factory, so a subclass set up for
                // that type is used here.
                ElteTro.DiscoverableFolderCollection DiscoverableFolders = ElteTro.DiscoverableFolderCollection.ManufactureInstance ();
                m_objects["DiscoverableFolders"] = DiscoverableFolders;
                SubscribeToChildObject ( "DiscoverableFolders", DiscoverableFolders );
                return DiscoverableFolders;
            }
            set {
                // Same ownership check as DiscoverableApplications: a folder collection that is
                // already owned is refused before any event.
                if ((value != null) && (value.IsOwned)) {
                    throw new AomObjectAlreadyOwnedException ();
                }
                Object oldValue;
                m_objects.TryGetValue ( "DiscoverableFolders", out oldValue );
                PropertyArgs propertyargs = new PropertyArgs ( this, "DiscoverableFolders", true, value, oldValue );
                OnChanging ( this, propertyargs );
                if (oldValue != null) {
                    UnsubscribeFromChildObject ( "DiscoverableFolders" );
                }
                m_objects["DiscoverableFolders"] = value;
                if (value == null) {
                    // As with the other children, null leaves no entry, so the next read makes a
                    // new collection.
                    m_objects.Remove ( "DiscoverableFolders" );
                }
                if (value != null) {
                    SubscribeToChildObject ( "DiscoverableFolders", value );
                }
                try {
                    if ( TransactionManager != null ) TransactionManager.BeginTransaction ();
                    propertyargs.Type = Action.UpdateModify;
                    OnChanged ( this, propertyargs );
                    OnPropertyChanged ( "DiscoverableFolders" );
                    if ( TransactionManager != null ) TransactionManager.Commit ();
                }
                catch (Exception exception) {
                    if ( TransactionManager != null ) TransactionManager.Rollback ();
                    throw exception;
                }
            }
        }
        /// <summary>
        /// Implements the Object Accessors (set and get accessors) for aom object Discovery.VirtualServices
        /// </summary>
        /// <exception cref='AomObjectAlreadyOwnedException'>
        /// Is thrown when the assigned value is an instance of AomObject and has previously been assigned to an object.
        /// </exception>
        [Browsable(false)]
        [AomXmlObjectAttribute ()]
        public ElteTro.ServiceDictionary VirtualServices {
            get {
                Object stored;
                if (m_objects.TryGetValue ( "VirtualServices", out stored )) {
                    return (ElteTro.ServiceDictionary)stored;
                }
                // The default ServiceDictionary from this factory compares keys without regard to
                // case, unless a ServiceDictionary subclass is set up.
                ElteTro.ServiceDictionary VirtualServices = ElteTro.ServiceDictionary.ManufactureInstance ();
                m_objects["VirtualServices"] = VirtualServices;
                SubscribeToChildObject ( "VirtualServices", VirtualServices );
                return VirtualServices;
            }
            set {
                // A service map that is already owned is refused before Changing is raised.
                if ((value != null) && (value.IsOwned)) {
                    throw new AomObjectAlreadyOwnedException ();
                }
                Object oldValue;
                m_objects.TryGetValue ( "VirtualServices", out oldValue );
                PropertyArgs propertyargs = new PropertyArgs ( this, "VirtualServices", true, value, oldValue );
                OnChanging ( this, propertyargs );
                if (oldValue != null) {
                    UnsubscribeFromChildObject ( "VirtualServices" );
                }
                m_objects["VirtualServices"] = value;
                if (value == null) {
                    // Clearing VirtualServices removes the entry, so the next read makes a new,
                    // reset ServiceDictionary.
                    m_objects.Remove ( "VirtualServices" );
                }
                if (value != null) {
                    SubscribeToChildObject ( "VirtualServices", value );
                }
                try {
                    if ( TransactionManager != null ) TransactionManager.BeginTransaction ();
                    propertyargs.Type = Action.UpdateModify;
                    OnChanged ( this, propertyargs );
                    OnPropertyChanged ( "VirtualServices" );
                    if ( TransactionManager != null ) TransactionManager.Commit ();
                }
                catch (Exception exception) {
                    if ( TransactionManager != null ) TransactionManager.Rollback ();
                    throw exception;
                }
            }
        }
        #endregion

        #region ToString Overload
        /// <summary>
        /// Returns the string representation of this object formatted as its respective AomSchema object.
        /// <para>The returned string will be valid for serialisation and comparison operations</para>
        /// </summary>
        public override string ToString () {
            return Xml;
        }
        #endregion
    }

}
