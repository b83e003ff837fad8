/*
 * Holds appearance settings as a schema-backed object: a byte border thickness kept between 0 and
 * 10, and a child border colour object. Attribute values live in m_attributes and child objects in
 * m_objects, both keyed by property name, and reads fall back to the schema default in
 * ElteTro.Schema.ElteTroSchema.Definition.Static when nothing has been stored. Every setter
 * keeps one order: find the old value, raise OnChanging, store the new value, then raise OnChanged
 * and OnPropertyChanged inside a transaction that commits on success or rolls back and rethrows.
 * Instances come from ManufactureInstance, which can hand creation to a subclass found by
 * reflection.
 */
using System;
using System.Collections.Generic;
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
    /// Implementation Class Model representing element "AppearanceSettings".
    /// </summary>
    [AomXmlClass(FullyQualifiedName = "ElteTro.AppearanceSettings")]
    public class AppearanceSettings : AomObject
    {
        /// <summary>
        /// ManufactureInstance builds the subclass only when this assembly is set and SubClassName
        /// is non-empty; if either is missing, a plain AppearanceSettings is created.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        public static string SubClassName = null;

        /// <summary> Default Constructor
        /// </summary>
        protected AppearanceSettings()
        {
        }

        /// <summary> Factory method to be used to instantiate any instance of 
        ///          "AppearanceSettings".
        /// </summary>
        public static AppearanceSettings ManufactureInstance()
        {
            // The subclass branch looks the type up by name, invokes its static
            // ManufactureInstance with no arguments, and casts the result with as.
            AppearanceSettings instance = null;
            if ((SubClassAssembly != null) && SubClassName != null && SubClassName.Length > 0)
            {
                //== Reflect from SubClass
                Type type = SubClassAssembly.GetType(SubClassName, true);
                instance = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as AppearanceSettings;
            }
            else
            {
                instance = new AppearanceSettings();
            }
            // Reset runs whichever branch built the instance, so an object returned by a subclass
            // factory is reset here again before it is returned.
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
                return "ElteTro.AppearanceSettings";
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
        /// Modeled Attribute "BorderThickness"
        /// </summary>
        [AomXmlAttribute]
        public byte BorderThickness
        {
            // The getter returns the stored value if one exists, and otherwise the schema default
            // for ElteTro.AppearanceSettings.BorderThickness. Both are converted with
            // Convert.ToByte, which throws if the value is outside 0 to 255.
            get
            {
                object val;
                if (m_attributes.TryGetValue("BorderThickness", out val))
                    return (Convert.ToByte(val));


                AomAttribute aomAttribute;
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.AppearanceSettings.BorderThickness", out aomAttribute))
                    return (Convert.ToByte(aomAttribute.Default));


                // Reached only when the attribute has no stored value and no schema entry.
                throw new ApplicationException("ERROR: The attribute 'ElteTro.AppearanceSettings.BorderThickness' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            set
            {
                // The check runs before any event fires or anything is stored, so a rejected value
                // leaves the object and its listeners untouched; for example, 10 is accepted and
                // 11 throws.
                if (((value < 0)
                            || (value > 10)))
                {
                    throw new ArgumentOutOfRangeException("value", "The value you specified for the BorderThickness property is out of range. The range is 0...10 inclusive. ");
                }


                // The old value passed to listeners is the stored one or, if the attribute was
                // never set, the schema default. Listeners therefore see the previous effective
                // value, and it is null only when the schema has no entry.
                object oldValue;
                if (!m_attributes.TryGetValue("BorderThickness", out oldValue))
                {

                    AomAttribute aomAttribute;
                    if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.AppearanceSettings.BorderThickness", out aomAttribute))
                    {
                        oldValue = Convert.ToByte(aomAttribute.Default);
                    }
                }


                PropertyArgs evtArgs = new PropertyArgs(this, "BorderThickness", true, value, oldValue);


                // OnChanging fires while the previous value is still stored, so handlers can read
                // the state before the change.
                OnChanging(this, evtArgs);


                // The new value is written before the transaction starts, so the write itself is
                // outside the try block below.
                m_attributes["BorderThickness"] = value;


                // Only the change notifications run inside the transaction, and they are raised
                // without one when no transaction manager is present.
                ValroTro.Aom.Transactions.Manager transact = TransactionManager;
                try
                {
                    if (transact != null) transact.BeginTransaction();
                    evtArgs.Type = Action.Modified;
                    OnChanged(this, evtArgs);
                    OnPropertyChanged("BorderThickness");
                    if (transact != null) transact.Commit();
                }
                catch (Exception e)
                {
                    // Any exception from OnChanged or OnPropertyChanged rolls back the
                    // transaction, if there is one, and is rethrown to the caller.
                    if (transact != null) transact.Rollback();
                    throw e;
                }
            }
        } /*[Attribute.BorderThickness]*/

        /// <summary>
        /// Modeled Object "BorderColor"
        /// </summary>
        [Browsable(false)]
        [AomXmlObject]
        public ElteTro.BorderColor BorderColor
        {
            // The child is created on demand: the first read manufactures a BorderColor, stores it
            // in m_objects and subscribes to it. Later reads return that same instance, so this
            // getter never returns null, and the creation raises no change events.
            get
            {
                object v;
                if (m_objects.TryGetValue("BorderColor", out v))
                    return ((ElteTro.BorderColor)v);


                ElteTro.BorderColor instance = ElteTro.BorderColor.ManufactureInstance();
                m_objects["BorderColor"] = instance;


                SubscribeToChildObject("BorderColor", instance);
                return instance;
            }
            set
            {
                // A non-null value that already reports IsOwned is refused before any event fires,
                // so one child object cannot be attached to two parents. Passing null is allowed
                // and clears the slot.
                if ((value != null) && (value.IsOwned == true))
                {
                    throw new AomObjectAlreadyOwnedException();
                }


                object oldValue;
                m_objects.TryGetValue("BorderColor", out oldValue);
                PropertyArgs evtArgs = new PropertyArgs(this, "BorderColor", true, value, oldValue);


                OnChanging(this, evtArgs);
                // The old child is unsubscribed before the new one is stored, so it stops being
                // tracked as a child once it is replaced.
                if (oldValue != null)
                {
                    UnsubscribeFromChildObject("BorderColor");
                }


                // Writing null and then removing the key leaves no entry at all, so the next read
                // of BorderColor manufactures a fresh default object instead of returning null.
                m_objects["BorderColor"] = value;


                if (value == null)
                {
                    m_objects.Remove("BorderColor");
                }


                if (value != null)
                {
                    // Only a non-null new child is subscribed, under the same "BorderColor" name
                    // the getter uses.
                    SubscribeToChildObject("BorderColor", value);
                }


                ValroTro.Aom.Transactions.Manager transact = TransactionManager;
                try
                {
                    if (transact != null) transact.BeginTransaction();
                    evtArgs.Type = Action.Modified;
                    OnChanged(this, evtArgs);
                    OnPropertyChanged("BorderColor");
                    if (transact != null) transact.Commit();
                }
                catch (Exception e)
                {
                    if (transact != null) transact.Rollback();
                    throw e;
                }
            }
        } /*[Object.BorderColor]*/

        /// <summary>
        /// Printing the object shows its serialized Xml form.
        /// </summary>
        public override string ToString()
        {
            return Xml;
        }
    } /*[AppearanceSettings]*/
} /*[ElteTro]*/
