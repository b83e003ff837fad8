/*
 * Models a scheduled task, derived from Scheduling.TaskBase, whose one attribute here is the Path
 * of the native program to launch. ManufactureInstance creates it, or a configured subclass, and
 * resets it. Reading Path returns the stored value or falls back to the schema default. Writing it
 * raises a before-change event, stores the value, then raises the after-change and
 * property-changed notifications inside a transaction when a transaction manager is present,
 * rolling back and rethrowing if a handler fails.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Xml;
using System.IO;

using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Events;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;

namespace ElteTro.Tasks
{
    /// <summary>
	/// LaunchProcessNativeTask is a task that will launch a native program.  It can be used as an alternative to 
	///  the LaunchProcess task, when there is a problem supporting the other task.
    /// </summary>
	[AomXmlClass(FullyQualifiedName="ElteTro.Tasks.LaunchProcessNativeTask")]
	public class LaunchProcessNativeTask : Scheduling.TaskBase
	{
        #region Members defined by class

        /// <summary>
        /// Set this to a concrete class of LaunchProcessNativeTask to have that class
        /// constructed instead of the standard class.  The specified class must derive from
        /// LaunchProcessNativeTask and must have a public constructor of the form: ConstructorClass().
        /// Enter only the class name, '.cs' and '.dll' should be omitted.  The class name should be
        /// prefixed by the namespace regardless.  An example is provided below:
        /// 
        /// 	LaunchProcessNativeTask.SubClassName = "Namespace.OverriddenClassName";
        /// 	LaunchProcessNativeTask.SubClassAssembly = Assembly.LoadFrom("Namespace.OverriddenClassName.dll");
        /// 
        /// NOTE: The standard class (non-derived) should not have the above members set as it has no need
        /// to use polymorphism to instantiate itself.  The members are set in the derived classes when the
        /// base schema class is overridden.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        /// <summary>
        /// Substitution needs SubClassAssembly set and this name non-empty and namespace-qualified.
        /// </summary>
        public static string SubClassName = null;

        protected LaunchProcessNativeTask()// Standard Constructor
        { 
        }

        /// <summary>
        /// This method manufactures a fully initialized instance of this class.  If an overriding subclass is defined
        /// (defined in the schema file) then that subclass will be constructed.  Otherwise an instance of the base
        /// class is constructed.
        /// </summary>
        public static LaunchProcessNativeTask ManufactureInstance()
        {
            LaunchProcessNativeTask newObject = null;

            if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
            {
                Type newType = SubClassAssembly.GetType(SubClassName, true);

                // The subclass supplies a parameterless static ManufactureInstance, found by name
                // and invoked with a null argument list.
                newObject = newType.InvokeMember(
                    "ManufactureInstance",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    null,
                    null) as LaunchProcessNativeTask;
            }
            else
            {
                newObject = new LaunchProcessNativeTask();
            }

            // Reset runs on whichever instance was produced.
            newObject.Reset();

            return newObject;
        }

        #endregion

        #region Overrides from AomBase

        // Schema definition info.
        [Category("Aom Schema Definition")]
        public override String AomSchemaClassName
        {
            get
            {
                // Must equal the AomXmlClass FullyQualifiedName, and it is also the prefix of the
                // schema key that Path looks up.
                return "ElteTro.Tasks.LaunchProcessNativeTask";
            }
        }

        [Category("Aom Schema Definition")]
        public override Definition AomSchemaDefinition
        {
            get
            {                
                return ElteTro.Schema.ElteTroSchema.Definition;
            }
        }

        #endregion

        #region Members implied by schema

        /// <summary>
        /// Attribute Path
        /// </summary>
        [AomXmlAttribute]
        public String Path
        {
           get
           {
               object value;
               // An attribute that was never set has no entry in m_attributes, so the read falls
               // through to the schema.
               if (!m_attributes.TryGetValue("Path", out value))
               {
                   AomAttribute attribute;
                   // Defaults are keyed by class name plus attribute name, here
                   // "ElteTro.Tasks.LaunchProcessNativeTask.Path", so both names must stay in
                   // step with the schema.
                   if (!ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Tasks.LaunchProcessNativeTask.Path", out attribute))
                   {
                       // Reached only when the schema has no such entry; every read of an unset
                       // Path then throws.
                       throw new ApplicationException("ERROR: The attribute 'ElteTro.Tasks.LaunchProcessNativeTask.Path' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
                   }

                   // The default is returned but not stored, so the attribute stays absent until
                   // something is assigned.
                   return Convert.ToString(attribute.Default);
               }

               return Convert.ToString(value);
            }
           
            set
            {
                object oldValue;
                // The old value is used only for the event arguments: the stored value if there is
                // one, else the schema default. Unlike the getter, a missing schema entry does not
                // throw here.
                if (!m_attributes.TryGetValue("Path", out oldValue))
                {
                   AomAttribute attribute;
                   if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Tasks.LaunchProcessNativeTask.Path", out attribute))
                   {
                       oldValue = Convert.ToString(attribute.Default);
                    }
                }

                // PropertyArgs carries both values so handlers see what the change replaces; its
                // Type is set to Modify only after OnChanging has run.
                PropertyArgs eventArgs = new PropertyArgs(
                    this,
                    "Path",
                    true,
                    value,                    
                    oldValue);

                // Fire BeforePropertyChange event
                OnChanging(this, eventArgs);

                // Assign the variable
                m_attributes["Path"] = value;

                // The value is already stored by this point; the transaction wraps only the
                // after-change notifications and is skipped when TransactionManager is null.
                Manager currentTransactionManager = TransactionManager;

                // Begin transaction...
                try
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.BeginTransaction();
                    }

                    eventArgs.Type = ValroTro.Aom.Events.Action.Modify;

                    // Fire AfterPropertyChanged event
                    OnChanged(this, eventArgs);

                    // Notify that a basic property has changed
                    OnPropertyChanged("Path");

                    // Commit transaction...
                    if (currentTransactionManager != null)
                    {
                        // Commit is reached only after both notifications finish without an
                        // exception.
                        currentTransactionManager.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (currentTransactionManager != null)
                    {
                        currentTransactionManager.Rollback();
                    }
                    // After rollback the same exception is rethrown, so the setter's caller sees
                    // the handler's failure.
                    throw e;
                }
            }
        }
        #endregion

        /// <summary>
        /// Produce a XML file representing the collection.
        /// </summary>
        public override String ToString()
        {
            // Returns the XML serialisation of the task.
            return Xml;
        }
	}
}
