/*
 * Provides a schema-typed list of ExclusionBase items built on AomArray. Instances come from the
 * two ManufactureInstance overloads, which either delegate to a configured subclass or construct
 * this class, and then call Reset. The parameterless overload always asks for an ordinary array by
 * passing false for isViewArray. Each instance gets its own empty List as backing storage, and
 * ToString returns the XML serialization.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;
using ValroTro.Aom.Transactions;
using System.Reflection;


using ElteTro.Schema;

namespace ElteTro 
{
    [AomXmlClass(FullyQualifiedName="ElteTro.ExclusionCollection")]
	public class ExclusionCollection : AomArray<ExclusionBase> 
	{
	
		/// <summary>
		/// isViewArray goes to the AomArray base. The backing list is created fresh here, so
		/// instances never share storage.
		/// </summary>
		protected ExclusionCollection(bool isViewArray) : base(isViewArray)
		{
			m_collection = new List<ExclusionBase>();
		}

		/// <summary>
		/// Set this and SubClassName, with a non-empty name, to make both factories build a
		/// subclass. Both fields are static and apply to every later call.
		/// </summary>
		public static Assembly SubClassAssembly = null;
		public static string SubClassName = null;
		/// <summary>
		/// new hides the base factory, so the result is typed as ExclusionCollection.
		/// </summary>
		public static new ExclusionCollection ManufactureInstance()
		{
			ExclusionCollection instance = null;
			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type type = SubClassAssembly.GetType(SubClassName, true);
				// The subclass's static ManufactureInstance is invoked with one bool, so it must
				// take isViewArray; from this overload that bool is always false.
				instance = type.InvokeMember(
					"ManufactureInstance", 
					BindingFlags.InvokeMethod,
					null,
					null,
					new object[] { false }) as ExclusionCollection;
			}
			else
			{
				instance = new ExclusionCollection(false);
			}
			instance.Reset();
			return instance;
		}
        /// <summary>
        /// This works like the parameterless overload but passes isViewArray through to both the
        /// subclass call and the constructor.
        /// </summary>
        public new static ExclusionCollection ManufactureInstance(bool isViewArray)
		{
			ExclusionCollection instance = null;
			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type type = SubClassAssembly.GetType(SubClassName, true);
				instance = type.InvokeMember(
					"ManufactureInstance", 
					BindingFlags.InvokeMethod,
					null,
					null,
					new object[] { isViewArray }) as ExclusionCollection;
			}
			else
			{
				instance = new ExclusionCollection(isViewArray);
			}
			instance.Reset();
			return instance;
		}


        /// <summary> 
        /// This property returns the Schema Name for this class from 
        /// the CoreSchema Defintion 
        /// </summary>
        [Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{
				return "ElteTro.ExclusionCollection";
			}
        }

        /// <summary> 
        /// This property returns a Handle to the Hydra Schema Definition 
        /// </summary>
        [Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get
			{
				return ElteTroSchema.Definition;
			}
        }

        public override string ToString()
        {
            return this.Xml;
        } 
	} 
} 
