/*
 * Holds three string attributes, Company, Product and Version, for an object that the AOM layer
 * reads and writes as XML. Each getter returns the stored value from m_attributes, falls back to
 * the schema default held under the fully qualified name in ElteTroSchema, and throws if neither
 * exists. Each setter works out the previous value, raises the changing event and stores the new
 * value. It then raises the changed events inside a transaction when a TransactionManager is
 * present, rolling back and rethrowing on failure. New objects come from ManufactureInstance,
 * which may hand over to a configured subclass and always calls Reset before returning.
 */
#pragma warning disable 1591, 1573, 0105, 0168
// ******************************************************************
// Generated on: 27/06/2011 17:23:48
// Snapshot CVS info: $Revision: 1.196 $
// Auto-generated class for AomClass object "BuildInformation"
// ******************************************************************

using System;
using System.Xml;
using System.Security.Cryptography;
using System.Reflection;
using System.ComponentModel;

using ValroTro.Aom;
using ValroTro.Aom.Xml;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Events;
using ValroTro.Aom.Transactions;
using ValroTro.Aom.Schema;


using ElteTro.Schema;
namespace ElteTro
{
	#region AomClass Class Definition - BuildInformation
	
	/// <summary>
	/// Provides a strongly typed Object Model for ElteTro component details.
	/// </summary>
	[AomXmlClass(FullyQualifiedName="ElteTro.BuildInformation")]
	public class BuildInformation : AomObject
	{
		#region sub class properties and default name type fields
		/// <summary>
		/// Specifies which BuildInformation sub class to load when ManufactureInstance is called.
		/// This can be set to null to restore default behaviour.
		/// </summary>
		public static System.Reflection.Assembly SubClassAssembly = null;

		/// <summary>
		/// Specifies which BuildInformation sub class to load when ManufactureInstance is called.
		/// This can be set to null to restore default behaviour.
		/// </summary>
		public static string SubClassName = null;

		#endregion




		#region Constructors
		/// <summary>
		/// Protected Constructor, use ManufactureInstance factory method.
		/// </summary>
		protected BuildInformation() : base() {}

		#endregion




		#region Members
		#region member : Company


		/// <summary>
		/// Stored under the short key "Company" in m_attributes but looked up in the schema as
		/// "ElteTro.BuildInformation.Company"; both strings must change together if the member is
		/// renamed.
		/// </summary>
		[AomXmlAttribute()]
		public string Company
		{
			get
			{	
				// return its value
				object o;
				// A stored key wins even if its value is null: Convert.ToString turns a null
				// object into an empty string, so after Company = null the getter returns ""
				// rather than the schema default.
				if (m_attributes.TryGetValue("Company", out o))
					return System.Convert.ToString(o);

				// member is not set, return the schema default value if defined
				if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BuildInformation.Company"))
					return System.Convert.ToString(ElteTroSchema.Definition.Static.Attributes["ElteTro.BuildInformation.Company"].Default);

				// else error
				throw new System.ApplicationException("ERROR: The attribute 'ElteTro.BuildInformation.Company' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				// If the member is NOT set, the current 'value' is null - we need to test the 'get' with NO schema defaults defined
				// so we will get null instead of a default value. This is required for change events to work correctly...

				// get the current value
				object prevVal;
				// prevVal ends up as the stored value, else the schema default, else null, and is
				// only used to tell the event handlers what the old value was.
				if (!m_attributes.TryGetValue("Company", out prevVal))
				{
					// we did not find it, is there a schema default?
					if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BuildInformation.Company"))
						prevVal = System.Convert.ToString(ElteTroSchema.Definition.Static.Attributes["ElteTro.BuildInformation.Company"].Default);
				}

				// Raise changing event
				PropertyArgs args = new PropertyArgs(this, "Company", true, value, prevVal);
				// OnChanging runs before the store, so a handler that throws stops the set and
				// leaves the old value in place.
				OnChanging(this, args);

				// Store the new value
				m_attributes["Company"] = value;

				// Transactions
				Manager tm = TransactionManager;
				// The value is already stored when the transaction begins; an exception from the
				// changed handlers or from Commit leads to Rollback and is thrown again to the
				// caller.
				try
				{	
					if (tm != null)
						tm.BeginTransaction();

					// Raise Changed Event
					args.Type = ValroTro.Aom.Events.Action.Changed;
					// The same args object is reused with its type switched to Changed, so changed
					// handlers see the same new and previous values as the changing handlers did.
					OnChanged(this, args);
					OnPropertyChanged("Company");

					// Commit
					if (tm != null)
						tm.Commit();
				}
				catch (Exception e)
				{
					// Roll back and raise error event
					if (tm != null)
						tm.Rollback();

					// Re-throw exception to permit processing
					throw e;
				}
			}
		}
		#endregion

		#region member : Product


		/// <summary>
		/// Works the same way as Company, with the short key "Product" and the schema key
		/// "ElteTro.BuildInformation.Product".
		/// </summary>
		[AomXmlAttribute()]
		public string Product
		{
			get
			{	
				// return its value
				object o;
				// For example, an unset Product with a schema default returns that default
				// converted to a string, while no schema entry at all raises ApplicationException.
				if (m_attributes.TryGetValue("Product", out o))
					return System.Convert.ToString(o);

				// member is not set, return the schema default value if defined
				if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BuildInformation.Product"))
					return System.Convert.ToString(ElteTroSchema.Definition.Static.Attributes["ElteTro.BuildInformation.Product"].Default);

				// else error
				throw new System.ApplicationException("ERROR: The attribute 'ElteTro.BuildInformation.Product' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				// If the member is NOT set, the current 'value' is null - we need to test the 'get' with NO schema defaults defined
				// so we will get null instead of a default value. This is required for change events to work correctly...

				// get the current value
				object prevVal;
				if (!m_attributes.TryGetValue("Product", out prevVal))
				{
					// we did not find it, is there a schema default?
					if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BuildInformation.Product"))
						prevVal = System.Convert.ToString(ElteTroSchema.Definition.Static.Attributes["ElteTro.BuildInformation.Product"].Default);
				}

				// Raise changing event
				PropertyArgs args = new PropertyArgs(this, "Product", true, value, prevVal);
				// Changing handlers get the new value and the previous or default value together
				// in one PropertyArgs before anything is stored.
				OnChanging(this, args);

				// Store the new value
				m_attributes["Product"] = value;

				// Transactions
				Manager tm = TransactionManager;
				try
				{	
					if (tm != null)
						tm.BeginTransaction();

					// Raise Changed Event
					args.Type = ValroTro.Aom.Events.Action.Changed;
					OnChanged(this, args);
					OnPropertyChanged("Product");

					// Commit
					if (tm != null)
						tm.Commit();
				}
				catch (Exception e)
				{
					// Roll back and raise error event
					if (tm != null)
						tm.Rollback();

					// Re-throw exception to permit processing
					throw e;
				}
			}
		}
		#endregion

		#region member : Version


		/// <summary>
		/// Version is held as a plain string like the other two members; no format is checked when
		/// it is set.
		/// </summary>
		[AomXmlAttribute()]
		public string Version
		{
			get
			{	
				// return its value
				object o;
				if (m_attributes.TryGetValue("Version", out o))
					return System.Convert.ToString(o);

				// member is not set, return the schema default value if defined
				if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BuildInformation.Version"))
					return System.Convert.ToString(ElteTroSchema.Definition.Static.Attributes["ElteTro.BuildInformation.Version"].Default);

				// else error
				throw new System.ApplicationException("ERROR: The attribute 'ElteTro.BuildInformation.Version' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				// If the member is NOT set, the current 'value' is null - we need to test the 'get' with NO schema defaults defined
				// so we will get null instead of a default value. This is required for change events to work correctly...

				// get the current value
				object prevVal;
				// Before any Version has been stored, the previous value passed to handlers is the
				// schema default, not null.
				if (!m_attributes.TryGetValue("Version", out prevVal))
				{
					// we did not find it, is there a schema default?
					if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BuildInformation.Version"))
						prevVal = System.Convert.ToString(ElteTroSchema.Definition.Static.Attributes["ElteTro.BuildInformation.Version"].Default);
				}

				// Raise changing event
				PropertyArgs args = new PropertyArgs(this, "Version", true, value, prevVal);
				OnChanging(this, args);

				// Store the new value
				m_attributes["Version"] = value;

				// Transactions
				Manager tm = TransactionManager;
				try
				{	
					if (tm != null)
						tm.BeginTransaction();

					// Raise Changed Event
					args.Type = ValroTro.Aom.Events.Action.Changed;
					OnChanged(this, args);
					// OnPropertyChanged follows OnChanged inside the same try block, so a failure
					// there also triggers Rollback.
					OnPropertyChanged("Version");

					// Commit
					if (tm != null)
						tm.Commit();
				}
				catch (Exception e)
				{
					// Roll back and raise error event
					if (tm != null)
						tm.Rollback();

					// Re-throw exception to permit processing
					throw e;
				}
			}
		}
		#endregion

		/// <summary>
		/// Gets the AOM Class identifier for this Class instance.
		/// Note that this property has only a 'get' accessor so cannot be changed.
		/// </summary>
		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{
				// Matches the FullyQualifiedName on the class attribute and the prefix of every
				// schema key used by the members above.
				return "ElteTro.BuildInformation";
			}
		}

		/// <summary>
		/// Gets the AOM Schema definition for this object instance.
		/// </summary>
		[Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get
			{
				// This object has a static schema, just get it from the schema class
				return ElteTroSchema.Definition;
			}
		}


		#endregion
		#region Manufacture Instance


		/// <summary>
		/// This is the only way you should create new BuildInformation objects.
		/// By default this function will return a new instance of the BuildInformation object.
		/// However by specifying a static subclass type to use in the properties then an instance of object is created from the specified type.
		/// </summary>
		/// <returns>A new BuildInformation object</returns>
		public static BuildInformation ManufactureInstance()
		{
			BuildInformation myObj = null;

			// The subclass route needs both static fields set and a non-empty name; the fields are
			// static, so setting them affects every later call in the process.
			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);
				// Invokes a static ManufactureInstance on the named type with no arguments; the as
				// cast leaves myObj null if the result is not a BuildInformation.
				myObj = t.InvokeMember("ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, null) as BuildInformation;
				if (myObj == null)
				{
					// sub class does not support this method
					throw new System.ApplicationException("ERROR: The sub class '" + SubClassName + "' did not return a BuildInformation object from ManufactureInstance.");
				}
			}
			else
			{
				// The default route uses the protected constructor, which is why callers outside
				// the class hierarchy must go through this method.
				myObj = new BuildInformation();
			}

			// member defaults
			// Call the reset to set defaults
			myObj.Reset();

			// Return the new object
			return myObj;
		}


		#endregion

		
		#region ToString

		/// <summary>
		/// Gets the XML String Representation
		/// </summary>
		/// <returns>The XML String Representation</returns>
		public override string ToString()
		{
			// Returns the Xml property, so ToString yields the object's XML form.
			return Xml;
		}
		#endregion


	}
	#endregion



}
