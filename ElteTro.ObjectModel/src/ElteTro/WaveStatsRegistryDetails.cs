/*
 * Holds four unsigned 64-bit registry counters as Aom XML attributes; each is read from the
 * object's attribute store or, if unset, from the default in the WAVE schema's static definition.
 * Every setter follows the same order: work out the old value, fire Changing, write the store,
 * then fire Changed and PropertyChanged inside a transaction when the object has a transaction
 * manager, rolling back and rethrowing on failure. Instances come from ManufactureInstance, which
 * can build a subclass named at run time and always resets the result.
 */
namespace ElteTro
{
    using ValroTro.Aom;
    using ValroTro.Aom.Events;
    using ValroTro.Aom.Generic;
    using ValroTro.Aom.Schema;
    using ValroTro.Aom.Schema.Structures;
    using ValroTro.Aom.Serialization.Attributes;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using AomObject = ValroTro.Aom.Generic.AomObject;

    [AomXmlClass(FullyQualifiedName="ElteTro.WaveStatsRegistryDetails")]
    public class WaveStatsRegistryDetails : AomObject
    {
        /// <summary>
        /// Set together with SubClassName before calling ManufactureInstance to have it build that
        /// subclass instead.
        /// </summary>
        public static Assembly SubClassAssembly;
        public static string SubClassName;

        protected WaveStatsRegistryDetails() : base()
        {
        }

        public static WaveStatsRegistryDetails ManufactureInstance()
        {
            WaveStatsRegistryDetails details = null;
            // Only a non-null assembly and a non-empty name select the subclass path; otherwise
            // this class is built directly.
            if (((SubClassAssembly != null) && (SubClassName != null)) && (SubClassName.Length > 0))
            {
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // The named type needs a parameterless static ManufactureInstance; a result of any
                // other type becomes null through the as-cast, and the Reset call then throws.
                details = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as WaveStatsRegistryDetails;
            }
            else
            {
                details = new WaveStatsRegistryDetails();
            }
            details.Reset();
            return details;
        }

        [Category("Aom Schema Definition")]
        public override string AomSchemaClassName
        {
            get
            {
                return "ElteTro.WaveStatsRegistryDetails";
            }
        }

        [Category("Aom Schema Definition")]
        public override Definition AomSchemaDefinition
        {
            get
            {
                // This type reports the WAVE schema, not the ElteTro.Schema helper that the
                // folder exclusion types use.
                return ElteTro.Schema.ElteTroSchema.Definition;
            }
        }

        /// <summary>
        /// First of four counters that share one pattern; Deleted, Renamed and Modified below
        /// differ only in their key.
        /// </summary>
        [AomXmlAttribute]
        public ulong Created
        {
            get
            {
                object stored;
                // A stored value wins over the schema default; Convert.ToUInt64 accepts a boxed
                // ulong or a numeric string, so a stored "42" reads back as 42, while a negative
                // value throws OverflowException.
                if (this.m_attributes.TryGetValue("Created", out stored))
                {
                    return Convert.ToUInt64(stored);
                }
                AomAttribute attribute = null;
                // The default is looked up by class name plus attribute name; with nothing stored,
                // a schema default of "5" makes this return 5.
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStatsRegistryDetails.Created", out attribute))
                {
                    return Convert.ToUInt64(attribute.Default);
                }
                // Reached only when neither the store nor the static schema has the attribute.
                throw new ApplicationException("ERROR: The attribute 'ElteTro.WaveStatsRegistryDetails.Created' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            set
            {
                object stored;
                AomAttribute attribute;
                // The old value for the event comes from the store, else from the schema default;
                // if both are missing, stored stays null, and unlike the getter the setter does
                // not throw.
                if (!this.m_attributes.TryGetValue("Created", out stored) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStatsRegistryDetails.Created", out attribute))
                {
                    stored = Convert.ToUInt64(attribute.Default);
                }
                // args carries the new value and the old one; for example, setting 7 over a stored
                // 3 reports 7 as new and 3 as old.
                PropertyArgs args = new PropertyArgs(this, "Created", true, value, stored);
                // Changing fires before the write, so an exception from a Changing handler leaves
                // the stored value as it was and opens no transaction.
                base.OnChanging(this, args);
                // The write happens before the transaction begins and always replaces the entry,
                // even when the value is unchanged.
                this.m_attributes["Created"] = value;
                ValroTro.Aom.Transactions.Manager transactionManager = base.TransactionManager;
                try
                {
                    // An object without a transaction manager still raises both events, just with
                    // no begin, commit or rollback.
                    if (transactionManager != null)
                    {
                        transactionManager.BeginTransaction();
                    }
                    // The same args object goes to both events; only its Type is switched to
                    // Changed between them.
                    args.Type = ValroTro.Aom.Events.Action.Changed;
                    base.OnChanged(this, args);
                    base.OnPropertyChanged("Created");
                    if (transactionManager != null)
                    {
                        // Commit comes after both notifications, so Changed and PropertyChanged
                        // handlers run inside the open transaction.
                        transactionManager.Commit();
                    }
                }
                catch (Exception exception)
                {
                    if (transactionManager != null)
                    {
                        // A failure in either notification or in Commit rolls the transaction
                        // back, and the exception is passed on to the caller.
                        transactionManager.Rollback();
                    }
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Same pattern as Created, keyed on "Deleted" in both the store and the static schema.
        /// </summary>
        [AomXmlAttribute]
        public ulong Deleted
        {
            get
            {
                object stored;
                if (this.m_attributes.TryGetValue("Deleted", out stored))
                {
                    return Convert.ToUInt64(stored);
                }
                AomAttribute attribute = null;
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStatsRegistryDetails.Deleted", out attribute))
                {
                    return Convert.ToUInt64(attribute.Default);
                }
                throw new ApplicationException("ERROR: The attribute 'ElteTro.WaveStatsRegistryDetails.Deleted' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            set
            {
                object stored;
                AomAttribute attribute;
                // The old value is found as in Created; a missing schema entry leaves it null
                // rather than failing.
                if (!this.m_attributes.TryGetValue("Deleted", out stored) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStatsRegistryDetails.Deleted", out attribute))
                {
                    stored = Convert.ToUInt64(attribute.Default);
                }
                PropertyArgs args = new PropertyArgs(this, "Deleted", true, value, stored);
                base.OnChanging(this, args);
                this.m_attributes["Deleted"] = value;
                ValroTro.Aom.Transactions.Manager transactionManager = base.TransactionManager;
                try
                {
                    if (transactionManager != null)
                    {
                        transactionManager.BeginTransaction();
                    }
                    args.Type = ValroTro.Aom.Events.Action.Changed;
                    base.OnChanged(this, args);
                    base.OnPropertyChanged("Deleted");
                    if (transactionManager != null)
                    {
                        transactionManager.Commit();
                    }
                }
                catch (Exception exception)
                {
                    if (transactionManager != null)
                    {
                        transactionManager.Rollback();
                    }
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Same pattern, keyed on "Renamed"; the store key and the schema key must both use this
        /// spelling, because a mismatch makes the getter fall back to the default or throw.
        /// </summary>
        [AomXmlAttribute]
        public ulong Renamed
        {
            get
            {
                object stored;
                if (this.m_attributes.TryGetValue("Renamed", out stored))
                {
                    return Convert.ToUInt64(stored);
                }
                AomAttribute attribute = null;
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStatsRegistryDetails.Renamed", out attribute))
                {
                    return Convert.ToUInt64(attribute.Default);
                }
                throw new ApplicationException("ERROR: The attribute 'ElteTro.WaveStatsRegistryDetails.Renamed' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            set
            {
                object stored;
                AomAttribute attribute;
                if (!this.m_attributes.TryGetValue("Renamed", out stored) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStatsRegistryDetails.Renamed", out attribute))
                {
                    stored = Convert.ToUInt64(attribute.Default);
                }
                PropertyArgs args = new PropertyArgs(this, "Renamed", true, value, stored);
                base.OnChanging(this, args);
                this.m_attributes["Renamed"] = value;
                ValroTro.Aom.Transactions.Manager transactionManager = base.TransactionManager;
                try
                {
                    if (transactionManager != null)
                    {
                        transactionManager.BeginTransaction();
                    }
                    args.Type = ValroTro.Aom.Events.Action.Changed;
                    base.OnChanged(this, args);
                    base.OnPropertyChanged("Renamed");
                    if (transactionManager != null)
                    {
                        transactionManager.Commit();
                    }
                }
                catch (Exception exception)
                {
                    if (transactionManager != null)
                    {
                        transactionManager.Rollback();
                    }
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Same pattern, keyed on "Modified"; reading it when it was never set and is absent from
        /// the schema throws ApplicationException.
        /// </summary>
        [AomXmlAttribute]
        public ulong Modified
        {
            get
            {
                object stored;
                if (this.m_attributes.TryGetValue("Modified", out stored))
                {
                    return Convert.ToUInt64(stored);
                }
                AomAttribute attribute = null;
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStatsRegistryDetails.Modified", out attribute))
                {
                    return Convert.ToUInt64(attribute.Default);
                }
                throw new ApplicationException("ERROR: The attribute 'ElteTro.WaveStatsRegistryDetails.Modified' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            set
            {
                object stored;
                AomAttribute attribute;
                if (!this.m_attributes.TryGetValue("Modified", out stored) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStatsRegistryDetails.Modified", out attribute))
                {
                    stored = Convert.ToUInt64(attribute.Default);
                }
                PropertyArgs args = new PropertyArgs(this, "Modified", true, value, stored);
                base.OnChanging(this, args);
                // As in the other setters, the store receives the boxed ulong, which the getter
                // converts back unchanged.
                this.m_attributes["Modified"] = value;
                ValroTro.Aom.Transactions.Manager transactionManager = base.TransactionManager;
                try
                {
                    if (transactionManager != null)
                    {
                        transactionManager.BeginTransaction();
                    }
                    args.Type = ValroTro.Aom.Events.Action.Changed;
                    base.OnChanged(this, args);
                    base.OnPropertyChanged("Modified");
                    if (transactionManager != null)
                    {
                        transactionManager.Commit();
                    }
                }
                catch (Exception exception)
                {
                    if (transactionManager != null)
                    {
                        transactionManager.Rollback();
                    }
                    throw exception;
                }
            }
        }

        /// <summary>
        /// ToString returns the XML from base.Xml rather than a type name.
        /// </summary>
        public override string ToString()
        {
            return base.Xml;
        }
    }
}
