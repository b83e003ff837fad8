/*
 * Two statistics records: one counts running processes and open handles, the other counts allowed
 * and blocked keystrokes. Each count is an unsigned 64-bit attribute kept in a name-keyed store
 * inherited from AomObject. A read returns the stored value, or else the schema's declared
 * default, and throws if the schema lacks the attribute. A write raises a changing notification
 * and stores the value, then raises changed and property-changed notifications inside a
 * transaction that commits or rolls back. Outside subclasses, instances come from
 * ManufactureInstance, which may build a registered subclass and resets the object before
 * returning it.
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
using System.Security;
using System.Security.Principal;
using System.Xml;

using ValroTro.Aom.Generic;
using ElteTro.Schema;
using ElteTro;
using Scheduling;
using AomObject = ValroTro.Aom.Generic.AomObject;

#endregion

#region Namespace...
namespace ElteTro
{
	#region Class...
	/// <summary>
	/// The same class name is the AomSchemaClassName value and the prefix of every schema attribute
	/// key in the getters and setters below. The keys are literal strings, so a rename has to
	/// update each copy.
	/// </summary>
	[AomXmlClass(FullyQualifiedName = "ElteTro.WaveStatsProcesses")]
	public class WaveStatsProcesses : AomObject
	{
		#region Overridden properties...

		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{

				return @"ElteTro.WaveStatsProcesses";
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
		/// Subclass hook shared by every caller in the process. When this and SubClassName are both
		/// set, ManufactureInstance builds the named subclass instead of this class.
		/// </summary>
		public static Assembly SubClassAssembly = null;

		/// <summary>
		/// Full type name looked up in SubClassAssembly. Null or empty leaves the subclass path
		/// unused.
		/// </summary>
		public static string SubClassName = null;

		/// <summary>
		/// Protected, so outside callers go through ManufactureInstance, which adds the Reset call
		/// that a bare constructor skips.
		/// </summary>
		protected WaveStatsProcesses()
			: base()
		{

		}

		public static WaveStatsProcesses ManufactureInstance()
		{
			WaveStatsProcesses retVal = null;
			// Needs both statics set and a non-empty name; otherwise the base type is built
			// directly.
			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);

				// Calls a parameterless ManufactureInstance on the named type with a null target
				// and null arguments, so it must be a static method. The as cast keeps the result
				// typed as this class.
				retVal = t.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as WaveStatsProcesses;
			}
			else
			{
				retVal = new WaveStatsProcesses();

			}
			// Reset runs on whichever instance was produced, so a subclass instance also leaves
			// here in reset state.
			retVal.Reset();
			return retVal;
		}


		#endregion

		#region Attributes...
		//Running

		#region Attribute 'Running'...

		[AomXmlAttribute()]
		public UInt64 Running
		{
			get
			{
				object val;
				// A value set on this instance wins. It is converted on every read, so a stored
				// value of any convertible type comes back as UInt64.
				if (m_attributes.TryGetValue(@"Running", out val)) return Convert.ToUInt64(val);

				AomAttribute aomAttribute;
				// If nothing is stored, the schema default is used, looked up by the fully
				// qualified key rather than the short local name. Reading never writes that
				// default into the store.
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsProcesses.Running", out aomAttribute)) return Convert.ToUInt64(aomAttribute.Default);

				// Reached only when neither the instance nor the schema has the attribute, which
				// means the literal key above no longer matches the schema.
				throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsProcesses.Running' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				object old;
				AomAttribute aomAttribute;
				// The old value for the event args is the stored object as it stands, or the
				// converted schema default on first assignment. If neither exists, old stays null.
				if (!m_attributes.TryGetValue(@"Running", out old) && ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsProcesses.Running", out aomAttribute))
				{
					old = Convert.ToUInt64(aomAttribute.Default);
				}

				// Example: on a fresh object whose schema default were 0, setting Running to 3
				// builds args with new value 3 and old value 0.
				PropertyArgs args = new PropertyArgs(this, @"Running", true, value, old);

				// Raised before the store is written. An exception from a changing handler
				// therefore propagates and leaves the previous value in place.
				OnChanging(this, args);

				// The store is updated before the transaction begins; only the notifications below
				// run inside it.
				m_attributes[@"Running"] = value;

				Manager transactionManager = TransactionManager;
				try
				{
					// With no transaction manager, the notifications still fire, but with no
					// commit or rollback around them.
					if (transactionManager != null) transactionManager.BeginTransaction();
					// The args are built before their action type is set; Update marks this as a
					// modification for changed listeners.
					args.Type = ValroTro.Aom.Events.Action.Update;
					OnChanged(this, args);
					// Property-changed follows the object-model changed event, so binding
					// listeners run after model listeners.
					OnPropertyChanged(@"Running");

					if (transactionManager != null) transactionManager.Commit();
				}
				catch (Exception error)
				{
					// If a changed handler throws, the transaction is rolled back and the
					// exception reaches the caller.
					if (transactionManager != null) transactionManager.Rollback();
					throw error;
				}
			}

		}


		#endregion

		//OpenHandles

		#region Attribute 'OpenHandles'...

		[AomXmlAttribute()]
		public UInt64 OpenHandles
		{
			get
			{
				object val;
				// Same read order as Running: stored value, then the default under the OpenHandles
				// schema key, then an exception.
				if (m_attributes.TryGetValue(@"OpenHandles", out val)) return Convert.ToUInt64(val);

				AomAttribute aomAttribute;
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsProcesses.OpenHandles", out aomAttribute)) return Convert.ToUInt64(aomAttribute.Default);

				throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsProcesses.OpenHandles' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				object old;
				AomAttribute aomAttribute;
				if (!m_attributes.TryGetValue(@"OpenHandles", out old) && ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsProcesses.OpenHandles", out aomAttribute))
				{
					old = Convert.ToUInt64(aomAttribute.Default);
				}

				PropertyArgs args = new PropertyArgs(this, @"OpenHandles", true, value, old);

				OnChanging(this, args);

				// Same write order as Running: changing notification, store, then the changed
				// notifications inside the transaction.
				m_attributes[@"OpenHandles"] = value;

				Manager transactionManager = TransactionManager;
				try
				{
					if (transactionManager != null) transactionManager.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Update;
					OnChanged(this, args);
					OnPropertyChanged(@"OpenHandles");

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
		/// Returns the Xml text from the base class instead of the type name.
		/// </summary>
		public override string ToString()
		{

			return Xml;
		}

		#endregion
	}
	#endregion


	#region Class...
	/// <summary>
	/// Keystroke counterpart of WaveStatsProcesses, with the same factory, storage and notification
	/// steps. Its schema keys use the ElteTro.WaveStatsKeyLoggers prefix.
	/// </summary>
	[AomXmlClass(FullyQualifiedName = "ElteTro.WaveStatsKeyLoggers")]
	public class WaveStatsKeyLoggers : AomObject
	{
		#region Overridden properties...

		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{

				return @"ElteTro.WaveStatsKeyLoggers";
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
		/// Each class has its own static pair, so registering a subclass here does not affect
		/// WaveStatsProcesses.
		/// </summary>
		public static Assembly SubClassAssembly = null;

		public static string SubClassName = null;

		protected WaveStatsKeyLoggers()
			: base()
		{

		}

		public static WaveStatsKeyLoggers ManufactureInstance()
		{
			WaveStatsKeyLoggers retVal = null;
			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);

				retVal = t.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as WaveStatsKeyLoggers;
			}
			else
			{
				retVal = new WaveStatsKeyLoggers();

			}
			retVal.Reset();
			return retVal;
		}


		#endregion

		#region Attributes...
		//KeysAllowed

		#region Attribute 'KeysAllowed'...

		[AomXmlAttribute()]
		public UInt64 KeysAllowed
		{
			get
			{
				object val;
				// The count is read through Convert.ToUInt64, so a stored negative number throws
				// OverflowException when read.
				if (m_attributes.TryGetValue(@"KeysAllowed", out val)) return Convert.ToUInt64(val);

				AomAttribute aomAttribute;
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsKeyLoggers.KeysAllowed", out aomAttribute)) return Convert.ToUInt64(aomAttribute.Default);

				throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsKeyLoggers.KeysAllowed' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				object old;
				AomAttribute aomAttribute;
				if (!m_attributes.TryGetValue(@"KeysAllowed", out old) && ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsKeyLoggers.KeysAllowed", out aomAttribute))
				{
					old = Convert.ToUInt64(aomAttribute.Default);
				}

				PropertyArgs args = new PropertyArgs(this, @"KeysAllowed", true, value, old);

				OnChanging(this, args);

				m_attributes[@"KeysAllowed"] = value;

				Manager transactionManager = TransactionManager;
				try
				{
					if (transactionManager != null) transactionManager.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Update;
					OnChanged(this, args);
					OnPropertyChanged(@"KeysAllowed");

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

		//KeysBlocked

		#region Attribute 'KeysBlocked'...

		[AomXmlAttribute()]
		public UInt64 KeysBlocked
		{
			get
			{
				object val;
				if (m_attributes.TryGetValue(@"KeysBlocked", out val)) return Convert.ToUInt64(val);

				AomAttribute aomAttribute;
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsKeyLoggers.KeysBlocked", out aomAttribute)) return Convert.ToUInt64(aomAttribute.Default);

				throw new ApplicationException(@"ERROR: The attribute 'ElteTro.WaveStatsKeyLoggers.KeysBlocked' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				object old;
				AomAttribute aomAttribute;
				if (!m_attributes.TryGetValue(@"KeysBlocked", out old) && ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.WaveStatsKeyLoggers.KeysBlocked", out aomAttribute))
				{
					old = Convert.ToUInt64(aomAttribute.Default);
				}

				PropertyArgs args = new PropertyArgs(this, @"KeysBlocked", true, value, old);

				// The changing notification carries the old count computed just above, before the
				// new count is stored.
				OnChanging(this, args);

				m_attributes[@"KeysBlocked"] = value;

				Manager transactionManager = TransactionManager;
				try
				{
					if (transactionManager != null) transactionManager.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Update;
					OnChanged(this, args);
					OnPropertyChanged(@"KeysBlocked");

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
		/// Same Xml text as the process statistics record.
		/// </summary>
		public override string ToString()
		{

			return Xml;
		}

		#endregion
	}


}
