/*
 * Holds one application's settings as an AOM object, with four scalar attributes in a name-keyed
 * dictionary and an Identity child in a separate object dictionary. A read of an unset attribute
 * returns the default from the static ElteTroSchema definition. Every write raises a changing
 * event, stores the value, and then raises changed and property-changed notifications inside a
 * transaction that is either committed or rolled back. Instances come from ManufactureInstance,
 * which can hand construction to a subclass and always resets the result.
 */
namespace ElteTro {
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Reflection;
    using ValroTro.Aom;
    using ValroTro.Aom.Events;
    using ValroTro.Aom.Generic;
    using ValroTro.Aom.Schema.Structures;
    using ValroTro.Aom.Serialization.Attributes;
    using ValroTro.Aom.Transactions;
    using ElteTro.Schema;
    using AomObject = ValroTro.Aom.Generic.AomObject;
    
    
    [AomXmlClassAttribute(FullyQualifiedName = "ElteTro.ApplicationSettings")]
    public class ApplicationSettings : AomObject {
        
        /// <summary>
        /// ManufactureInstance builds a subclass only when this field and SubClassName are both
        /// set. Being static, they apply to every instance produced in the process.
        /// </summary>
        public static System.Reflection.Assembly SubClassAssembly;
        
        public static string SubClassName;

        protected ApplicationSettings() {
        }

        public static ApplicationSettings ManufactureInstance() {
            ApplicationSettings returnVal = null;
            // Checks to see if ApplicationSettings has been subclassed
            if ((ApplicationSettings.SubClassAssembly != null) && (ApplicationSettings.SubClassName != null) 
                        && (ApplicationSettings.SubClassName.Length > 0)) {
                // The named type must expose its own static ManufactureInstance. InvokeMember
                // calls it with no target and no arguments, and the as cast yields null if the
                // result is not an ApplicationSettings.
                Type subClassType = ApplicationSettings.SubClassAssembly.GetType(ApplicationSettings.SubClassName, true);
                returnVal = (subClassType.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as ApplicationSettings);
            }
            else {
                returnVal = new ApplicationSettings();
            }
            // Reset is applied on both branches, including to an instance the subclass factory
            // returned.
            returnVal.Reset();
            return returnVal;
        }

        [Category("Aom Schema Definition")]
        public override string AomSchemaClassName {
            get {
                return "ElteTro.ApplicationSettings";
            }
        }

        [Category("Aom Schema Definition")]
        public override ValroTro.Aom.Schema.Definition AomSchemaDefinition {
            get {
                return ElteTro.Schema.ElteTroSchema.Definition;
            }
        }

        /// <summary>
        /// Each scalar property stores its value in m_attributes under its own name. The lambda
        /// converts the schema default to the property's type, so a changing event's old value
        /// matches the new value's type.
        /// </summary>
        [AomXmlAttributeAttribute()]
        public string Name {
            get {
                return Convert.ToString(this.GetAttributeValue("Name"));
            }
            set {
                this.SetAttributeValue("Name", value, defaultValue => Convert.ToString(defaultValue));
            }
        }

        [AomXmlAttributeAttribute()]
        public bool UserEditable {
            get {
                // Convert.ToBoolean turns a null default into false.
                return Convert.ToBoolean(this.GetAttributeValue("UserEditable"));
            }
            set {
                this.SetAttributeValue("UserEditable", value, defaultValue => Convert.ToBoolean(defaultValue));
            }
        }

        [AomXmlAttributeAttribute()]
        public bool ElteTroEnabled {
            get {
                return Convert.ToBoolean(this.GetAttributeValue("ElteTroEnabled"));
            }
            set {
                this.SetAttributeValue("ElteTroEnabled", value, defaultValue => Convert.ToBoolean(defaultValue));
            }
        }

        [AomXmlAttributeAttribute()]
        public bool LowPriviledge {
            get {
                return Convert.ToBoolean(this.GetAttributeValue("LowPriviledge"));
            }
            set {
                this.SetAttributeValue("LowPriviledge", value, defaultValue => Convert.ToBoolean(defaultValue));
            }
        }

        [AomXmlObjectAttribute()]
        [Browsable(false)]
        public Identity Identity {
            get {
                object local;
                // The child is created on first read and stored, so later reads return the same
                // instance and it is subscribed only once.
                if (this.m_objects.TryGetValue("Identity", out local)) {
                    return (Identity)local;
                }
                Identity obj = ElteTro.Identity.ManufactureInstance();
                this.m_objects["Identity"] = obj;
                    this.SubscribeToChildObject("Identity", obj);
                return obj;
            }
            set {
                // A child already owned elsewhere is rejected before any event fires.
                if ((null != value) && value.IsOwned) {
                    throw new AomObjectAlreadyOwnedException();
                }
                object oldValue;
                this.m_objects.TryGetValue("Identity", out oldValue);
                PropertyArgs args = new PropertyArgs(this, "Identity", true, value, oldValue);
                this.OnChanging(this, args);
                // The previous child is unsubscribed so its later changes no longer propagate
                // through this object.
                if (oldValue != null) {
                    this.UnsubscribeFromChildObject("Identity");
                }
                this.m_objects["Identity"] = value;
                // Assigning null removes the key, so the next read of Identity creates a fresh
                // child instead of returning null.
                if (value == null) {
                    this.m_objects.Remove("Identity");
                }
                if (value != null) {
                            this.SubscribeToChildObject("Identity", value);
                }
                // OnChanging and the dictionary update happen before the transaction begins. Only
                // the changed notifications run inside it, and without a manager they run with no
                // transaction.
                Manager manager = this.TransactionManager;
                try {
                    if ((manager != null)) {
                        manager.BeginTransaction();
                    }
                    // The same args object is reused, so changed handlers receive the old and new
                    // values captured before the store.
                    args.Type = ValroTro.Aom.Events.Action.Update;
                    this.OnChanged(this, args);
                    this.OnPropertyChanged("Identity");
                    if ((manager != null)) {
                        manager.Commit();
                    }
                }
                catch (Exception e) {
                    if ((manager != null)) {
                        manager.Rollback();
                    }
                    throw e;
                }
            }
        }

        /// <summary>
        /// A stored value wins; otherwise the default is looked up under the qualified name, for
        /// example ElteTro.ApplicationSettings.UserEditable. An unknown name throws instead of
        /// returning null.
        /// </summary>
        private object GetAttributeValue(string name) {
            object value;
            if (this.m_attributes.TryGetValue(name, out value)) {
                return value;
            }
            AomAttribute attribute;
            if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.ApplicationSettings." + name, out attribute)) {
                return attribute.Default;
            }
            throw new ApplicationException("ERROR: The attribute 'ElteTro.ApplicationSettings." + name + "' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
        }

        private void SetAttributeValue(string name, object value, Func<object, object> convertDefault) {
            object oldValue;
            AomAttribute attribute;
            // The old value is the stored one, or the converted default when nothing was stored.
            // If neither exists, it stays null.
            if (!this.m_attributes.TryGetValue(name, out oldValue) 
                        && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.ApplicationSettings." + name, out attribute)) {
                oldValue = convertDefault(attribute.Default);
            }
            PropertyArgs args = new PropertyArgs(this, name, true, value, oldValue);
            this.OnChanging(this, args);
            // The value is stored before the transaction starts, so OnChanged handlers already see
            // it.
            this.m_attributes[name] = value;
            Manager manager = this.TransactionManager;
            try {
                if ((manager != null)) {
                    manager.BeginTransaction();
                }
                args.Type = ValroTro.Aom.Events.Action.Update;
                this.OnChanged(this, args);
                this.OnPropertyChanged(name);
                if ((manager != null)) {
                    manager.Commit();
                }
            }
            catch (Exception e) {
                if ((manager != null)) {
                    manager.Rollback();
                }
                throw e;
            }
        }

        /// <summary>
        /// Returns the inherited Xml property instead of a type name.
        /// </summary>
        public override string ToString() {
            return this.Xml;
        }
    }
}
