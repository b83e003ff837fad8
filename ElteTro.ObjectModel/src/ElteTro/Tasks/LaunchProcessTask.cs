/*
 * A scheduled task holding the path of a process to start and a Restricted flag, both stored as
 * named attributes inherited through TaskBase. Each getter returns the instance value, else the
 * schema default, else throws. Each setter raises a changing notification and stores the value,
 * then raises changed and property-changed notifications inside a transaction that rolls back and
 * rethrows on failure. ManufactureInstance builds the object, possibly through a registered
 * subclass, and resets it.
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
using System.IO;
using System.Security;
using System.Security.Principal;
using System.Xml;

using ElteTro.Schema;
using Scheduling;
using ValroTro.Aom.Generic;

#endregion

#region Namespace...
namespace ElteTro.Tasks
{
	#region Class...
	/// <summary>
	/// This class name is repeated as the schema class name and as the key prefix for Path and
	/// Restricted; keep all copies identical.
	/// </summary>
	[AomXmlClass(FullyQualifiedName = "ElteTro.Tasks.LaunchProcessTask")]
	public class LaunchProcessTask : TaskBase
	{
		#region Overridden properties...

		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{

				return @"ElteTro.Tasks.LaunchProcessTask";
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
		/// Static hook for this class only. Setting it here does not change how
		/// SetVirtualizationEnabledStatusTask is built.
		/// </summary>
		public static Assembly SubClassAssembly = null;

		public static string SubClassName = null;

		protected LaunchProcessTask()
			: base()
		{

		}

		public static LaunchProcessTask ManufactureInstance()
		{
			LaunchProcessTask retVal = null;
			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);

				retVal = t.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as LaunchProcessTask;
			}
			else
			{
				retVal = new LaunchProcessTask();

			}
			// Reset runs on the produced instance in both branches.
			retVal.Reset();
			return retVal;
		}


		#endregion

		#region Attributes...
		//Path

		#region Attribute 'Path'...

		[AomXmlAttribute()]
		public string Path
		{
			get
			{
				object val;
				// The stored text is returned as is; nothing here checks the path. A stored null
				// reads back as an empty string, since Convert.ToString of a null object gives
				// String.Empty.
				if (m_attributes.TryGetValue(@"Path", out val)) return Convert.ToString(val);

				AomAttribute aomAttribute;
				// Until a path is assigned, reads return the schema default for the Path key.
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.Tasks.LaunchProcessTask.Path", out aomAttribute)) return Convert.ToString(aomAttribute.Default);

				throw new ApplicationException(@"ERROR: The attribute 'ElteTro.Tasks.LaunchProcessTask.Path' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				object old;
				AomAttribute aomAttribute;
				// The old value is the stored object, or the default converted to string on first
				// assignment.
				if (!m_attributes.TryGetValue(@"Path", out old) && ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.Tasks.LaunchProcessTask.Path", out aomAttribute))
				{
					old = Convert.ToString(aomAttribute.Default);
				}

				// Nothing here rejects a null or empty path, so either one is stored and announced
				// like any other value.
				PropertyArgs args = new PropertyArgs(this, @"Path", true, value, old);

				OnChanging(this, args);

				// Written after the changing notification, so a handler that throws there keeps
				// the earlier path.
				m_attributes[@"Path"] = value;

				Manager transactionManager = TransactionManager;
				try
				{
					if (transactionManager != null) transactionManager.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Update;
					OnChanged(this, args);
					// Fired inside the transaction, after the model changed event.
					OnPropertyChanged(@"Path");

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

		//Restricted

		#region Attribute 'Restricted'...

		[AomXmlAttribute()]
		public bool Restricted
		{
			get
			{
				object val;
				// Same lookup order as Path, but converted with Convert.ToBoolean.
				if (m_attributes.TryGetValue(@"Restricted", out val)) return Convert.ToBoolean(val);

				AomAttribute aomAttribute;
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.Tasks.LaunchProcessTask.Restricted", out aomAttribute)) return Convert.ToBoolean(aomAttribute.Default);

				throw new ApplicationException(@"ERROR: The attribute 'ElteTro.Tasks.LaunchProcessTask.Restricted' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				object old;
				AomAttribute aomAttribute;
				if (!m_attributes.TryGetValue(@"Restricted", out old) && ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.Tasks.LaunchProcessTask.Restricted", out aomAttribute))
				{
					old = Convert.ToBoolean(aomAttribute.Default);
				}

				PropertyArgs args = new PropertyArgs(this, @"Restricted", true, value, old);

				// The changing notification goes out before the flag is stored, carrying the old
				// flag from the store or the schema default.
				OnChanging(this, args);

				m_attributes[@"Restricted"] = value;

				Manager transactionManager = TransactionManager;
				try
				{
					if (transactionManager != null) transactionManager.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Update;
					OnChanged(this, args);
					OnPropertyChanged(@"Restricted");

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


		/// <summary>
		/// Returns the base class Xml text.
		/// </summary>
		public override string ToString()
		{

			return Xml;
		}

		#endregion
	}
	#endregion


}
