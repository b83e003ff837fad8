/*
 * Holds the red, green and blue parts of a border colour as three byte attributes stored in
 * m_attributes under the keys R, G and B. Getters return the stored value converted to a byte,
 * fall back to the schema default under "ElteTro.BorderColor." plus the member name, and throw
 * ApplicationException when the schema has no such entry. Setters find the previous value, raise
 * the changing event and store the new byte. They then raise the changed events inside an optional
 * transaction, rolling back and rethrowing on failure. ManufactureInstance builds the object,
 * directly or through a configured subclass, and calls Reset before handing it out.
 */
#pragma warning disable 1591, 1573, 0105, 0168
// ******************************************************************
// Generated on: 27/06/2011 17:23:48
// Snapshot CVS info: $Revision: 1.196 $
// Auto-generated class for AomClass object "BorderColor"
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
	#region AomClass Class Definition - BorderColor
	
	/// <summary>
	/// Provides a strongly typed Object Model for a ElteTro border colour scheme
	/// </summary>
	[AomXmlClass(FullyQualifiedName="ElteTro.BorderColor")]
	public class BorderColor : AomObject
	{
		#region sub class properties and default name type fields
		/// <summary>
		/// Specifies which BorderColor sub class to load when ManufactureInstance is called.
		/// This can be set to null to restore default behaviour.
		/// </summary>
		public static System.Reflection.Assembly SubClassAssembly = null;

		/// <summary>
		/// Specifies which BorderColor sub class to load when ManufactureInstance is called.
		/// This can be set to null to restore default behaviour.
		/// </summary>
		public static string SubClassName = null;

		#endregion




		#region Constructors
		/// <summary>
		/// Protected Constructor, use ManufactureInstance factory method.
		/// </summary>
		protected BorderColor() : base() {}

		#endregion




		#region Members
		#region member : R


		/// <summary>
		/// Being a byte, R can only hold 0 through 255; callers converting from a wider integer
		/// must bring the value into that range before assigning.
		/// </summary>
		[AomXmlAttribute()]
		public byte R
		{
			get
			{	
				// return its value
				object o;
				// Convert.ToByte works on whatever object was stored: a boxed byte converts
				// directly, while a number outside 0 to 255 would throw OverflowException.
				if (m_attributes.TryGetValue("R", out o))
					return System.Convert.ToByte(o);

				// member is not set, return the schema default value if defined
				if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BorderColor.R"))
					return System.Convert.ToByte(ElteTroSchema.Definition.Static.Attributes["ElteTro.BorderColor.R"].Default);

				// else error
				throw new System.ApplicationException("ERROR: The attribute 'ElteTro.BorderColor.R' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				// Validate input as required
				if (value < 0 || value > 255)
					throw new ArgumentOutOfRangeException("value", "The value you specified for the R property is out of range. The range is 0...255 inclusive. ");

				// If the member is NOT set, the current 'value' is null - we need to test the 'get' with NO schema defaults defined
				// so we will get null instead of a default value. This is required for change events to work correctly...

				// get the current value
				object prevVal;
				// prevVal is the stored byte, else the schema default as a byte, else null. For
				// example, setting R = 200 on a fresh object with a schema default passes 200 as
				// the new value and that default as the previous one.
				if (!m_attributes.TryGetValue("R", out prevVal))
				{
					// we did not find it, is there a schema default?
					if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BorderColor.R"))
						prevVal = System.Convert.ToByte(ElteTroSchema.Definition.Static.Attributes["ElteTro.BorderColor.R"].Default);
				}

				// Raise changing event
				PropertyArgs args = new PropertyArgs(this, "R", true, value, prevVal);
				// OnChanging comes first, so a handler that throws leaves the colour unchanged.
				OnChanging(this, args);

				// Store the new value
				m_attributes["R"] = value;

				// Transactions
				Manager tm = TransactionManager;
				// The new value is stored before BeginTransaction; if OnChanged, OnPropertyChanged
				// or Commit throws, Rollback is called and the exception is thrown again.
				try
				{	
					if (tm != null)
						tm.BeginTransaction();

					// Raise Changed Event
					args.Type = ValroTro.Aom.Events.Action.Changed;
					// args is the same object given to OnChanging, now typed as Changed.
					OnChanged(this, args);
					OnPropertyChanged("R");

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

		#region member : G


		/// <summary>
		/// G follows the same pattern as R, with key "G" and schema key "ElteTro.BorderColor.G".
		/// </summary>
		[AomXmlAttribute()]
		public byte G
		{
			get
			{	
				// return its value
				object o;
				// Once G has been set, the stored byte is returned and the schema default is no
				// longer consulted.
				if (m_attributes.TryGetValue("G", out o))
					return System.Convert.ToByte(o);

				// member is not set, return the schema default value if defined
				if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BorderColor.G"))
					return System.Convert.ToByte(ElteTroSchema.Definition.Static.Attributes["ElteTro.BorderColor.G"].Default);

				// else error
				throw new System.ApplicationException("ERROR: The attribute 'ElteTro.BorderColor.G' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				// Validate input as required
				if (value < 0 || value > 255)
					throw new ArgumentOutOfRangeException("value", "The value you specified for the G property is out of range. The range is 0...255 inclusive. ");

				// If the member is NOT set, the current 'value' is null - we need to test the 'get' with NO schema defaults defined
				// so we will get null instead of a default value. This is required for change events to work correctly...

				// get the current value
				object prevVal;
				// Reading the previous value here does not go through the getter, so a missing
				// schema entry gives a null previous value instead of an exception.
				if (!m_attributes.TryGetValue("G", out prevVal))
				{
					// we did not find it, is there a schema default?
					if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BorderColor.G"))
						prevVal = System.Convert.ToByte(ElteTroSchema.Definition.Static.Attributes["ElteTro.BorderColor.G"].Default);
				}

				// Raise changing event
				PropertyArgs args = new PropertyArgs(this, "G", true, value, prevVal);
				OnChanging(this, args);

				// Store the new value
				m_attributes["G"] = value;

				// Transactions
				Manager tm = TransactionManager;
				try
				{	
					if (tm != null)
						tm.BeginTransaction();

					// Raise Changed Event
					args.Type = ValroTro.Aom.Events.Action.Changed;
					// Each channel raises its own events, so setting all three parts fires three
					// changing and three changed notifications, each in its own transaction.
					OnChanged(this, args);
					OnPropertyChanged("G");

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

		#region member : B


		/// <summary>
		/// B follows the same pattern, with key "B" and schema key "ElteTro.BorderColor.B".
		/// </summary>
		[AomXmlAttribute()]
		public byte B
		{
			get
			{	
				// return its value
				object o;
				if (m_attributes.TryGetValue("B", out o))
					return System.Convert.ToByte(o);

				// member is not set, return the schema default value if defined
				if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BorderColor.B"))
					return System.Convert.ToByte(ElteTroSchema.Definition.Static.Attributes["ElteTro.BorderColor.B"].Default);

				// else error
				throw new System.ApplicationException("ERROR: The attribute 'ElteTro.BorderColor.B' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set
			{
				// Validate input as required
				if (value < 0 || value > 255)
					throw new ArgumentOutOfRangeException("value", "The value you specified for the B property is out of range. The range is 0...255 inclusive. ");

				// If the member is NOT set, the current 'value' is null - we need to test the 'get' with NO schema defaults defined
				// so we will get null instead of a default value. This is required for change events to work correctly...

				// get the current value
				object prevVal;
				if (!m_attributes.TryGetValue("B", out prevVal))
				{
					// we did not find it, is there a schema default?
					if (ElteTroSchema.Definition.Static.Attributes.ContainsKey("ElteTro.BorderColor.B"))
						prevVal = System.Convert.ToByte(ElteTroSchema.Definition.Static.Attributes["ElteTro.BorderColor.B"].Default);
				}

				// Raise changing event
				PropertyArgs args = new PropertyArgs(this, "B", true, value, prevVal);
				OnChanging(this, args);

				// Store the new value
				m_attributes["B"] = value;

				// Transactions
				Manager tm = TransactionManager;
				// tm is read once per set; with no TransactionManager the events still fire, but
				// nothing is begun, committed or rolled back.
				try
				{	
					if (tm != null)
						tm.BeginTransaction();

					// Raise Changed Event
					args.Type = ValroTro.Aom.Events.Action.Changed;
					OnChanged(this, args);
					OnPropertyChanged("B");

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
				// Matches the FullyQualifiedName on the class attribute and the prefix of the
				// schema keys that R, G and B are read from.
				return "ElteTro.BorderColor";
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
		/// This is the only way you should create new BorderColor objects.
		/// By default this function will return a new instance of the BorderColor object.
		/// However by specifying a static subclass type to use in the properties then an instance of object is created from the specified type.
		/// </summary>
		/// <returns>A new BorderColor object</returns>
		public static BorderColor ManufactureInstance()
		{
			BorderColor myObj = null;

			// The subclass route needs both static fields set and a non-empty name; because they
			// are static, the choice holds for every later call.
			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);
				// Calls the named type's static ManufactureInstance with no arguments; a result
				// that is not a BorderColor leaves myObj null.
				myObj = t.InvokeMember("ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, null) as BorderColor;
				if (myObj == null)
				{
					// sub class does not support this method
				}
			}
			else
			{
				// Otherwise the protected constructor builds a plain BorderColor.
				myObj = new BorderColor();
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
			// Returns the Xml property, so the colour prints as its XML form.
			return Xml;
		}
		#endregion


	}
	#endregion



}
