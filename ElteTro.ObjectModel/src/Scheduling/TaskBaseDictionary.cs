/*
 * Keeps TaskBase objects in an AomMap keyed by string, with "Identifier" set as m_key for the
 * base. The factory builds the map with a culture-invariant, case-insensitive comparer, resets it,
 * and then attaches a fresh view array, built with isViewArray true, as ArrayView. NextKey is
 * overridden to draw keys from AomMapNamingServiceGuid.Next().
 */
using System;
using System.Xml;
using System.Collections;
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

namespace Scheduling 
{

    [AomXmlClass(FullyQualifiedName="Scheduling.TaskBaseDictionary")]
	public class TaskBaseDictionary : AomMap<string, TaskBase> 
	{
	
		protected TaskBaseDictionary() : base()
		{
			// Both constructors set m_key to "Identifier", so it holds whichever way the map is
			// built.
			m_key = "Identifier";
		}

		/// <summary>
		/// A map made with this public constructor gets the caller's comparer but no ArrayView,
		/// since only ManufactureInstance attaches one.
		/// </summary>
		public TaskBaseDictionary(IEqualityComparer<string> theComparer) : base(theComparer)
		{
			m_key = "Identifier";
		}

		public static Assembly SubClassAssembly = null;
		public static string SubClassName = null;
		public static new TaskBaseDictionary ManufactureInstance()
		{
			TaskBaseDictionary instance = null;
			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type type = SubClassAssembly.GetType(SubClassName, true);
				// The subclass's static ManufactureInstance is called with a single false
				// argument, so it must take one bool parameter.
				instance = type.InvokeMember(
					"ManufactureInstance", 
					BindingFlags.InvokeMethod,
					null,
					null,
					new object[] { false }) as TaskBaseDictionary;
			}
			else
			{
				// Keys compare with InvariantCultureIgnoreCase, so "Task1" and "TASK1" name the
				// same entry.
				instance = new TaskBaseDictionary(StringComparer.InvariantCultureIgnoreCase);
			}
			instance.Reset();
			// The view array is attached after Reset and on both paths, so a subclass instance
			// gets one too.
			instance.ArrayView = AomArray<TaskBase>.ManufactureInstance(true);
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
				return "Scheduling.TaskBaseDictionary";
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

		protected override string NextKey()
		{
			return AomMapNamingServiceGuid.Next();
		}
        public override string ToString()
        {
            return this.Xml;
        } 
	} 
} 
