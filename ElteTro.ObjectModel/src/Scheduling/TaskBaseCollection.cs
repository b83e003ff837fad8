/*
 * Defines an AOM object type in the Scheduling namespace whose schema comes from the ElteTro
 * schema definition. It adds no properties of its own. ManufactureInstance builds it, or a
 * configured subclass through reflection, and resets it before returning, and ToString gives the
 * XML form.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Xml;

using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Events;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;
using AomObject = ValroTro.Aom.Generic.AomObject;

namespace Scheduling
{
    /// <summary>
	/// TaskBaseCollection is a collection of TaskBase objects.
    /// </summary>
	[AomXmlClass(FullyQualifiedName="Scheduling.TaskBaseCollection")]
	public class TaskBaseCollection : AomObject
	{
        #region Members defined by class

        /// <summary>
        /// Set this to a concrete class of TaskBaseCollection to have that class
        /// constructed instead of the standard class.  The specified class must derive from
        /// TaskBaseCollection and must have a public constructor of the form: ConstructorClass().
        /// Enter only the class name, '.cs' and '.dll' should be omitted.  The class name should be
        /// prefixed by the namespace regardless.  An example is provided below:
        /// 
        /// 	TaskBaseCollection.SubClassName = "Namespace.OverriddenClassName";
        /// 	TaskBaseCollection.SubClassAssembly = Assembly.LoadFrom("Namespace.OverriddenClassName.dll");
        /// 
        /// NOTE: The standard class (non-derived) should not have the above members set as it has no need
        /// to use polymorphism to instantiate itself.  The members are set in the derived classes when the
        /// base schema class is overridden.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        /// <summary>
        /// Substitution happens only when SubClassAssembly is set and this name is non-empty; the
        /// name must be namespace-qualified.
        /// </summary>
        public static string SubClassName = null;

        /// <summary>
        /// Protected, so callers go through ManufactureInstance, which also performs the Reset that
        /// a bare instance would lack.
        /// </summary>
        protected TaskBaseCollection()// Standard Constructor
        { 
        }

        /// <summary>
        /// This method manufactures a fully initialized instance of this class.  If an overriding subclass is defined
        /// (defined in the schema file) then that subclass will be constructed.  Otherwise an instance of the base
        /// class is constructed.
        /// </summary>
        public static TaskBaseCollection ManufactureInstance()
        {
            TaskBaseCollection newObject = null;

            // The order of the checks matters: SubClassName is tested for null before its Length
            // is read.
            if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
            {
                Type newType = SubClassAssembly.GetType(SubClassName, true);

                // Invoked with a null argument list, so the subclass must expose a parameterless
                // static ManufactureInstance that returns a TaskBaseCollection.
                newObject = newType.InvokeMember(
                    "ManufactureInstance",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    null,
                    null) as TaskBaseCollection;
            }
            else
            {
                newObject = new TaskBaseCollection();
            }

            // Reset is applied on both paths before the instance is returned.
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
                // Keeps the Scheduling prefix to match the AomXmlClass attribute, even though the
                // schema definition below is the ElteTro one.
                return "Scheduling.TaskBaseCollection";
            }
        }

        [Category("Aom Schema Definition")]
        public override Definition AomSchemaDefinition
        {
            get
            {
                // This Scheduling type is described by the shared ElteTroSchema definition, as
                // the ElteTro types are.
                return ElteTro.Schema.ElteTroSchema.Definition;
            }
        }

        #endregion

        /// <summary>
        /// Produce a XML file representing the collection.
        /// </summary>
        public override String ToString()
        {
            // Returns the XML serialisation from the base class.
            return Xml;
        }
	}
}
