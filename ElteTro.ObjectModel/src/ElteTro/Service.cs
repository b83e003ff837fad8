/*
 * Models a service entry with one string attribute, SystemName. The value is stored in
 * m_attributes, and the schema default for ElteTro.Service.SystemName is used when nothing has
 * been set. The setter raises OnChanging, stores the value, and then raises OnChanged and
 * OnPropertyChanged inside a transaction that commits, or rolls back and rethrows.
 * ManufactureInstance builds either a plain Service or an instance of a subclass named through
 * SubClassAssembly and SubClassName, and then calls Reset.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization.Attributes;
using Action = ValroTro.Aom.Events.Action;
using AomObject = ValroTro.Aom.Generic.AomObject;

namespace ElteTro
{
    /// <summary>
    /// Implementation Class Model representing element "Service".
    /// </summary>
    [AomXmlClass(FullyQualifiedName = "ElteTro.Service")]
    public class Service : AomObject
    {
        /// <summary>
        /// The subclass is used only when both this field and a non-empty SubClassName are set;
        /// otherwise the factory creates Service itself.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        public static string SubClassName = null;

        /// <summary> Default Constructor
        /// </summary>
        protected Service()
        {
        }

        /// <summary> Factory method to be used to instantiate any instance of 
        ///          "Service".
        /// </summary>
        public static Service ManufactureInstance()
        {
            Service instance = null;
            if ((SubClassAssembly != null) && SubClassName != null && SubClassName.Length > 0)
            {
                //== Reflect from SubClass
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // The subclass's static ManufactureInstance is called by name with no arguments,
                // and its result is cast to Service with as.
                instance = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as Service;
            }
            else
            {
                instance = new Service();
            }
            // Reset is called on every new instance, whichever branch created it.
            instance.Reset();


            return instance;
        }

        /// <summary>
        /// Implements AomObjectBase.AomSchemaClassName.
        /// </summary>
        [Category("Aom Schema Definition")]
        public override string AomSchemaClassName
        {
            get
            {
                return "ElteTro.Service";
            } /*[AomSchemaClassName]*/
        }

        /// <summary>
        /// Implements AomObjectBase.AomSchemaDefinition.
        /// </summary>
        [Category("Aom Schema Definition")]
        public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
        {
            get
            {
                return ElteTro.Schema.ElteTroSchema.Definition;
            } /*[AomSchemaDefinition]*/
        }

        /// <summary>
        /// Modeled Attribute "SystemName"
        /// </summary>
        [AomXmlAttribute]
        public String SystemName
        {
            // A stored value takes priority even if it equals the default; the getter falls back
            // to the schema only when the key is absent.
            get
            {
                object val;
                if (m_attributes.TryGetValue("SystemName", out val))
                    return (Convert.ToString(val));


                AomAttribute aomAttribute;
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Service.SystemName", out aomAttribute))
                    return (Convert.ToString(aomAttribute.Default));


                // Reached only if the attribute is neither stored nor defined in the static
                // schema.
                throw new ApplicationException("ERROR: The attribute 'ElteTro.Service.SystemName' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            // No value check is made here, so any string, including null, is stored and reported.
            set
            {
                object oldValue;
                // When SystemName has never been set, the old value given to listeners is the
                // schema default rather than null.
                bool hadValue = m_attributes.TryGetValue("SystemName", out oldValue);
                if (!hadValue)
                {

                    AomAttribute aomAttribute;
                    if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Service.SystemName", out aomAttribute))
                    {
                        oldValue = Convert.ToString(aomAttribute.Default);
                    }
                }


                PropertyArgs evtArgs = new PropertyArgs(this, "SystemName", true, value, oldValue);


                // OnChanging sees the previous value still in place, because the write comes after
                // it.
                OnChanging(this, evtArgs);


                m_attributes["SystemName"] = value;


                // The notifications run inside the transaction when a transaction manager exists,
                // and without one otherwise.
                ValroTro.Aom.Transactions.Manager transact = TransactionManager;
                try
                {
                    if (transact != null) transact.BeginTransaction();
                    evtArgs.Type = Action.Modified;
                    OnChanged(this, evtArgs);
                    OnPropertyChanged("SystemName");
                    if (transact != null) transact.Commit();
                }
                catch (Exception e)
                {
                    // A failing listener causes a rollback and the exception propagates; the new
                    // value, already written to m_attributes, is taken back first.
                    if (hadValue) m_attributes["SystemName"] = oldValue;
                    else m_attributes.Remove("SystemName");
                    if (transact != null) transact.Rollback();
                    throw e;
                }
            }
        } /*[Attribute.SystemName]*/

        /// <summary>
        /// Returns the serialized Xml form of the object.
        /// </summary>
        public override string ToString()
        {
            return Xml;
        }
    } /*[Service]*/
} /*[ElteTro]*/
