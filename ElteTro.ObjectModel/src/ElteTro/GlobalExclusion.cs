/*
 * Schema-backed exclusion entry holding a Path string and an ExclusionType enum value. Each getter
 * returns the value stored on the instance. If none is stored, it falls back to the default in
 * ElteTroSchema.Definition.Static, and throws ApplicationException when the schema has no entry
 * either. Each setter finds the old value the same way, raises Changing, and stores the new value.
 * It then raises Changed and PropertyChanged, inside a transaction when a TransactionManager is
 * attached, rolling back and rethrowing if that fails. Instances come from ManufactureInstance,
 * which can be sent to a subclass.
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
    [AomXmlClassAttribute ( FullyQualifiedName="ElteTro.GlobalExclusion" )]
    public class GlobalExclusion : AomObject {
        public static System.Reflection.Assembly SubClassAssembly;
        public static string SubClassName;
        protected GlobalExclusion () : base () {}

        public static new GlobalExclusion ManufactureInstance () {
            GlobalExclusion newObject = null;
            // A subclass named here must have a static, parameterless ManufactureInstance; the
            // result is cast with as, so a wrong type leaves newObject null and Reset throws.
            if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0) {
                Type newInstanceType = SubClassAssembly.GetType (SubClassName);
                newObject = newInstanceType.InvokeMember ("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as GlobalExclusion;
            }
            else {
                newObject = new GlobalExclusion ();
            }
            // Reset runs on both paths, so an object from a subclass factory is reset once more
            // here before it is returned.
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
            get { return "ElteTro.GlobalExclusion"; }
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
        /// Implements the Attribute Accessors (set and get accessors) for aom attribute GlobalExclusion.Path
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
                if (ElteTroSchema.Definition.Static.Attributes.TryGetValue ( "ElteTro.GlobalExclusion.Path", out AttributeToReturn )) {
                    return Convert.ToString ( AttributeToReturn.Default );
                }
                throw new System.ApplicationException ( "ERROR: The attribute 'ElteTro.GlobalExclusion.Path' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
            }
            set {
                Object objCurrentValue;
                // The old value given to the events is the stored one, or the schema default on
                // the first write; if neither exists it stays null, as TryGetValue leaves it.
                if ( (m_attributes.TryGetValue ( "Path", out objCurrentValue )==false)  ) {
                    AomAttribute AttributeToReturn;
                    if ( ElteTroSchema.Definition.Static.Attributes.TryGetValue ( "ElteTro.GlobalExclusion.Path", out AttributeToReturn ) ) {
                        objCurrentValue = Convert.ToString ( AttributeToReturn.Default );
                    }
                }
                PropertyArgs propertyargs = new PropertyArgs ( this, "Path", true, value, objCurrentValue );
                // Changing is raised before the write, so a handler that throws here stops the
                // assignment and nothing is stored.
                OnChanging ( this, propertyargs );
                // The write comes before the try, so only the Changed and PropertyChanged
                // notifications and the commit run inside the transaction.
                m_attributes["Path"] = value;
                try {
                    if ( TransactionManager != null ) TransactionManager.BeginTransaction ();
                    propertyargs.Type = Action.UpdateModify;
                    OnChanged ( this, propertyargs );
                    OnPropertyChanged ( "Path" );
                    if ( TransactionManager != null ) TransactionManager.Commit ();
                }
                catch (Exception exception) {
                    // With no TransactionManager attached, the exception is only rethrown; with
                    // one, the open transaction is rolled back first.
                    if ( TransactionManager != null ) TransactionManager.Rollback ();
                    throw exception;
                }
            }
        }
        #endregion

        #region Enum Accessors
        /// <summary>
        /// Implements the Enum Accessors (set and get accessors) for aom enum GlobalExclusion.ExclusionType
        /// </summary>
        [AomXmlEnumAttribute ( Type="Integer" )]
        public ElteTro.GlobalExclusionType ExclusionType {
            get {
                Object ValueToReturn;
                if (m_enums.TryGetValue ( "ExclusionType", out ValueToReturn )) {
                    // Parsing the value's string form accepts an enum stored by the setter as well
                    // as a name or number held as text, since Enum.Parse takes either.
                    return (ElteTro.GlobalExclusionType)Enum.Parse ( typeof ( ElteTro.GlobalExclusionType ), ValueToReturn.ToString () );
                }
                AomEnum EnumToReturn;
                if (ElteTroSchema.Definition.Static.Enums.TryGetValue ( "ElteTro.GlobalExclusion.ExclusionType", out EnumToReturn )) {
                    // The schema default comes from the enum entry's Value and is parsed the same
                    // way.
                    return (ElteTro.GlobalExclusionType)Enum.Parse ( typeof ( ElteTro.GlobalExclusionType ), EnumToReturn.Value.ToString () );
                }
                throw new System.ApplicationException ( "ERROR: The enum 'ElteTro.GlobalExclusion.ExclusionType' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
            }
            set {
                // Checking first means an undefined value, such as an integer cast to
                // GlobalExclusionType outside its members, throws ArgumentOutOfRangeException
                // listing AllowedValues before any event is raised or anything changes.
                if (!GlobalExclusionTypeHelpers.IsValid ( value )) {
                    throw new System.ArgumentOutOfRangeException ( "value", "The 'value' parameter is invalid. It must be one of the following: " + GlobalExclusionTypeHelpers.AllowedValues );
                }
                Object objCurrentValue;
                if ( (m_enums.TryGetValue ( "ExclusionType", out objCurrentValue )==false) ) {
                    AomEnum EnumToReturn;
                    if ( ElteTroSchema.Definition.Static.Enums.TryGetValue ( "ElteTro.GlobalExclusion.ExclusionType", out EnumToReturn ) ) {
                        // Unlike the stored branch, the default old value is parsed into the enum
                        // type, so Changing handlers get an enum in both cases.
                        objCurrentValue = (ElteTro.GlobalExclusionType)Enum.Parse ( typeof ( ElteTro.GlobalExclusionType ), EnumToReturn.Value.ToString () );
                    }
                }
                PropertyArgs propertyargs = new PropertyArgs ( this, "ExclusionType", true, value, objCurrentValue );
                OnChanging ( this, propertyargs );
                // Stored as the enum value itself; the getter turns it back through its string
                // form on each read.
                m_enums["ExclusionType"] = value;
                try {
                    if ( TransactionManager != null ) TransactionManager.BeginTransaction ();
                    propertyargs.Type = Action.UpdateModify;
                    OnChanged ( this, propertyargs );
                    OnPropertyChanged ( "ExclusionType" );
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
