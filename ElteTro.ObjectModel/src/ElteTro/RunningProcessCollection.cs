/*
 * Holds ElteTro.RunningProcess items in an AomArray, with factories that build either an
 * ordinary array or a view array. Both factories can substitute a configured sub type found by
 * reflection. Every instance gets its own empty List as its backing store, and both factories call
 * Reset before returning. The schema it reports is ElteTro.Schema.ElteTroSchema.Definition, not
 * the ElteTro.Schema definition that the task classes use.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;

namespace ElteTro
{
	/// <summary>
	///	This is a concrete implementation for the Aom Container Array 'ElteTro.RunningProcessCollection' of contained Aom Containter Node 'ElteTro.RunningProcess'.
	/// </summary>
	[AomXmlClass(FullyQualifiedName="ElteTro.RunningProcessCollection")]
	public class RunningProcessCollection : AomArray<ElteTro.RunningProcess>
	{

		#region "Implementation Specific"
		/// <summary>
		///	You can override this value to change the assembly in which to search for the sub type of this class e.g. 'AomSubClassAssembly = Assembly.GetExecutingAssembly();'.
		/// </summary>
		public static System.Reflection.Assembly SubClassAssembly = null;
		/// <summary>
		///	You can override this value to change the sub type of this class e.g. 'AomSubClassName = "MyNamespace.RunningProcessCollection"'.
		/// </summary>
		public static string SubClassName = null;
		/// <summary>
		///	You should never use this constructor. It's for use by the schema generator.
		/// </summary>
		protected RunningProcessCollection(bool isViewArray): base(isViewArray)
		{
			// Replaces the backing collection after the base constructor has run, so each array
			// starts with its own empty List of RunningProcess.
			this.m_collection = new List<ElteTro.RunningProcess>();
		}
		/// <summary>
		///	You can use this function on the AOM schema as a factory to provide you with an instance of this Aom Container Node.
		/// </summary>
		/// <returns>
		///	If a sub type is defined it will return the sub type otherwise an instance of this Aom Container Node is returned.
		/// </returns>
		public static RunningProcessCollection ManufactureInstance()
		{
			RunningProcessCollection newObject = null;
			// Same sub-type rule as the task factories: both statics must be set and the name must
			// be non-empty.
			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				System.Type classType = SubClassAssembly.GetType(SubClassName, true);
				// The sub type is called with the single argument false, so it must offer
				// ManufactureInstance(bool); this parameterless overload therefore always asks for
				// a non-view array, on both paths.
				newObject = classType.InvokeMember("ManufactureInstance",System.Reflection.BindingFlags.InvokeMethod,null,null,new object[1] {false}) as RunningProcessCollection;
				if (newObject == null)
				{
					// ERROR: Unable to create an instance your sub class!
					throw new InvalidOperationException("Unable to create an instance of the sub class '" + SubClassName + "'.");
				}
			}
			else
			{
				newObject = new RunningProcessCollection(false);
			}
			newObject.Reset();
			return newObject;
		}
		/// <summary>
		///	You can use this function on the AOM schema as a factory to provide you with an instance of this Aom Container Node.
		/// </summary>
		/// <param name="isViewArray">Pass in true to create this Aom Container Node is a view Object ( ReadOnly )</param>
		/// <returns>
		///	If a sub type is defined it will return the sub type otherwise an instance of this Aom Container Node is returned.
		/// </returns>
		public static RunningProcessCollection ManufactureInstance(bool isViewArray)
		{
			RunningProcessCollection newObject = null;
			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				System.Type classType = SubClassAssembly.GetType(SubClassName, true);
				// The flag is passed through unchanged, so the sub type's factory decides the view
				// mode from it.
				newObject = classType.InvokeMember("ManufactureInstance",System.Reflection.BindingFlags.InvokeMethod,null,null,new object[1] { isViewArray }) as RunningProcessCollection;
				if (newObject == null)
				{
					// ERROR: Unable to create an instance your sub class!
					throw new InvalidOperationException("Unable to create an instance of the sub class '" + SubClassName + "'.");
				}
			}
			else
			{
				// Passing true builds a view array, since the flag goes straight to the AomArray
				// base constructor.
				newObject = new RunningProcessCollection(isViewArray);
			}
			newObject.Reset();
			return newObject;
		}
		#endregion

		#region "AomObject Schema Definitions"
		/// <summary>
		/// Returns the class name of this container array.
		/// </summary>
		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get { return "ElteTro.RunningProcessCollection"; }
		}
		/// <summary>
		/// Returns the schema for this container array.
		/// </summary>
		[Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			// The definition comes from the WAVE namespace, which differs from the one the task
			// classes return, so lookups against this collection's schema use that separate
			// definition.
			get { return ElteTro.Schema.ElteTroSchema.Definition; }
		}
		#endregion

		#region "Overridden ToString method"
		/// <summary>
		///	The ToString method is overridden to provide access to the XML.  
		/// </summary>
		/// <returns>
		///	An XML string.
		/// </returns>
		/// <remarks>
		///	See <see cref="ValroTro.Aom.AomXmlSettings">AomXmlSettings</see> for XML output options.
		/// </remarks>
		public override string ToString()
		{
			// Returns the inherited Xml text, like the task classes.
			return Xml;
		}
		#endregion

	}
}
