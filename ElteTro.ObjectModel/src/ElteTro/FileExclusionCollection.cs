/*
 * Provides the AOM list type that holds FileExclusion items, stored in a plain List. Instances
 * come from either ManufactureInstance overload, which hands construction to a configured subclass
 * through reflection when one is set and otherwise builds the base class, and which always calls
 * Reset before returning. The isViewArray flag passes straight to the AomArray base constructor,
 * and the parameterless overload always asks for a non-view list. ToString returns the XML form.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;

using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Events;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;

namespace ElteTro
{
    /// <summary>
	/// A FileExclusionCollection is a generic list of FileExclusion objects.  
	/// This class extends AomArray<T> where T is the specified generic type argument.
    /// </summary>
    [AomXmlClass(FullyQualifiedName="ElteTro.FileExclusionCollection")]
    public class FileExclusionCollection : AomArray<FileExclusion>
    {
        #region Members defined by class

        /// <summary>
        /// Set this to a concrete class of FileExclusionCollection to have that class
        /// constructed instead of the standard class.  The specified class must derive from
        /// FileExclusionCollection and must have a public constructor of the form: ConstructorClass().
        /// Enter only the class name, '.cs' and '.dll' should be omitted.  The class name should be
        /// prefixed by the namespace regardless.  An example is provided below:
        /// 
        /// 	FileExclusionCollection.SubClassName = "Namespace.OverriddenClassName";
        /// 	FileExclusionCollection.SubClassAssembly = Assembly.LoadFrom("Namespace.OverriddenClassName.dll");
        /// 
        /// NOTE: The standard class (non-derived) should not have the above members set as it has no need
        /// to use polymorphism to instantiate itself.  The members are set in the derived classes when the
        /// base schema class is overridden.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        /// <summary>
        /// Substitution needs SubClassAssembly set and this name non-empty; the name must be
        /// namespace-qualified and present in that assembly.
        /// </summary>
        public static string SubClassName = null;

		/// <summary>
		/// Protected, so outside code gets instances only through the ManufactureInstance
		/// overloads.
		/// </summary>
		protected FileExclusionCollection(bool isViewArray) : base (isViewArray)// Standard Constructor
		{ 
            // Gives the base an empty List<FileExclusion> as its item store.
            m_collection = new List<FileExclusion>();
        }  

        /// <summary>
        /// This method manufactures a fully initialized instance of this class.  If an overriding subclass is defined
        /// (defined in the schema file) then that subclass will be constructed.  Otherwise an instance of the base
        /// class is constructed.
        /// </summary>
        public static FileExclusionCollection ManufactureInstance()
        {
            FileExclusionCollection newObject = null;

            if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
            {
                Type newType = SubClassAssembly.GetType(SubClassName, true);

                // The subclass's own ManufactureInstance is found by name and invoked as a static
                // method; its result must be a FileExclusionCollection to survive the 'as' cast.
                newObject = newType.InvokeMember(
                    "ManufactureInstance",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    null,
                    new object[] { false } ) as FileExclusionCollection;
            }
            else
            {
                // Without a subclass, this overload always builds a non-view list.
                newObject = new FileExclusionCollection(false);
            }
            
            // Reset is called here on both paths, whatever the subclass's own method did.
            newObject.Reset();
            return newObject;
        }

		/// <summary>
		/// This method manufactures a fully initialized instance of this class.  If an overriding subclass is defined
		/// (defined in the schema file) then that subclass will be constructed.  Otherwise an instance of the base
		/// class is constructed.  This also allows the user to specify whether the new instance should be initialized
		/// as a view array or not by setting the 'isViewArray' flag.
		/// </summary>
		public static FileExclusionCollection ManufactureInstance(bool isViewArray)
		{
			FileExclusionCollection newObject = null;

			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				Type newType = SubClassAssembly.GetType(SubClassName, true);

				// Forwards the caller's isViewArray, so the view setting survives substitution.
				newObject = newType.InvokeMember(
					"ManufactureInstance",
					System.Reflection.BindingFlags.InvokeMethod,
					null,
                    null,
                    new object[] { isViewArray }) as FileExclusionCollection;
			}
			else
			{
				// true builds the collection as a view array and false as an ordinary list; the
				// flag goes to the AomArray base.
				newObject = new FileExclusionCollection(isViewArray);
			}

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
                // Same string as the AomXmlClass attribute on the class; both identify this type
                // in the schema.
                return "ElteTro.FileExclusionCollection";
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

        /// <summary>
        /// Produce a XML file representing the collection.
        /// </summary>
        public override String ToString()
        {
            // Returns the serialised XML of the whole list, not a short summary.
            return Xml;
        }
    }
}
