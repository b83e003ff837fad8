/*
 * Holds settings as schema-driven objects: a record of ten unsigned counters for inter-process
 * resources, and a map of discoverable applications keyed by display name. Each counter is read
 * from the instance's attribute store, falling back to the default declared in the schema's static
 * attribute table. Each write raises a changing notification, stores the value, then raises
 * changed and property-changed notifications; when a transaction manager is attached, those
 * notifications run inside a transaction. Both classes are built through a static
 * ManufactureInstance factory, which can be redirected by reflection to a subclass named in static
 * fields, and both call Reset before returning the instance. The map also builds unique keys for
 * new entries from a shared pattern and a per-instance counter.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Transactions;
using Microsoft.Win32;
using AomObject = ValroTro.Aom.Generic.AomObject;
namespace ElteTro
{
    #region WaveStatsIPC Class
    /// <summary>
    /// Auto Generated Class file with structure defined by schema .\gen_cs_dev01\ElteTro.Schema.ElteTroSchema.Definition
    /// </summary>
    [AomXmlClass ( FullyQualifiedName = "ElteTro.WaveStatsIPC" )]
    public class WaveStatsIPC : AomObject
    {
        /// <summary>
        /// Static, so one value is shared by every WaveStatsIPC in the process; together with
        /// SubClassName it redirects ManufactureInstance to a subclass, and leaving either null or
        /// the name empty keeps the base type.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        /// <summary>
        /// Full type name looked up in SubClassAssembly; that type must expose a public static
        /// parameterless ManufactureInstance whose result is a WaveStatsIPC, because the reply is
        /// cast with as.
        /// </summary>
        public static String SubClassName = null;
        // Constructor can be extended in overwritten ManufactureInstance method
        protected WaveStatsIPC(  ) : base(  )
        {
        }
        /// <summary>
        /// This method can be overwritten in the partial class to allow customisation.
        /// </summary>
        public static WaveStatsIPC ManufactureInstance(   )
        {
            WaveStatsIPC returnItem = null;

            // All three checks must pass before the reflection path is taken; an empty
            // SubClassName falls through to plain construction, exactly like a null one.
            if ( WaveStatsIPC.SubClassAssembly != null && WaveStatsIPC.SubClassName != null && WaveStatsIPC.SubClassName.Length > 0 )
            {
                Type oType = WaveStatsIPC.SubClassAssembly.GetType( WaveStatsIPC.SubClassName, true ) ;
                // InvokeMember with a null target and a null argument list calls the named type's
                // static ManufactureInstance, so the subclass's own factory builds the instance
                // rather than a constructor of this class.
                returnItem = oType.InvokeMember("ManufactureInstance" , System.Reflection.BindingFlags.InvokeMethod, null, null, null) as WaveStatsIPC;
                Debug.Assert( returnItem != null , "Failed to manufacture SubClass instance" ) ;
            } 
            else 
            {
                // Only reachable from inside this class or a subclass, since the constructor is
                // protected; other code gets instances through this factory.
                returnItem = new WaveStatsIPC(  );
            }
            // Reset runs on both paths, including after a subclass factory returns, so it acts on
            // whatever that factory produced before the object is handed out.
            returnItem.Reset(  );
            return returnItem;
        }

        #region Schema Properties
        /// <summary>
        /// The Category attribute only groups this property for display; the returned name is fixed
        /// per class.
        /// </summary>
        [Category("Aom Schema Definition")]
        public override string AomSchemaClassName
        {
            // Must match the FullyQualifiedName in the AomXmlClass attribute and the prefix of the
            // schema keys used by the properties below, such as ElteTro.WaveStatsIPC.Pipes.
            get { return @"ElteTro.WaveStatsIPC"; }
        }
        [Category("Aom Schema Definition")]
        public override Definition AomSchemaDefinition
        {
            // This is the schema whose Static attribute table supplies every counter default
            // below; the map class further down returns a different Definition.
            get { return ElteTro.Schema.ElteTroSchema.Definition; }
        }
        #endregion

        #region Attribute Properties
        /// <summary>
        /// The AomXmlAttribute marker ties the property into the base class's XML handling; the
        /// value itself lives in the inherited m_attributes store under the short name, not in a
        /// field of this class.
        /// </summary>
        [AomXmlAttribute]
        public ulong Pipes
        {
            get
            {
                object oReturnValue;
                // An explicitly stored value wins. Whatever object was stored goes through
                // Convert.ToUInt64: a boxed ulong passes through unchanged, a numeric string such
                // as "42" is parsed to 42, and a negative number throws OverflowException.
                if (this.m_attributes.TryGetValue(@"Pipes", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                // Nothing is stored yet, so the schema default is used. The lookup key here is the
                // fully qualified name, while m_attributes uses the bare name, so renaming an
                // attribute means changing both strings.
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Pipes", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                // Reached only when neither the instance nor the static schema knows the
                // attribute, so reading an unset counter depends on the schema table holding this
                // exact key.
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.Pipes' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                // Works out the old value for the event arguments. It is the stored object as is
                // when one exists, otherwise the schema default converted to ulong; if neither
                // exists, oCurrentValue stays null.
                if ( !this.m_attributes.TryGetValue(@"Pipes", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Pipes", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                // There is no equality check, so assigning the value the counter already holds
                // still raises the changing and changed notifications.
                PropertyArgs ePropertyArgs = new PropertyArgs(this, "Pipes", true, value, oCurrentValue);
                // Raised before the store, so a handler that throws stops the assignment and
                // m_attributes keeps its previous contents for this key.
                OnChanging(this, ePropertyArgs);
                // After this store, the getter returns the stored value instead of the schema
                // default.
                this.m_attributes["Pipes"] = value;
                
                // Read once, so begin, commit and rollback all go to the same manager object; with
                // no manager, the notifications run with no transaction around them.
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        // The transaction opens after the value is already stored, so it brackets
                        // the change notifications, not the write itself.
                        oTransactionManager.BeginTransaction();
                    }
                    // The same PropertyArgs object the changing handlers saw is reused; its Type
                    // is set to Change before it reaches the changed handlers.
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    // Raised separately from OnChanged, with the same short name that serves as
                    // the storage key.
                    this.OnPropertyChanged("Pipes");
                    if (oTransactionManager != null)
                    {
                        // Commit runs only when both notifications returned normally.
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        // Any exception from BeginTransaction, the notifications or the commit
                        // leads to a rollback here before it is rethrown. This code does not touch
                        // the value already written to m_attributes, so whether that value
                        // survives depends on what Rollback undoes.
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Same read and write scheme as Pipes, stored under NamedPipes and defaulted from
        /// ElteTro.WaveStatsIPC.NamedPipes; a read before any write returns that schema default,
        /// which need not be zero.
        /// </summary>
        [AomXmlAttribute]
        public ulong NamedPipes
        {
            get
            {
                object oReturnValue;
                if (this.m_attributes.TryGetValue(@"NamedPipes", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.NamedPipes", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.NamedPipes' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                if ( !this.m_attributes.TryGetValue(@"NamedPipes", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.NamedPipes", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                PropertyArgs ePropertyArgs = new PropertyArgs(this, "NamedPipes", true, value, oCurrentValue);
                OnChanging(this, ePropertyArgs);
                this.m_attributes["NamedPipes"] = value;
                
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.BeginTransaction();
                    }
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    this.OnPropertyChanged("NamedPipes");
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Ports follows the same pattern. Each setter begins and commits its own transaction when
        /// a manager is attached, so setting several counters in a row gives a separate begin and
        /// commit for each assignment.
        /// </summary>
        [AomXmlAttribute]
        public ulong Ports
        {
            get
            {
                object oReturnValue;
                if (this.m_attributes.TryGetValue(@"Ports", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Ports", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.Ports' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                if ( !this.m_attributes.TryGetValue(@"Ports", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Ports", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                PropertyArgs ePropertyArgs = new PropertyArgs(this, "Ports", true, value, oCurrentValue);
                OnChanging(this, ePropertyArgs);
                this.m_attributes["Ports"] = value;
                
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.BeginTransaction();
                    }
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    this.OnPropertyChanged("Ports");
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// SecurePorts uses the same pattern; the literal "SecurePorts" appears as storage key,
        /// PropertyArgs name and property-changed name, and all three must stay in step with the
        /// schema key.
        /// </summary>
        [AomXmlAttribute]
        public ulong SecurePorts
        {
            get
            {
                object oReturnValue;
                if (this.m_attributes.TryGetValue(@"SecurePorts", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.SecurePorts", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.SecurePorts' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                if ( !this.m_attributes.TryGetValue(@"SecurePorts", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.SecurePorts", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                PropertyArgs ePropertyArgs = new PropertyArgs(this, "SecurePorts", true, value, oCurrentValue);
                OnChanging(this, ePropertyArgs);
                this.m_attributes["SecurePorts"] = value;
                
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.BeginTransaction();
                    }
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    this.OnPropertyChanged("SecurePorts");
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Like every counter here, MailSlots is a ulong, so valid values run from 0 to
        /// 18446744073709551615; a stored or default value outside that range makes the getter
        /// throw.
        /// </summary>
        [AomXmlAttribute]
        public ulong MailSlots
        {
            get
            {
                object oReturnValue;
                if (this.m_attributes.TryGetValue(@"MailSlots", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.MailSlots", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.MailSlots' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                if ( !this.m_attributes.TryGetValue(@"MailSlots", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.MailSlots", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                PropertyArgs ePropertyArgs = new PropertyArgs(this, "MailSlots", true, value, oCurrentValue);
                OnChanging(this, ePropertyArgs);
                this.m_attributes["MailSlots"] = value;
                
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.BeginTransaction();
                    }
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    this.OnPropertyChanged("MailSlots");
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Events follows the same pattern as the other counters; a changing handler receives the
        /// old value from storage or from the schema default.
        /// </summary>
        [AomXmlAttribute]
        public ulong Events
        {
            get
            {
                object oReturnValue;
                if (this.m_attributes.TryGetValue(@"Events", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Events", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.Events' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                if ( !this.m_attributes.TryGetValue(@"Events", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Events", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                PropertyArgs ePropertyArgs = new PropertyArgs(this, "Events", true, value, oCurrentValue);
                OnChanging(this, ePropertyArgs);
                this.m_attributes["Events"] = value;
                
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.BeginTransaction();
                    }
                    // Fully qualified because inside this class the bare name Events binds to the
                    // Events property, not to the namespace that holds Action.
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    this.OnPropertyChanged("Events");
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Sections behaves like the other counters: a value set here is kept per instance, while
        /// the default comes from the shared static schema and is looked up again on every get
        /// until a value is stored.
        /// </summary>
        [AomXmlAttribute]
        public ulong Sections
        {
            get
            {
                object oReturnValue;
                if (this.m_attributes.TryGetValue(@"Sections", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Sections", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.Sections' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                if ( !this.m_attributes.TryGetValue(@"Sections", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Sections", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                PropertyArgs ePropertyArgs = new PropertyArgs(this, "Sections", true, value, oCurrentValue);
                OnChanging(this, ePropertyArgs);
                this.m_attributes["Sections"] = value;
                
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.BeginTransaction();
                    }
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    this.OnPropertyChanged("Sections");
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// The getter never writes, so reading the Mutants default does not add a Mutants key to
        /// m_attributes.
        /// </summary>
        [AomXmlAttribute]
        public ulong Mutants
        {
            get
            {
                object oReturnValue;
                if (this.m_attributes.TryGetValue(@"Mutants", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Mutants", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.Mutants' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                if ( !this.m_attributes.TryGetValue(@"Mutants", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Mutants", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                PropertyArgs ePropertyArgs = new PropertyArgs(this, "Mutants", true, value, oCurrentValue);
                OnChanging(this, ePropertyArgs);
                this.m_attributes["Mutants"] = value;
                
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.BeginTransaction();
                    }
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    this.OnPropertyChanged("Mutants");
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// The Atoms setter stores the boxed ulong it was given, so a later get only converts a
        /// ulong to itself.
        /// </summary>
        [AomXmlAttribute]
        public ulong Atoms
        {
            get
            {
                object oReturnValue;
                if (this.m_attributes.TryGetValue(@"Atoms", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Atoms", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.Atoms' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                if ( !this.m_attributes.TryGetValue(@"Atoms", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Atoms", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                PropertyArgs ePropertyArgs = new PropertyArgs(this, "Atoms", true, value, oCurrentValue);
                OnChanging(this, ePropertyArgs);
                this.m_attributes["Atoms"] = value;
                
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.BeginTransaction();
                    }
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    this.OnPropertyChanged("Atoms");
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Semaphores is the last counter and follows the same scheme.
        /// </summary>
        [AomXmlAttribute]
        public ulong Semaphores
        {
            get
            {
                object oReturnValue;
                if (this.m_attributes.TryGetValue(@"Semaphores", out oReturnValue))
                {
                    return System.Convert.ToUInt64(oReturnValue);
                }
                AomAttribute oAomAttribute;
                if ( ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Semaphores", out oAomAttribute))
                {
                    return System.Convert.ToUInt64(oAomAttribute.Default);
                }
                throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsIPC.Semaphores' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ") ;
            }
            set
            {
                object oCurrentValue;
                AomAttribute oAomAttribute;
                if ( !this.m_attributes.TryGetValue(@"Semaphores", out oCurrentValue) && ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsIPC.Semaphores", out oAomAttribute))
                {
                    oCurrentValue = System.Convert.ToUInt64(oAomAttribute.Default);
                }

                PropertyArgs ePropertyArgs = new PropertyArgs(this, "Semaphores", true, value, oCurrentValue);
                OnChanging(this, ePropertyArgs);
                this.m_attributes["Semaphores"] = value;
                
                Manager oTransactionManager = this.TransactionManager;
                try
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.BeginTransaction();
                    }
                    ePropertyArgs.Type = ValroTro.Aom.Events.Action.Change;
                    OnChanged(this, ePropertyArgs);
                    this.OnPropertyChanged("Semaphores");
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Commit() ;
                    }
                }
                catch (Exception ex)
                {
                    if (oTransactionManager != null)
                    {
                        oTransactionManager.Rollback();
                    }
                    throw ex;
                }
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Returns the inherited Xml property, so ToString gives the same text as Xml rather than
        /// the type name.
        /// </summary>
        public override string ToString()
        {
            return Xml;
        }
        #endregion
    } //WaveStatsIPC
    #endregion WaveStatsIPC Class

    #region DiscoverableApplicationDictionary Class
    /// <summary>
    /// Auto Generated Class file with structure defined by schema .\gen_cs_dev01\ElteTro.Schema.ElteTroSchema.Definition
    /// </summary>
    [AomXmlClass ( FullyQualifiedName = "ElteTro.DiscoverableApplicationDictionary" )]
    public class DiscoverableApplicationDictionary : AomMap<string, DiscoverableApplication>
    {
        /// <summary>
        /// These static redirect fields are separate from WaveStatsIPC's, so redirecting one class
        /// leaves the other's factory unchanged.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        public static String SubClassName = null;
        /// <summary>
        /// Per-instance counter that feeds NextKey. It starts at 0 and ResetNamingServiceCounter
        /// sets it to 1, so a key generated before any reset would use 0, as in New Item (0).
        /// </summary>
        protected ulong NamingServiceCounter = 0;
        // Constructor can be extended in overwritten ManufactureInstance method
        protected DiscoverableApplicationDictionary(  ) : base(  )
        {
            // This is used by the Aom Infrastructure to determine keys of child items
            m_key = @"DisplayName";
        }
        /// <summary>
        /// Public constructor that passes the key comparer on to the base map; the parameterless
        /// constructor above is protected.
        /// </summary>
        public DiscoverableApplicationDictionary( IEqualityComparer<string> theComparer ) : base ( theComparer )
        {
            // This is used by the Aom Infrastructure to determine keys of child items
            m_key = @"DisplayName";
        }
        /// <summary>
        /// This method can be overwritten in overloaded class to guarantee usage of a default ArrayView
        /// </summary>
        public static DiscoverableApplicationDictionary ManufactureInstance(  )
        {
            DiscoverableApplicationDictionary returnItem = null;

            // Same redirect rule as WaveStatsIPC: both static fields must be set and the name must
            // be non-empty.
            if ( DiscoverableApplicationDictionary.SubClassAssembly != null && DiscoverableApplicationDictionary.SubClassName != null && DiscoverableApplicationDictionary.SubClassName.Length > 0 )
            {
                Type oType = DiscoverableApplicationDictionary.SubClassAssembly.GetType( DiscoverableApplicationDictionary.SubClassName, true ) ;
                // Unlike the other factory, this one passes a single false argument, so the
                // subclass type must expose a static ManufactureInstance that can take one bool.
                returnItem = oType.InvokeMember("ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, new object[] { false }) as DiscoverableApplicationDictionary;
                Debug.Assert( returnItem != null , "Failed to manufacture SubClass instance" ) ;
            } 
            else 
            {
                // The base path uses StringComparer.InvariantCultureIgnoreCase, so under that
                // comparer the display names "Editor" and "EDITOR" compare as equal.
                returnItem = new DiscoverableApplicationDictionary(StringComparer.InvariantCultureIgnoreCase );
            }
            // Reset runs on both paths and before the ArrayView is attached.
            returnItem.Reset(  );

            // Define helper object to manage ArrayView
            AomArray<DiscoverableApplication> oArrayView = AomArray<DiscoverableApplication>.ManufactureInstance(true);
            // The array helper is created with ManufactureInstance(true) and assigned after any
            // subclass factory has returned, so it is the last ArrayView set by this method on
            // either path.
            returnItem.ArrayView = oArrayView;
            return returnItem;
        }

        #region Schema Properties
        [Category("Aom Schema Definition")]
        public override string AomSchemaClassName
        {
            // Matches the FullyQualifiedName in the AomXmlClass attribute above.
            get { return @"ElteTro.DiscoverableApplicationDictionary"; }
        }
        [Category("Aom Schema Definition")]
        public override Definition AomSchemaDefinition
        {
            // Resolved from inside the ElteTro namespace, so this is the Schema definition
            // rather than the WAVE one that WaveStatsIPC returns.
            get { return Schema.ElteTroSchema.Definition; }
        }
        #endregion

        #region Member Methods
        /// <summary>
        /// Resets counter used in default naming pattern. 
        /// </summary>
        protected override void ResetNamingServiceCounter (  )
        {
            // Setting the counter to 1 means the first key generated after a reset is New Item (1)
            // whenever that key is free.
            NamingServiceCounter = 1;
        }
        
        /// <summary>
        /// Loops through existing keys to find next unique key based on default naming pattern.
        /// </summary>
        protected override string NextKey()
        {
            // The static pattern is read on every call, so changing NamingServicePattern affects
            // key generation for every map, including maps that already exist.
            string sReturn = NamingServicePattern;
            // Every * in the pattern is replaced with the counter: with the default pattern and
            // counter 3 this gives New Item (3). A pattern with no * is left unchanged, so the
            // first candidate is the pattern itself.
            sReturn = sReturn.Replace(@"*", NamingServiceCounter.ToString());
            // Loops while the candidate is already a key. For example, with New Item (1) present
            // and the counter at 1, the loop body runs at least once before a free name is found.
            while ( m_collection.ContainsKey( sReturn ) )
            {
                // Each later candidate comes from AomMapNamingServiceString.Next applied to the
                // current candidate and the pattern, not from substituting the counter again, so
                // that helper decides the key sequence.
                sReturn = AomMapNamingServiceString.Next( sReturn , NamingServicePattern ) ;
                // The counter rises once per collision, so the next call starts its first
                // candidate further along instead of retrying names already found taken.
                NamingServiceCounter++ ; 
            }
            // Returns a free key without inserting it or advancing the counter past it, so two
            // calls made before the first result is added return the same key.
            return sReturn ;
        }
        #endregion

        #region Static Members
        /// <summary>
        /// Public, static and mutable, so one pattern is shared by all instances; the * marks where
        /// NextKey puts the counter value.
        /// </summary>
        public static string NamingServicePattern = @"New Item (*)";
        #endregion

        #region Overrides
        /// <summary>
        /// Returns the inherited Xml property, the same as WaveStatsIPC.ToString.
        /// </summary>
        public override string ToString()
        {
            return Xml;
        }
        #endregion
    } //DiscoverableApplicationDictionary
    #endregion DiscoverableApplicationDictionary Class
}
