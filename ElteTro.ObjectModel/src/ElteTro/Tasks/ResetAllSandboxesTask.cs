/*
 * Declares a scheduled task type that adds no attributes of its own to Scheduling.TaskBase. It
 * contributes only its schema class name, its schema definition and a factory. ManufactureInstance
 * either defers to a registered subclass through reflection or calls the protected constructor,
 * then always calls Reset.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization.Attributes;

using ElteTro;
using ElteTro.Schema;

namespace ElteTro.Tasks
{
	#region AomClass ResetAllSandboxesTask

	#region Aom Type Declaration

	[AomXmlClass( FullyQualifiedName="ElteTro.Tasks.ResetAllSandboxesTask" )]
	public class ResetAllSandboxesTask : Scheduling.TaskBase
	{
		#region Constructors and Manufacturing/Factory Methods

		// defaultConstructor
		protected ResetAllSandboxesTask( )
		{
		}

		public static ResetAllSandboxesTask ManufactureInstance()
		{
			ResetAllSandboxesTask obj = null;

			if ( ( SubClassAssembly != null ) && ( SubClassName != null ) && ( SubClassName.Length > 0 ) )
			{
				Type subclass = SubClassAssembly.GetType( SubClassName, true );

				obj = subclass.InvokeMember( "ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, null ) as ResetAllSandboxesTask;

				if ( obj == null )
				{
				}
			}
			else
			{
				obj = new ResetAllSandboxesTask();
			}

			// Reset runs on the instance from either path, so a new task always starts in its
			// reset state.
			obj.Reset();

			return obj;
		}

		/// <summary>
		/// When both static hooks are set, every later ManufactureInstance call creates the named
		/// subclass instead.
		/// </summary>
		public static Assembly SubClassAssembly = null;
		public static string  SubClassName      = null;

		#endregion

		#region Aom BLL
		#region Aom BLL Schema Information

		[CategoryAttribute("Aom Schema Definition")]
		public override String AomSchemaClassName
		{
			// The task is identified in the schema by this name, which matches the AomXmlClass
			// attribute.
			get { return @"ElteTro.Tasks.ResetAllSandboxesTask"; }
		}

		[CategoryAttribute("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get
			{
				return ElteTro.Schema.ElteTroSchema.Definition;
			}
		}

		#endregion

		public override string ToString()
		{
			return Xml;
		}
		#endregion

		#endregion
	}

	#endregion
}
