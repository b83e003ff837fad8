/*
 * Provides a schema-typed list of DeviceClassExclusion items on top of AomArray. Its two
 * ManufactureInstance overloads share one rule: if SubClassAssembly and a non-empty SubClassName
 * are set, they reflectively call that type's static ManufactureInstance with a single bool, and
 * otherwise they run the protected constructor. Either way Reset is called before the instance is
 * returned. The parameterless overload fixes isViewArray at false, the other forwards the caller's
 * value, and ToString yields the XML form.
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
    [AomXmlClass(FullyQualifiedName="ElteTro.DeviceClassExclusionCollection")]
	public class DeviceClassExclusionCollection : AomArray<DeviceClassExclusion> 
	{
	
		/// <summary>
		/// The base receives isViewArray, while the typed List created here becomes this instance's
		/// own backing store.
		/// </summary>
		protected DeviceClassExclusionCollection(bool isViewArray) : base(isViewArray)
		{
			m_collection = new List<DeviceClassExclusion>();
		}

		/// <summary>
		/// These static fields redirect both factories to a subclass for all later calls. The
		/// redirection applies only when both are set and the name is not empty.
		/// </summary>
		public static Assembly SubClassAssembly = null;
		public static string SubClassName = null;
		/// <summary>
		/// new hides AomArray's factory so callers get a DeviceClassExclusionCollection without a
		/// cast.
		/// </summary>
		public static new DeviceClassExclusionCollection ManufactureInstance()
		{
			DeviceClassExclusionCollection instance = null;
			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type type = SubClassAssembly.GetType(SubClassName, true);
				// The as cast yields the instance only if the subclass factory returns a
				// DeviceClassExclusionCollection or a type derived from it.
				instance = type.InvokeMember(
					"ManufactureInstance", 
					BindingFlags.InvokeMethod,
					null,
					null,
					new object[] { false }) as DeviceClassExclusionCollection;
			}
			else
			{
				instance = new DeviceClassExclusionCollection(false);
			}
			instance.Reset();
			return instance;
		}
        /// <summary>
        /// The isViewArray value chosen by the caller reaches the subclass factory or the
        /// constructor unchanged.
        /// </summary>
        public new static DeviceClassExclusionCollection ManufactureInstance(bool isViewArray)
		{
			DeviceClassExclusionCollection instance = null;
			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type type = SubClassAssembly.GetType(SubClassName, true);
				instance = type.InvokeMember(
					"ManufactureInstance", 
					BindingFlags.InvokeMethod,
					null,
					null,
					new object[] { isViewArray }) as DeviceClassExclusionCollection;
			}
			else
			{
				instance = new DeviceClassExclusionCollection(isViewArray);
			}
			// Reset runs after construction on both paths, so subclass instances are reset here
			// too.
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
				return "ElteTro.DeviceClassExclusionCollection";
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
