/*
 * Defines the kernel-object kind of exclusion, which adds nothing to ExclusionBase beyond its
 * schema identity. ManufactureInstance builds it directly, or by reflection through a subclass's
 * parameterless static ManufactureInstance when SubClassAssembly and SubClassName are both set. It
 * resets the result before returning it.
 */
using System;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;

namespace ElteTro
{
	[AomXmlClass(FullyQualifiedName = "ElteTro.KernelObjectExclusion")]
	public class KernelObjectExclusion : ExclusionBase
	{
		#region Object Factory
		
		public static System.Reflection.Assembly SubClassAssembly = null;
		public static string  SubClassName		= null;

		protected KernelObjectExclusion() : base()	{}

		public static  KernelObjectExclusion ManufactureInstance()      
		{
			KernelObjectExclusion _rval = null;

			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
			  	System.Type type = SubClassAssembly.GetType(SubClassName, true);
				// The null argument array means the subclass factory must take no parameters. An
				// unresolved name, or a result of another type, makes this call or the following
				// Reset throw.
				_rval = type.InvokeMember(
					"ManufactureInstance",  
					System.Reflection.BindingFlags.InvokeMethod,
				  	null, 
				  	null, 
				  	null) as KernelObjectExclusion;
			}
			else
			{
				_rval = new KernelObjectExclusion();					
			}

			_rval.Reset();
			return _rval;
		}		
		
		#endregion			
		
		#region Public Properties
		
		#endregion
		#region Public Dirty Flag

		#endregion
		#region Attributes
		
				[System.ComponentModel.Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{
				return "ElteTro.KernelObjectExclusion";
			}
		}

		[System.ComponentModel.Category("Aom Schema Definition")]
		public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
		{
		    get
		    {
			return ElteTro.Schema.ElteTroSchema.Definition;
		    }
		}
		#endregion
		
        /// <summary>
        /// Returns the serialized XML instead of a type name.
        /// </summary>
        public override string ToString()
        {
		return Xml;
        }
	}
}
