/*
 * Schema-backed record of one discoverable file, with a Path and a LocationHint string. Each
 * getter returns the value stored on the instance. If none is stored it falls back to the default
 * in ElteTroSchema.Definition.Static, and throws ApplicationException when the schema has no
 * entry. Each setter finds the old value the same way, raises Changing, and writes the value. It
 * then raises Changed and PropertyChanged, inside a transaction when a TransactionManager is
 * attached. Instances come from ManufactureInstance, which can be sent to a subclass.
 */
using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;
using ElteTro;
using ElteTro.Schema;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Action = ValroTro.Aom.Events.Action;
using AomObject = ValroTro.Aom.Generic.AomObject;

namespace ElteTro {
    [AomXmlClassAttribute ( FullyQualifiedName="ElteTro.DiscoverableFile" )]
    public class DiscoverableFile : AomObject {
        public static System.Reflection.Assembly SubClassAssembly;
        public static string SubClassName;
        protected DiscoverableFile () : base () {}

        public static new DiscoverableFile ManufactureInstance () {
            DiscoverableFile newObject = null;
            if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0) {
                Type newInstanceType = SubClassAssembly.GetType (SubClassName);
                // The subclass named in SubClassName must have a static, parameterless
                // ManufactureInstance returning a DiscoverableFile; otherwise newObject is null
                // and Reset throws.
                newObject = newInstanceType.InvokeMember ("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as DiscoverableFile;
            }
            else {
                newObject = new DiscoverableFile ();
            }
            // Reset runs whichever path built the object.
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
            get { return "ElteTro.DiscoverableFile"; }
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

        #region Attribute Accessors
        /// <summary>
        /// Implements the Attribute Accessors (set and get accessors) for aom attribute DiscoverableFile.Path
        /// </summary>
        [AomXmlAttributeAttribute ()]
        public string Path {
            get {
                Object ValueToReturn;
                // Once Path has been set, the stored value is returned and the schema default is
                // no longer read.
                if (m_attributes.TryGetValue ( "Path",out ValueToReturn )) {
                    return Convert.ToString ( ValueToReturn );
                }
                AomAttribute AttributeToReturn;
                if (ElteTroSchema.Definition.Static.Attributes.TryGetValue ( "ElteTro.DiscoverableFile.Path", out AttributeToReturn )) {
                    return Convert.ToString ( AttributeToReturn.Default );
                }
                // Reached only when neither the instance nor the schema has a Path entry.
                throw new System.ApplicationException ( "ERROR: The attribute 'ElteTro.DiscoverableFile.Path' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
            }
            set {
                Object objCurrentValue;
                // For a new file the old value is the schema default; if the schema has none,
                // TryGetValue leaves it null.
                if ( (m_attributes.TryGetValue ( "Path", out objCurrentValue )==false)  ) {
                    AomAttribute AttributeToReturn;
                    if ( ElteTroSchema.Definition.Static.Attributes.TryGetValue ( "ElteTro.DiscoverableFile.Path", out AttributeToReturn ) ) {
                        objCurrentValue = Convert.ToString ( AttributeToReturn.Default );
                    }
                }
                PropertyArgs propertyargs = new PropertyArgs ( this, "Path", true, value, objCurrentValue );
                // Changing fires before the write, so a handler that throws stops the change and
                // Path keeps its earlier value.
                OnChanging ( this, propertyargs );
                // The write comes before the try, so only the notifications and the commit run
                // inside the transaction.
                m_attributes["Path"] = value;
                try {
                    if ( TransactionManager != null ) TransactionManager.BeginTransaction ();
                    propertyargs.Type = Action.UpdateModify;
                    OnChanged ( this, propertyargs );
                    OnPropertyChanged ( "Path" );
                    if ( TransactionManager != null ) TransactionManager.Commit ();
                }
                catch (Exception exception) {
                    // With no TransactionManager attached, a failed notification is only rethrown.
                    if ( TransactionManager != null ) TransactionManager.Rollback ();
                    throw exception;
                }
            }
        }
        /// <summary>
        /// Implements the Attribute Accessors (set and get accessors) for aom attribute DiscoverableFile.LocationHint
        /// </summary>
        [AomXmlAttributeAttribute ()]
        public string LocationHint {
            get {
                Object ValueToReturn;
                // LocationHint is stored and defaulted on its own, apart from Path; setting one
                // never changes what the other returns.
                if (m_attributes.TryGetValue ( "LocationHint",out ValueToReturn )) {
                    return Convert.ToString ( ValueToReturn );
                }
                AomAttribute AttributeToReturn;
                if (ElteTroSchema.Definition.Static.Attributes.TryGetValue ( "ElteTro.DiscoverableFile.LocationHint", out AttributeToReturn )) {
                    return Convert.ToString ( AttributeToReturn.Default );
                }
                // Reached only when neither the instance nor the schema has a LocationHint entry.
                throw new System.ApplicationException ( "ERROR: The attribute 'ElteTro.DiscoverableFile.LocationHint' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
            }
            set {
                Object objCurrentValue;
                // On the first write, Changing reports the schema default as the old LocationHint,
                // or null when the schema has none.
                if ( (m_attributes.TryGetValue ( "LocationHint", out objCurrentValue )==false)  ) {
                    AomAttribute AttributeToReturn;
                    if ( ElteTroSchema.Definition.Static.Attributes.TryGetValue ( "ElteTro.DiscoverableFile.LocationHint", out AttributeToReturn ) ) {
                        objCurrentValue = Convert.ToString ( AttributeToReturn.Default );
                    }
                }
                PropertyArgs propertyargs = new PropertyArgs ( this, "LocationHint", true, value, objCurrentValue );
                // A handler that throws here leaves LocationHint unchanged, since the write below
                // has not yet happened.
                OnChanging ( this, propertyargs );
                m_attributes["LocationHint"] = value;
                try {
                    if ( TransactionManager != null ) TransactionManager.BeginTransaction ();
                    propertyargs.Type = Action.UpdateModify;
                    OnChanged ( this, propertyargs );
                    OnPropertyChanged ( "LocationHint" );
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
