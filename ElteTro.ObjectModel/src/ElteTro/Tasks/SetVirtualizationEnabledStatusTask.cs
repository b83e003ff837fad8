/*
 * A scheduled task whose only setting is a boolean Enabled flag, with storage, events and
 * transaction access inherited from TaskBase. Reading Enabled returns the instance value, then the
 * schema default, then throws. Writing raises a changing notification and stores the value, then
 * raises changed and property-changed notifications inside a transaction. Instances come from
 * ManufactureInstance, which can hand off to a registered subclass and resets the result.
 */
#region Using...
using System;
using System.ComponentModel;
using System.Reflection;
using ValroTro.Aom.Events;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;
using ElteTro.Schema;
using Scheduling;
using ValroTro.Aom.Generic;

#endregion

#region Namespace...
namespace ElteTro.Tasks
{
	#region Class...
	/// <summary>
	/// This class name recurs as the schema class name and as the key prefix used by Enabled; every
	/// copy must match.
	/// </summary>
	[AomXmlClass(FullyQualifiedName = "ElteTro.Tasks.SetVirtualizationEnabledStatusTask")]
	public class SetVirtualizationEnabledStatusTask : TaskBase
	{
		#region Overridden properties...

		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{

				return @"ElteTro.Tasks.SetVirtualizationEnabledStatusTask";
			}
		}

		[Category("Aom Schema Definition")]
		public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
		{
			get
			{

				return ElteTroSchema.Definition;
			}
		}

		#endregion

		#region Construction...


		/// <summary>
		/// Static hook for this class only, separate from the hooks on the other task types.
		/// </summary>
		public static Assembly SubClassAssembly = null;

		public static string SubClassName = null;

		protected SetVirtualizationEnabledStatusTask()
			: base()
		{

		}

		public static SetVirtualizationEnabledStatusTask ManufactureInstance()
		{
			SetVirtualizationEnabledStatusTask retVal = null;
			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);

				retVal = t.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as SetVirtualizationEnabledStatusTask;
			}
			else
			{
				retVal = new SetVirtualizationEnabledStatusTask();

			}
			// Reset runs whether the subclass path or the direct constructor produced the
			// instance.
			retVal.Reset();
			return retVal;
		}


		#endregion

		#region Attributes...
		//Enabled

		#region Attribute 'Enabled'...

		[AomXmlAttribute()]
		public bool Enabled
		{
			get
			{
				object val;
				// Convert.ToBoolean accepts a stored bool or text such as "True" or "false". Any
				// other string throws FormatException on read.
				if (m_attributes.TryGetValue(@"Enabled", out val)) return Convert.ToBoolean(val);

				AomAttribute aomAttribute;
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.Tasks.SetVirtualizationEnabledStatusTask.Enabled", out aomAttribute)) return Convert.ToBoolean(aomAttribute.Default);

				throw new ApplicationException(@"ERROR: The attribute 'ElteTro.Tasks.SetVirtualizationEnabledStatusTask.Enabled' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				object old;
				AomAttribute aomAttribute;
				if (!m_attributes.TryGetValue(@"Enabled", out old) && ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.Tasks.SetVirtualizationEnabledStatusTask.Enabled", out aomAttribute))
				{
					// On first assignment the schema default is reported as old. For example,
					// setting true on a fresh task whose default were false gives args with old
					// false and new true.
					old = Convert.ToBoolean(aomAttribute.Default);
				}

				PropertyArgs args = new PropertyArgs(this, @"Enabled", true, value, old);

				OnChanging(this, args);

				m_attributes[@"Enabled"] = value;

				Manager transactionManager = TransactionManager;
				try
				{
					if (transactionManager != null) transactionManager.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Update;
					// Raised inside the transaction. A throw here triggers the rollback below and
					// is rethrown.
					OnChanged(this, args);
					OnPropertyChanged(@"Enabled");

					if (transactionManager != null) transactionManager.Commit();
				}
				catch (Exception error)
				{
					if (transactionManager != null) transactionManager.Rollback();
					throw error;
				}
			}

		}


		#endregion

		#endregion


		#endregion

		#region Public Methods...


		public override string ToString()
		{

			return Xml;
		}

		#endregion
	}
	#endregion


}
