/*
 * An application entry with a display name and a child dictionary of files. DisplayName follows
 * the same pattern as the other attributes: read the stored value or the schema default, else
 * throw; notify, store, then notify again. Files is a child object in a separate object store,
 * created on first read and registered through SubscribeToChildObject. Replacing Files
 * unsubscribes the old child, subscribes the new one and raises the change notifications inside a
 * transaction.
 */
#region Using...
using System;
using System.ComponentModel;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Security.Principal;
using System.Xml;

using ElteTro.Schema;
using ValroTro.Aom.Generic;
using AomObject = ValroTro.Aom.Generic.AomObject;

#endregion

#region Namespace...
namespace ElteTro
{
	#region Class...
	[AomXmlClass(FullyQualifiedName = "ElteTro.DiscoverableApplication")]
	public class DiscoverableApplication : AomObject
	{
		#region Overridden properties...

		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{

				return @"ElteTro.DiscoverableApplication";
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
		/// Subclass hook for this class only, used by ManufactureInstance.
		/// </summary>
		public static Assembly SubClassAssembly = null;

		public static string SubClassName = null;

		protected DiscoverableApplication()
			: base()
		{

		}

		public static DiscoverableApplication ManufactureInstance()
		{
			DiscoverableApplication retVal = null;
			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);

				retVal = t.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as DiscoverableApplication;
			}
			else
			{
				retVal = new DiscoverableApplication();

			}
			// Reset runs on the produced instance in both branches.
			retVal.Reset();
			return retVal;
		}


		#endregion

		#region Attributes...
		//DisplayName

		#region Attribute 'DisplayName'...

		[AomXmlAttribute()]
		public string DisplayName
		{
			get
			{
				object val;
				// A stored null comes back as an empty string through Convert.ToString.
				if (m_attributes.TryGetValue(@"DisplayName", out val)) return Convert.ToString(val);

				AomAttribute aomAttribute;
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.DiscoverableApplication.DisplayName", out aomAttribute)) return Convert.ToString(aomAttribute.Default);

				throw new ApplicationException(@"ERROR: The attribute 'ElteTro.DiscoverableApplication.DisplayName' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				object old;
				AomAttribute aomAttribute;
				if (!m_attributes.TryGetValue(@"DisplayName", out old) && ElteTroSchema.Definition.Static.Attributes.TryGetValue(@"ElteTro.DiscoverableApplication.DisplayName", out aomAttribute))
				{
					old = Convert.ToString(aomAttribute.Default);
				}

				// The args carry the new name and the stored or default old name.
				PropertyArgs args = new PropertyArgs(this, @"DisplayName", true, value, old);

				OnChanging(this, args);

				m_attributes[@"DisplayName"] = value;

				Manager transactionManager = TransactionManager;
				try
				{
					if (transactionManager != null) transactionManager.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Update;
					OnChanged(this, args);
					// Property-changed follows the model changed event, both inside the
					// transaction.
					OnPropertyChanged(@"DisplayName");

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

		#region Child Objects...
		//Files

		#region 'Files' object property...

		[AomXmlObject()]
		[Browsable(false)]
		public DiscoverableFileDictionary Files
		{
			get
			{

				object val;
				// An attached child is returned as it is.
				if (m_objects.TryGetValue(@"Files", out val)) return (DiscoverableFileDictionary)val;


				// On first read, an empty dictionary is created, stored and subscribed without
				// raising change notifications, so reading Files never returns null.
				DiscoverableFileDictionary newChild = DiscoverableFileDictionary.ManufactureInstance();
				m_objects[@"Files"] = newChild;
				SubscribeToChildObject(@"Files", newChild);

				return newChild;
			}
			set
			{
				// Checked before any notification, so an owned dictionary is refused with no
				// events raised.
				if (value != null && value.IsOwned)
					throw new AomObjectAlreadyOwnedException();


				object old;
				// Old is the attached child, or null if none. Unlike attributes, there is no
				// schema default here.
				m_objects.TryGetValue(@"Files", out old);

				PropertyArgs args = new PropertyArgs(this, @"Files", true, value, old);

				OnChanging(this, args);

				if (old != null)
				{
					// The outgoing child's subscription is dropped before its slot is overwritten.
					UnsubscribeFromChildObject(@"Files");

				}

				m_objects[@"Files"] = value;

				if (value == null)
				{
					// Setting null removes the key, so the next read of Files builds and
					// subscribes a new empty dictionary instead of returning null.
					m_objects.Remove(@"Files");

				}

				// The new child is subscribed before the changed notifications fire.
				if (value != null)	SubscribeToChildObject(@"Files", value);
				Manager transactionManager = TransactionManager;
				try
				{
					if (transactionManager != null) transactionManager.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Update;
					OnChanged(this, args);
					OnPropertyChanged(@"Files");


					if (transactionManager != null) transactionManager.Commit();
				}
				catch (Exception error)
				{
					// If a changed handler fails, the transaction is rolled back and the exception
					// rethrown. The new child is already stored and subscribed at this point.
					if (transactionManager != null) transactionManager.Rollback();
					throw error;
				}
			}

		}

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
#endregion
