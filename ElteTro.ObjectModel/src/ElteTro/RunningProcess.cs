/*
 * Describes one running process for the Aom model, with a PID and an image file name stored as XML
 * attributes under the WAVE schema. Getters read the object's attribute store and fall back to the
 * static schema default. Setters fire Changing, write the store, then fire Changed and
 * PropertyChanged inside a transaction when one is attached, rolling back and rethrowing on
 * failure. Instances come from ManufactureInstance, which can build a subclass named at run time.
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

    [AomXmlClass(FullyQualifiedName="ElteTro.RunningProcess")]
    public class RunningProcess : AomObject
    {
        /// <summary>
        /// Setting both fields, with a non-empty name, makes ManufactureInstance build the named
        /// type through that type's own parameterless static ManufactureInstance.
        /// </summary>
        public static Assembly SubClassAssembly;
        public static string SubClassName;

        protected RunningProcess() : base()
        {
        }

        public static RunningProcess ManufactureInstance()
        {
            RunningProcess process = null;
            if (((SubClassAssembly != null) && (SubClassName != null)) && (SubClassName.Length > 0))
            {
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // A result that is not a RunningProcess becomes null through the as-cast, and the
                // Reset call then throws.
                process = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as RunningProcess;
            }
            else
            {
                process = new RunningProcess();
            }
            process.Reset();
            return process;
        }

        [Category("Aom Schema Definition")]
        public override string AomSchemaClassName
        {
            get
            {
                return "ElteTro.RunningProcess";
            }
        }

        [Category("Aom Schema Definition")]
        public override Definition AomSchemaDefinition
        {
            get
            {
                // Like WaveStatsRegistryDetails, this type reports the WAVE schema definition.
                return ElteTro.Schema.ElteTroSchema.Definition;
            }
        }

        [AomXmlAttribute]
        public uint PID
        {
            get
            {
                object stored;
                if (this.m_attributes.TryGetValue("PID", out stored))
                {
                    // Convert.ToUInt32 handles a boxed uint or a numeric string; a stored value
                    // above 4294967295 throws OverflowException.
                    return Convert.ToUInt32(stored);
                }
                AomAttribute attribute = null;
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.RunningProcess.PID", out attribute))
                {
                    // With nothing stored, a schema default of "100" makes an unset PID read as
                    // 100.
                    return Convert.ToUInt32(attribute.Default);
                }
                // Thrown only when the attribute is in neither the store nor the static schema.
                throw new ApplicationException("ERROR: The attribute 'ElteTro.RunningProcess.PID' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            set
            {
                object stored;
                AomAttribute attribute;
                // The old value for the event is the stored value, else the schema default, else
                // null; a missing schema entry does not make the setter throw.
                if (!this.m_attributes.TryGetValue("PID", out stored) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.RunningProcess.PID", out attribute))
                {
                    stored = Convert.ToUInt32(attribute.Default);
                }
                PropertyArgs args = new PropertyArgs(this, "PID", true, value, stored);
                // Changing runs before the write, so a handler that throws stops the change before
                // the store or any transaction is touched.
                base.OnChanging(this, args);
                this.m_attributes["PID"] = value;
                ValroTro.Aom.Transactions.Manager transactionManager = base.TransactionManager;
                try
                {
                    // Without a transaction manager the events still fire, only without begin,
                    // commit or rollback.
                    if (transactionManager != null)
                    {
                        transactionManager.BeginTransaction();
                    }
                    args.Type = ValroTro.Aom.Events.Action.Changed;
                    base.OnChanged(this, args);
                    // PropertyChanged follows Changed, and both run before Commit, so they happen
                    // inside the transaction.
                    base.OnPropertyChanged("PID");
                    if (transactionManager != null)
                    {
                        transactionManager.Commit();
                    }
                }
                catch (Exception exception)
                {
                    if (transactionManager != null)
                    {
                        // A failure in a handler or in Commit rolls the transaction back, and then
                        // the exception goes on to the caller.
                        transactionManager.Rollback();
                    }
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Same pattern as PID but converted with Convert.ToString, so any stored object reads back
        /// as its string form.
        /// </summary>
        [AomXmlAttribute]
        public string ImageFilename
        {
            get
            {
                object stored;
                if (this.m_attributes.TryGetValue("ImageFilename", out stored))
                {
                    return Convert.ToString(stored);
                }
                AomAttribute attribute = null;
                if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.RunningProcess.ImageFilename", out attribute))
                {
                    return Convert.ToString(attribute.Default);
                }
                throw new ApplicationException("ERROR: The attribute 'ElteTro.RunningProcess.ImageFilename' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
            }
            set
            {
                object stored;
                AomAttribute attribute;
                if (!this.m_attributes.TryGetValue("ImageFilename", out stored) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.RunningProcess.ImageFilename", out attribute))
                {
                    // The default is converted to a string before it goes into args as the old
                    // value.
                    stored = Convert.ToString(attribute.Default);
                }
                PropertyArgs args = new PropertyArgs(this, "ImageFilename", true, value, stored);
                base.OnChanging(this, args);
                this.m_attributes["ImageFilename"] = value;
                ValroTro.Aom.Transactions.Manager transactionManager = base.TransactionManager;
                try
                {
                    if (transactionManager != null)
                    {
                        transactionManager.BeginTransaction();
                    }
                    args.Type = ValroTro.Aom.Events.Action.Changed;
                    base.OnChanged(this, args);
                    base.OnPropertyChanged("ImageFilename");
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
        /// ToString returns the XML from base.Xml.
        /// </summary>
        public override string ToString()
        {
            return base.Xml;
        }
    }
}
