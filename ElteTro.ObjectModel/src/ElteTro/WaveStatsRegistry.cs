/*
 * Defines a registry statistics object with two child properties, Keys and Values. Both are
 * WaveStatsRegistryDetails stored in the shared m_objects dictionary under their own names.
 * Reading a property creates and attaches a default child when none is stored. Writing one raises
 * a changing notice, swaps the stored child and its subscription, then raises the changed and
 * property-changed notices inside a transaction when one exists, rolling back and rethrowing if
 * they fail. Its schema comes from ElteTro.Schema.ElteTroSchema, as for the other classes.
 */
using System.Reflection;
using System.ComponentModel;

using ValroTro.Aom.Serialization.Attributes;

using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;
using ValroTro.Aom.Schema;

namespace ElteTro
{
	[AomXmlClass(FullyQualifiedName="ElteTro.WaveStatsRegistry")]

	public class WaveStatsRegistry : AomObject
	{
		#region Sub-Class Capabilities

		public new static Assembly SubClassAssembly = null;
		public new static string SubClassName = null;

		protected WaveStatsRegistry()
		{}


		public new static WaveStatsRegistry ManufactureInstance()
		{
			WaveStatsRegistry instanceToCreate = null;

			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{ 
				//Sub-Class of ElteTro.WaveStatsRegistry.SubClassName
				System.Type typeToCreate = SubClassAssembly.GetType(SubClassName, true);
				instanceToCreate = (typeToCreate.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null)) as WaveStatsRegistry;
			}
			else
			{
			//Instance of ElteTro.WaveStatsRegistry
				instanceToCreate = new WaveStatsRegistry();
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
			get { return "ElteTro.WaveStatsRegistry"; }
		}

		///<inheritdoc />
		[Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get { return ElteTro.Schema.ElteTroSchema.Definition; }
		}

		#region === Properties =================================================================================

		#region Property Keys

		[Browsable(false)]
		[AomXmlObject]
		public WaveStatsRegistryDetails Keys
		{
			get
			{
				object __searchedValue;

				if (m_objects.TryGetValue("Keys", out __searchedValue))
				{ return (WaveStatsRegistryDetails) __searchedValue; }

				WaveStatsRegistryDetails __defaultValue = WaveStatsRegistryDetails.ManufactureInstance();
				// The default is stored and subscribed before it is returned, so the first read
				// changes the object and later reads return this same instance.
				m_objects["Keys"] = __defaultValue;
				SubscribeToChildObject("Keys", __defaultValue);
				return __defaultValue;
			}
			set
			{
				// A value already owned by another parent is refused before anything changes. Null
				// is allowed and clears the property.
				if ((value != null) && value.IsOwned)
				{ throw new ValroTro.Aom.AomObjectAlreadyOwnedException(); }

				object __old;
				m_objects.TryGetValue("Keys", out __old);

				PropertyArgs __propertyEventArgs = new PropertyArgs(this, "Keys", true, value, __old);
				// OnChanging runs before the dictionary is touched, so an exception from it leaves
				// the old child in place.
				OnChanging(this,__propertyEventArgs);

				if (__old != null)
				{ UnsubscribeFromChildObject("Keys"); }

				m_objects["Keys"] = value;

				// Storing and then removing on null leaves a cleared property with no entry at
				// all, so the next read creates a fresh default child.
				if (value == null)
				{ m_objects.Remove("Keys"); }

				if(value != null)
				{ SubscribeToChildObject("Keys", value); }

				ValroTro.Aom.Transactions.Manager transaction=TransactionManager;

				try
				{
					// The changed and property-changed notices share one transaction when
					// TransactionManager is set. Without one, they run with no transaction.
					if (transaction != null) transaction.BeginTransaction();

					__propertyEventArgs.Type = ValroTro.Aom.Events.Action.ChangeWithPermissionsReQuery;
					OnChanged(this,__propertyEventArgs);

					OnPropertyChanged("Keys");

					if (transaction != null) transaction.Commit();
				}
				catch(System.Exception ex)
				{
					// On failure the transaction is rolled back before the exception propagates to
					// the setter's caller.
					if (transaction != null) transaction.Rollback();
					throw ex;
				}
			}
		}
		#endregion

		#region Property Values

		[Browsable(false)]
		[AomXmlObject]
		public WaveStatsRegistryDetails Values
		{
			get
			{
				object __searchedValue;

				// Follows the same steps as Keys under its own key. The two key names must differ,
				// because both properties share m_objects.
				if (m_objects.TryGetValue("Values", out __searchedValue))
				{ return (WaveStatsRegistryDetails) __searchedValue; }

				WaveStatsRegistryDetails __defaultValue = WaveStatsRegistryDetails.ManufactureInstance();
				m_objects["Values"] = __defaultValue;
				SubscribeToChildObject("Values", __defaultValue);
				return __defaultValue;
			}
			set
			{
				if ((value != null) && value.IsOwned)
				{ throw new ValroTro.Aom.AomObjectAlreadyOwnedException(); }

				object __old;
				m_objects.TryGetValue("Values", out __old);

				PropertyArgs __propertyEventArgs = new PropertyArgs(this, "Values", true, value, __old);
				OnChanging(this,__propertyEventArgs);

				if (__old != null)
				{ UnsubscribeFromChildObject("Values"); }

				m_objects["Values"] = value;

				if (value == null)
				{ m_objects.Remove("Values"); }

				if(value != null)
				{ SubscribeToChildObject("Values", value); }

				ValroTro.Aom.Transactions.Manager transaction=TransactionManager;

				try
				{
					if (transaction != null) transaction.BeginTransaction();

					__propertyEventArgs.Type = ValroTro.Aom.Events.Action.ChangeWithPermissionsReQuery;
					OnChanged(this,__propertyEventArgs);

					OnPropertyChanged("Values");

					if (transaction != null) transaction.Commit();
				}
				catch(System.Exception ex)
				{
					if (transaction != null) transaction.Rollback();
					throw ex;
				}
			}
		}
		#endregion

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
