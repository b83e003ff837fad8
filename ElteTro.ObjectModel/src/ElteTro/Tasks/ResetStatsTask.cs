/*
 * Defines the reset-statistics task that the Application's handler builds. ManufactureInstance
 * creates either this class or, when SubClassAssembly and SubClassName are both set, a subclass
 * found by reflection, and it runs Reset on the result. The task has no properties of its own. Its
 * schema name and definition identify it, and ToString returns its Xml.
 */
using System.Reflection;
using System.ComponentModel;

using ValroTro.Aom.Serialization.Attributes;

using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Tasks;

using Scheduling;

namespace ElteTro.Tasks
{
	[AomXmlClass(FullyQualifiedName="ElteTro.Tasks.ResetStatsTask")]

	public class ResetStatsTask : TaskBase
	{
		#region Sub-Class Capabilities

		/// <summary>
		/// Declared with new, so these fields belong to this class alone, and setting them
		/// redirects only ResetStatsTask creation.
		/// </summary>
		public new static Assembly SubClassAssembly = null;
		public new static string SubClassName = null;

		protected ResetStatsTask()
		{}


		public new static ResetStatsTask ManufactureInstance()
		{
			ResetStatsTask instanceToCreate = null;

			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{ 
				//Sub-Class of ElteTro.Tasks.ResetStatsTask.SubClassName
				System.Type typeToCreate = SubClassAssembly.GetType(SubClassName, true);
				// Calls the subclass's static ManufactureInstance with no arguments. That method
				// must return a ResetStatsTask, because the 'as' cast turns anything else into
				// null before Reset runs.
				instanceToCreate = (typeToCreate.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null)) as ResetStatsTask;
			}
			else
			{
			//Instance of ElteTro.Tasks.ResetStatsTask
				instanceToCreate = new ResetStatsTask();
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
			get { return "ElteTro.Tasks.ResetStatsTask"; }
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
