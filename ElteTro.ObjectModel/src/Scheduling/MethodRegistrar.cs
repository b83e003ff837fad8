/*
 * Scheduling object holding a single Name string, defined in the Scheduling namespace but read
 * against the ElteTro schema definition. The Name getter returns the stored value, falls back to
 * the schema default, and throws ApplicationException when neither exists. The setter finds the
 * old value the same way and raises Changing before it writes. It then raises Changed and
 * PropertyChanged inside a transaction when a TransactionManager is attached, rolling back and
 * rethrowing on failure. ManufactureInstance builds the object, or a subclass named by the static
 * fields, and resets it.
 */
using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Serialization.Attributes;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Action = ValroTro.Aom.Events.Action;

namespace Scheduling {
    [AomXmlClassAttribute ( FullyQualifiedName="Scheduling.MethodRegistrar" )]
    public class MethodRegistrar : AomObject {
        public static System.Reflection.Assembly SubClassAssembly;
        public static string SubClassName;
        protected MethodRegistrar () : base () {}

        public static new MethodRegistrar ManufactureInstance () {
            MethodRegistrar newObject = null;
            if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0) {
                Type newInstanceType = SubClassAssembly.GetType (SubClassName);
                // The named subclass must have a static, parameterless ManufactureInstance
                // returning a MethodRegistrar, or newObject is null and Reset throws.
                newObject = newInstanceType.InvokeMember ("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as MethodRegistrar;
            }
            else {
                newObject = new MethodRegistrar ();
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
            get { return "Scheduling.MethodRegistrar"; }
        }
        /// <summary>
        /// Returns the Aom Schema Definition associated with this instance.
        /// <para>Used by the infrastructure of the core AOM framework</para>
        /// </summary>
        [Category ( "Aom Schema Definition" )]
        public override Definition AomSchemaDefinition {
            // The schema comes from the ElteTro definition, so the Name default is looked up
            // under "Scheduling.MethodRegistrar.Name" in that definition.
            get { return ElteTro.Schema.ElteTroSchema.Definition; }
        }
        #endregion

        #region Attribute Accessors
        /// <summary>
        /// Implements the Attribute Accessors (set and get accessors) for aom attribute MethodRegistrar.Name
        /// </summary>
        [AomXmlAttributeAttribute ()]
        public string Name {
            get {
                Object ValueToReturn;
                // Once Name has been set, the stored value is returned and the schema default is
                // no longer read.
                if (m_attributes.TryGetValue ( "Name",out ValueToReturn )) {
                    return Convert.ToString ( ValueToReturn );
                }
                ValroTro.Aom.Schema.Structures.AomAttribute AttributeToReturn;
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue ( "Scheduling.MethodRegistrar.Name", out AttributeToReturn )) {
                    return Convert.ToString ( AttributeToReturn.Default );
                }
                throw new System.ApplicationException ( "ERROR: The attribute 'Scheduling.MethodRegistrar.Name' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
            }
            set {
                Object objCurrentValue;
                // On the first write, the old value given to the events is the schema default, or
                // null when the schema has none.
                if ( (m_attributes.TryGetValue ( "Name", out objCurrentValue )==false)  ) {
                    ValroTro.Aom.Schema.Structures.AomAttribute AttributeToReturn;
                    if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue ( "Scheduling.MethodRegistrar.Name", out AttributeToReturn ) ) {
                        objCurrentValue = Convert.ToString ( AttributeToReturn.Default );
                    }
                }
                PropertyArgs propertyargs = new PropertyArgs ( this, "Name", true, value, objCurrentValue );
                // Changing fires before the write, so a handler that throws leaves Name unchanged.
                OnChanging ( this, propertyargs );
                m_attributes["Name"] = value;
                try {
                    // Only the notifications and the commit run inside the transaction; the write
                    // above is already done.
                    if ( TransactionManager != null ) TransactionManager.BeginTransaction ();
                    propertyargs.Type = Action.UpdateModify;
                    OnChanged ( this, propertyargs );
                    OnPropertyChanged ( "Name" );
                    if ( TransactionManager != null ) TransactionManager.Commit ();
                }
                catch (Exception exception) {
                    // Without a TransactionManager the exception is only rethrown.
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
