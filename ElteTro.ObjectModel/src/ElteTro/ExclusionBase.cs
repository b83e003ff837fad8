/*
 * Models an exclusion entry that carries one string attribute, Path, and serves as the base of
 * FileExclusion. Path is read from m_attributes, with the schema default for
 * ElteTro.ExclusionBase.Path used when it is unset. Setting Path raises OnChanging, stores the
 * value, and then raises OnChanged and OnPropertyChanged inside a transaction that commits, or
 * rolls back and rethrows. ManufactureInstance creates either the base type or a configured
 * subclass, and then calls Reset.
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
    /// Implementation Class Model representing element "ExclusionBase".
    /// </summary>
    [AomXmlClass(FullyQualifiedName = "ElteTro.ExclusionBase")]
    public class ExclusionBase : AomObject
    {
        /// <summary>
        /// These fields apply only to ExclusionBase.ManufactureInstance; FileExclusion hides them
        /// with its own pair.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        public static string SubClassName = null;

        /// <summary> Default Constructor
        /// </summary>
        protected ExclusionBase()
        {
        }

        /// <summary> Factory method to be used to instantiate any instance of 
        ///          "ExclusionBase".
        /// </summary>
        public static ExclusionBase ManufactureInstance()
        {
            ExclusionBase instance = null;
            if ((SubClassAssembly != null) && SubClassName != null && SubClassName.Length > 0)
            {
                //== Reflect from SubClass
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // The named type's static ManufactureInstance is called with no arguments, and the
                // result is cast with as.
                instance = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as ExclusionBase;
            }
            else
            {
                instance = new ExclusionBase();
            }
            // Reset is applied to whichever instance was produced.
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
                return "ElteTro.ExclusionBase";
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
        /// Modeled Attribute "Path"
        /// </summary>
        [AomXmlAttribute]
        public String Path
        {
            // The getter returns the stored Path if present, otherwise the schema default, and
            // throws only when the schema does not define the attribute.
            get
            {
                object val;
                if (m_attributes.TryGetValue("Path", out val))
                    return (Convert.ToString(val));


                AomAttribute aomAttribute;
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.ExclusionBase.Path", out aomAttribute))
                    return (Convert.ToString(aomAttribute.Default));


                throw new ApplicationException("ERROR: The attribute 'ElteTro.ExclusionBase.Path' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            // Path is stored exactly as given, with no format or null check.
            set
            {
                object oldValue;
                // The old value for the events falls back to the schema default when Path has
                // never been set, so listeners see the previous effective value.
                if (!m_attributes.TryGetValue("Path", out oldValue))
                {

                    AomAttribute aomAttribute;
                    if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.ExclusionBase.Path", out aomAttribute))
                    {
                        oldValue = Convert.ToString(aomAttribute.Default);
                    }
                }


                PropertyArgs evtArgs = new PropertyArgs(this, "Path", true, value, oldValue);


                // OnChanging runs before the write, while the old Path is still stored.
                OnChanging(this, evtArgs);


                // The write happens before the transaction begins, so it stays outside the try
                // block.
                m_attributes["Path"] = value;


                ValroTro.Aom.Transactions.Manager transact = TransactionManager;
                try
                {
                    if (transact != null) transact.BeginTransaction();
                    evtArgs.Type = Action.Modified;
                    OnChanged(this, evtArgs);
                    OnPropertyChanged("Path");
                    if (transact != null) transact.Commit();
                }
                catch (Exception e)
                {
                    // Errors from the notifications roll back the transaction, if present, and are
                    // rethrown.
                    if (transact != null) transact.Rollback();
                    throw e;
                }
            }
        } /*[Attribute.Path]*/

        /// <summary>
        /// Returns the serialized Xml form of the exclusion.
        /// </summary>
        public override string ToString()
        {
            return Xml;
        }
    } /*[ExclusionBase]*/
} /*[ElteTro]*/
