/*
 * Defines a typed array of KernelObjectExclusion items, backed by a new list that the constructor
 * creates. Two factories build it: one always asks for a non-view array, and the other passes the
 * caller's isViewArray through. Both can hand creation to a subclass named by SubClassAssembly and
 * SubClassName, and both call Reset on the result before returning it. ToString gives the
 * collection's Xml.
 */
using System.Reflection;
using System.ComponentModel;

using ValroTro.Aom.Serialization.Attributes;

using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;
using ValroTro.Aom.Schema;

namespace ElteTro
{
	[AomXmlClass(FullyQualifiedName="ElteTro.KernelObjectExclusionCollection")]

	public class KernelObjectExclusionCollection : AomArray<KernelObjectExclusion>
	{
		#region Sub-Class Capabilities

		/// <summary>
		/// Hidden with new, so a subclass chosen here affects only this collection type.
		/// </summary>
		public new static Assembly SubClassAssembly = null;
		public new static string SubClassName = null;

		/// <summary>
		/// The flag goes only to the base array. Every instance starts with an empty list, whatever
		/// the flag's value.
		/// </summary>
		protected KernelObjectExclusionCollection(bool isViewArray) : base(isViewArray)
		{ m_collection = new System.Collections.Generic.List<KernelObjectExclusion>(); }


		public new static KernelObjectExclusionCollection ManufactureInstance()
		{
			KernelObjectExclusionCollection instanceToCreate = null;

			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{ 
				//Sub-Class of ElteTro.KernelObjectExclusionCollection.SubClassName
				System.Type typeToCreate = SubClassAssembly.GetType(SubClassName, true);
				// Even this parameterless factory passes one bool argument, false, to the
				// subclass, so the subclass is reached through its bool overload and never through
				// a parameterless one.
				instanceToCreate = (typeToCreate.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, new object[]{false})) as KernelObjectExclusionCollection;
			}
			else
			{
			//Instance of ElteTro.KernelObjectExclusionCollection
				instanceToCreate = new KernelObjectExclusionCollection(false);
			}

			instanceToCreate.Reset();
			return instanceToCreate;
		}

		public new static KernelObjectExclusionCollection ManufactureInstance(bool isViewArray)
		{
			KernelObjectExclusionCollection instanceToCreate = null;

			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{ 
				//Sub-Class of ElteTro.KernelObjectExclusionCollection.SubClassName
				System.Type typeToCreate = SubClassAssembly.GetType(SubClassName, true);
				// Forwards isViewArray unchanged. The subclass must return a
				// KernelObjectExclusionCollection, or the 'as' cast yields null before Reset runs.
				instanceToCreate = (typeToCreate.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, new object[]{isViewArray})) as KernelObjectExclusionCollection;
			}
			else
			{
			//Instance of ElteTro.KernelObjectExclusionCollection
				instanceToCreate = new KernelObjectExclusionCollection(isViewArray);
			}

			instanceToCreate.Reset();
			return instanceToCreate;
		}
		#endregion

		#region === Object Model Definition ================================================================

		///<inheritdoc />
		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get { return "ElteTro.KernelObjectExclusionCollection"; }
		}

		///<inheritdoc />
		[Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get { return ElteTro.Schema.ElteTroSchema.Definition; }
		}

		#region === Properties =================================================================================
		#endregion

		#endregion === Object Model Definition =============================================================

		#region Method overrides.

		///<inheritdoc />
		public override string ToString()
		{
			return this.Xml;
		}
		#endregion
	}
}
