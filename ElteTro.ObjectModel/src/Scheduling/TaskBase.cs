/*
 * Stores a scheduled task's settings in AomObject's attribute and enum dictionaries and turns
 * every write into change notifications. Each getter reads the stored entry first. Otherwise it
 * falls back to the default registered under 'Scheduling.TaskBase.<name>' in the static part of
 * ElteTro.Schema.ElteTroSchema.Definition, and throws if that key is absent. Each setter works
 * out the old value the same way, raises OnChanging and stores the new value. It then raises
 * OnChanged and OnPropertyChanged, inside a transaction when TransactionManager is set. The
 * constructor is protected, so outside code gets instances from ManufactureInstance, which can
 * hand back a configured sub type.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;
using Scheduling;
using Action = ValroTro.Aom.Events.Action;
using AomObject = ValroTro.Aom.Generic.AomObject;

namespace Scheduling
{
	/// <summary>
	///	This is a concrete implementation for the Aom Container Node 'Scheduling.TaskBase'.
	/// </summary>
	[AomXmlClass(FullyQualifiedName="Scheduling.TaskBase")]
	public class TaskBase : AomObject
	{

		#region "Implementation Specific"
		/// <summary>
		///	You can override this value to change the assembly in which to search for the sub type of this class e.g. 'AomSubClassAssembly = Assembly.GetExecutingAssembly();'.
		/// </summary>
		public static System.Reflection.Assembly SubClassAssembly = null;
		/// <summary>
		///	You can override this value to change the sub type of this class e.g. 'AomSubClassName = "MyNamespace.TaskBase"'.
		/// </summary>
		public static string SubClassName = null;
		/// <summary>
		///	You should never use this constructor. It's for use by the schema generator.
		/// </summary>
		protected TaskBase(): base()
		{
		}
		/// <summary>
		///	You can use this function on the AOM schema as a factory to provide you with an instance of this Aom Container Node.
		/// </summary>
		/// <returns>
		///	If a sub type is defined it will return the sub type otherwise an instance of this Aom Container Node is returned.
		/// </returns>
		public static TaskBase ManufactureInstance()
		{
			TaskBase newObject = null;
			// The sub type path is taken only when both statics are set and the name is non-empty;
			// setting just one of them, or giving an empty name, falls through to a plain
			// TaskBase.
			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				// The name is resolved inside SubClassAssembly only, so it must be the type's full
				// name within that assembly, e.g. 'MyNamespace.TaskBase'.
				System.Type classType = SubClassAssembly.GetType(SubClassName);
				// Calls the sub type's own static, parameterless ManufactureInstance through
				// reflection (null target, no arguments) and casts the result with 'as', so that
				// factory must return something derived from TaskBase.
				newObject = (classType == null) ? null : classType.InvokeMember("ManufactureInstance",System.Reflection.BindingFlags.InvokeMethod,null,null,null) as TaskBase;
				if (newObject == null)
				{
					// ERROR: Unable to create an instance your sub class!
					throw new System.ApplicationException("ERROR: Unable to create an instance of the sub class '"+SubClassName+"' of 'Scheduling.TaskBase'. "+
														"Check that SubClassName names a type in SubClassAssembly whose ManufactureInstance returns a TaskBase. ");
				}
			}
			else
			{
				// Without a configured sub type the protected constructor is used directly.
				newObject = new TaskBase();
			}
			// Reset runs on whichever instance came back, including one already built by a sub
			// type's factory, before it reaches the caller.
			newObject.Reset();
			return newObject;
		}
		#endregion

		#region "AomObject Schema Definitions"
		/// <summary>
		/// Returns the class name of this Container node.
		/// </summary>
		[Category("Aom Schema Definition")]
		public override string	AomSchemaClassName
		{
			// This name matches the 'Scheduling.TaskBase' prefix of every schema lookup key below,
			// and derived classes override it again with their own name.
			get { return "Scheduling.TaskBase"; }
		}
		/// <summary>
		/// Returns the schema for this Container node.
		/// </summary>
		[Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			// The property getters and setters do not go through this override; they name
			// ElteTro.Schema.ElteTroSchema.Definition directly, so returning another
			// definition from a subclass does not change where TaskBase defaults come from.
			get { return ElteTro.Schema.ElteTroSchema.Definition; }
		}
		#endregion

		#region "AomObject Attribute Properties"
		/// <summary>
		/// <para>
		/// Identifier:  This attribute represents a identifier for this task
		/// </para>
		/// </summary>
		/// <returns>
		///	Returns the value of the attribute Identifier.  NOTE: If you set this be careful as the invariant action, Rollback, will only work if you have ActionTransactions enabled or if your ownwer object of this container node is 'AomObject'. If you are using your own owner you will need to implement a type of of undo handler in the AomInvariant.Rollback method.
		/// </returns>
		/// <remarks>
		/// <para>
		///	<b>PropertyImportance =</b>  The importance of this field with regard to management consoles. This attribute controls the level ( client / server / recorder ) within the management console that you see this attribute.
		/// </para>
		///	<para>
		///	<b>HumanReadableName =</b>  The commonly used name for this attribute. This is a location that is bound to management console "string" tables for localisation purposes.
		/// </para>
		/// </remarks>
		[AomXmlAttribute()]
 		public string Identifier
		{
			get
			{
				object val;
				// A stored entry wins and is cast straight to string, so only strings may be
				// stored under this key.
				if (this.m_attributes.TryGetValue("Identifier", out val))
					return (string)val;
				AomAttribute attrib;
				string def = "";
				// With nothing stored, the schema default is normalised through
				// CreateGUIDStringFromString and cached in m_attributes, so later reads return the
				// cached entry instead of repeating the lookup.
				if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.Identifier", out attrib))
				{
					ValroTro.Aom.Schema.GUID.CreateGUIDStringFromString(attrib.Default,out def);
					this.m_attributes["Identifier"] = def;
				}
				else
				{
					throw new System.ApplicationException("ERROR: The attribute 'Scheduling.TaskBase.Identifier' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. "+
														"This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
				return def;
			}			
			set
			{
				string newValue = null;
				// The incoming text is normalised the same way as the default, and this normalised
				// form, not value itself, is what gets stored and reported as the new value in the
				// event arguments.
				ValroTro.Aom.Schema.GUID.CreateGUIDStringFromString(value,out newValue);
				object originalValue;
				// If the getter has never run, the original value is the raw schema default and
				// not its normalised form, because this branch skips CreateGUIDStringFromString;
				// if the schema lacks the key too, originalValue stays null.
				if (!this.m_attributes.TryGetValue("Identifier",out originalValue))
				{
					AomAttribute attrib;
					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.Identifier", out attrib))
						originalValue = attrib.Default;
				}
				PropertyArgs e = new PropertyArgs(this,"Identifier",true,newValue,originalValue);
				// OnChanging runs before anything is stored and outside the try block, so an
				// exception from a changing handler leaves the old value in place and opens no
				// transaction.
				OnChanging(this,e);
				// The new value is written before the transaction begins, so OnChanged handlers
				// and property-changed listeners already read it back through the getter.
				this.m_attributes["Identifier"] = newValue;
				Manager trans = TransactionManager;
				try
				{
					// With no TransactionManager the change events still fire, only without Begin
					// and Commit around them.
					if (trans != null)
						trans.BeginTransaction();
					// The same PropertyArgs object handed to OnChanging is reused, now marked as a
					// completed Change.
					e.Type = Action.Change;
					OnChanged(this,e);
					OnPropertyChanged("Identifier");
					if (trans != null)
						trans.Commit();
				}
				catch (Exception ex)
				{
					// On failure the transaction is rolled back and the exception rethrown; the
					// dictionary entry written above is not restored by this method, only by
					// whatever the transaction manager undoes.
					if (trans != null)
						trans.Rollback();
					throw ex;
				}
			}
		}
		/// <summary>
		/// <para>
		/// Description:  This attribute represents a user friendly description, which is used to display to end users
		/// </para>
		/// </summary>
		/// <returns>
		///	Returns the value of the attribute Description.  NOTE: If you set this be careful as the invariant action, Rollback, will only work if you have ActionTransactions enabled or if your ownwer object of this container node is 'AomObject'. If you are using your own owner you will need to implement a type of of undo handler in the AomInvariant.Rollback method.
		/// </returns>
		/// <remarks>
		/// <para>
		///	<b>PropertyImportance =</b>  The importance of this field with regard to management consoles. This attribute controls the level ( client / server / recorder ) within the management console that you see this attribute.
		/// </para>
		///	<para>
		///	<b>HumanReadableName =</b>  The commonly used name for this attribute. This is a location that is bound to management console "string" tables for localisation purposes.
		/// </para>
		/// </remarks>
		[AomXmlAttribute()]
 		public string Description
		{
			get
			{
				object val;
				// Unlike Identifier, stored values go through Convert.ToString, so a non-string
				// entry is returned as text instead of causing a cast exception.
				if (this.m_attributes.TryGetValue("Description", out val))
					return Convert.ToString(val);
				AomAttribute attrib;
				// The default is returned without being cached, so each read with nothing stored
				// repeats the schema lookup, and the setter also rebuilds its original value from
				// the schema.
				if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.Description", out attrib))
					return Convert.ToString(attrib.Default);
				else
				{
					throw new System.ApplicationException("ERROR: The attribute 'Scheduling.TaskBase.Description' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. "+
														"This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}			
			set
			{
				object originalValue;
				if (!this.m_attributes.TryGetValue("Description",out originalValue))
				{
					AomAttribute attrib;
					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.Description", out attrib))
						originalValue = Convert.ToString(attrib.Default);
				}
				PropertyArgs e = new PropertyArgs(this,"Description",true,value,originalValue);
				OnChanging(this,e);
				// Stored exactly as passed, with no normalisation or checks.
				this.m_attributes["Description"] = value;
				Manager trans = TransactionManager;
				try
				{
					if (trans != null)
						trans.BeginTransaction();
					e.Type = Action.Change;
					OnChanged(this,e);
					OnPropertyChanged("Description");
					if (trans != null)
						trans.Commit();
				}
				catch (Exception ex)
				{
					if (trans != null)
						trans.Rollback();
					throw ex;
				}
			}
		}
		/// <summary>
		/// <para>
		/// FullyQualifiedUserName:  This attribute represents the "domain/user_name" combination of the user which will impersonate for the duration of this task, note if "All Users" then this attribute will not be displayed and this task will run as user NT AUTHORITY\SYSTEM
		/// </para>
		/// </summary>
		/// <returns>
		///	Returns the value of the attribute FullyQualifiedUserName.  NOTE: If you set this be careful as the invariant action, Rollback, will only work if you have ActionTransactions enabled or if your ownwer object of this container node is 'AomObject'. If you are using your own owner you will need to implement a type of of undo handler in the AomInvariant.Rollback method.
		/// </returns>
		/// <remarks>
		/// <para>
		///	<b>PropertyImportance =</b>  The importance of this field with regard to management consoles. This attribute controls the level ( client / server / recorder ) within the management console that you see this attribute.
		/// </para>
		///	<para>
		///	<b>HumanReadableName =</b>  The commonly used name for this attribute. This is a location that is bound to management console "string" tables for localisation purposes.
		/// </para>
		/// </remarks>
		[AomXmlAttribute()]
 		public string FullyQualifiedUserName
		{
			get
			{
				object val;
				// Reads follow the Description pattern: the stored entry converted to text,
				// otherwise the uncached schema default.
				if (this.m_attributes.TryGetValue("FullyQualifiedUserName", out val))
					return Convert.ToString(val);
				AomAttribute attrib;
				if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.FullyQualifiedUserName", out attrib))
					return Convert.ToString(attrib.Default);
				else
				{
					throw new System.ApplicationException("ERROR: The attribute 'Scheduling.TaskBase.FullyQualifiedUserName' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. "+
														"This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}			
			set
			{
				object originalValue;
				if (!this.m_attributes.TryGetValue("FullyQualifiedUserName",out originalValue))
				{
					AomAttribute attrib;
					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.FullyQualifiedUserName", out attrib))
						originalValue = Convert.ToString(attrib.Default);
				}
				PropertyArgs e = new PropertyArgs(this,"FullyQualifiedUserName",true,value,originalValue);
				OnChanging(this,e);
				// Stored exactly as passed; no domain or user-name format is checked here.
				this.m_attributes["FullyQualifiedUserName"] = value;
				Manager trans = TransactionManager;
				try
				{
					if (trans != null)
						trans.BeginTransaction();
					e.Type = Action.Change;
					OnChanged(this,e);
					OnPropertyChanged("FullyQualifiedUserName");
					if (trans != null)
						trans.Commit();
				}
				catch (Exception ex)
				{
					if (trans != null)
						trans.Rollback();
					throw ex;
				}
			}
		}
		/// <summary>
		/// <para>
		/// SchedulingTime:  This attribute represents when this task will actually start execution, or at whatever repetition this task was previously configured to do (has defaulted to 12:00:00.0000 only)
		/// </para>
		/// </summary>
		/// <returns>
		///	Returns the value of the attribute SchedulingTime.  NOTE: If you set this be careful as the invariant action, Rollback, will only work if you have ActionTransactions enabled or if your ownwer object of this container node is 'AomObject'. If you are using your own owner you will need to implement a type of of undo handler in the AomInvariant.Rollback method.
		/// </returns>
		/// <remarks>
		/// <para>
		///	<b>PropertyImportance =</b>  The importance of this field with regard to management consoles. This attribute controls the level ( client / server / recorder ) within the management console that you see this attribute.
		/// </para>
		///	<para>
		///	<b>HumanReadableName =</b>  The commonly used name for this attribute. This is a location that is bound to management console "string" tables for localisation purposes.
		/// </para>
		/// </remarks>
		[AomXmlAttribute()]
 		public DateTime SchedulingTime
		{
			get
			{
				object val;
				// A stored entry is unboxed directly as DateTime, so only DateTime values may sit
				// under this key.
				if (this.m_attributes.TryGetValue("SchedulingTime", out val))
					return (DateTime)val;
				AomAttribute attrib;
				if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.SchedulingTime", out attrib))
				{
					// The schema default is text parsed by AomDateTime.ReadTime and then cached,
					// so it is parsed once per instance.
					DateTime def = AomDateTime.ReadTime(attrib.Default);
					this.m_attributes["SchedulingTime"] = def;
					return def;
				}
				else
				{
					throw new System.ApplicationException("ERROR: The attribute 'Scheduling.TaskBase.SchedulingTime' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. "+
														"This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}			
			set
			{
				// Any Kind other than Utc is rejected before events fire: DateTime.Now (Local) or
				// a value built without a kind (Unspecified) both throw, while DateTime.UtcNow
				// passes.
				if (value.Kind != DateTimeKind.Utc)
				{
					throw new System.ArgumentException("ERROR: The DateTime (time) object passed in MUST be in UTC Time. ");
				}
				object originalValue;
				if (!this.m_attributes.TryGetValue("SchedulingTime",out originalValue))
				{
					AomAttribute attrib;
					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.SchedulingTime", out attrib))
						originalValue = AomDateTime.ReadTime(attrib.Default);
				}
				PropertyArgs e = new PropertyArgs(this,"SchedulingTime",true,value,originalValue);
				OnChanging(this,e);
				this.m_attributes["SchedulingTime"] = value;
				Manager trans = TransactionManager;
				try
				{
					if (trans != null)
						trans.BeginTransaction();
					e.Type = Action.Change;
					OnChanged(this,e);
					OnPropertyChanged("SchedulingTime");
					if (trans != null)
						trans.Commit();
				}
				catch (Exception ex)
				{
					if (trans != null)
						trans.Rollback();
					throw ex;
				}
			}
		}
		/// <summary>
		///	A string property of the <see cref="SchedulingTime">SchedulingTime</see> (<see cref="AomDateTime">AomDateTime</see>) property for display purposes only.
		/// </summary>
		public string SchedulingTimeAsString
		{
			get
			{
				// Reads go through the SchedulingTime getter, so with nothing stored this call
				// also caches the schema default.
				return AomDateTime.WriteTime(this.SchedulingTime);
			}
			set
			{
				// Parsed text is handed to the SchedulingTime setter, so the UTC check, the events
				// and the transaction all apply, and text that ReadTime turns into a non-UTC value
				// is rejected there.
				this.SchedulingTime = AomDateTime.ReadTime(value);
			}
		}
		/// <summary>
		/// <para>
		/// SchedulingDateTime:  This attribute represents when this task will actually start execution for the first and last time provided that we are outside this window when the task is set to 'email' then this value has no meaning. This is for recurring tasks only.
		/// </para>
		/// </summary>
		/// <returns>
		///	Returns the value of the attribute SchedulingDateTime.  NOTE: If you set this be careful as the invariant action, Rollback, will only work if you have ActionTransactions enabled or if your ownwer object of this container node is 'AomObject'. If you are using your own owner you will need to implement a type of of undo handler in the AomInvariant.Rollback method.
		/// </returns>
		/// <remarks>
		/// <para>
		///	<b>PropertyImportance =</b>  The importance of this field with regard to management consoles. This attribute controls the level ( client / server / recorder ) within the management console that you see this attribute.
		/// </para>
		///	<para>
		///	<b>HumanReadableName =</b>  The commonly used name for this attribute. This is a location that is bound to management console "string" tables for localisation purposes.
		/// </para>
		/// </remarks>
		[AomXmlAttribute()]
 		public DateTime SchedulingDateTime
		{
			get
			{
				object val;
				if (this.m_attributes.TryGetValue("SchedulingDateTime", out val))
					return (DateTime)val;
				AomAttribute attrib;
				if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.SchedulingDateTime", out attrib))
				{
					// Cached like SchedulingTime, except the default text is parsed with
					// ReadDateTime, the reader paired with WriteDateTime in
					// SchedulingDateTimeAsString.
					DateTime def = AomDateTime.ReadDateTime(attrib.Default);
					this.m_attributes["SchedulingDateTime"] = def;
					return def;
				}
				else
				{
					throw new System.ApplicationException("ERROR: The attribute 'Scheduling.TaskBase.SchedulingDateTime' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. "+
														"This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}			
			set
			{
				// Same UTC rule as SchedulingTime; the check runs before the original value is
				// looked up, so a rejected value raises no events.
				if (value.Kind != DateTimeKind.Utc)
				{
					throw new System.ArgumentException("ERROR: The DateTime object passed in MUST be in UTC Time. ");
				}
				object originalValue;
				if (!this.m_attributes.TryGetValue("SchedulingDateTime",out originalValue))
				{
					AomAttribute attrib;
					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("Scheduling.TaskBase.SchedulingDateTime", out attrib))
						originalValue = AomDateTime.ReadDateTime(attrib.Default);
				}
				PropertyArgs e = new PropertyArgs(this,"SchedulingDateTime",true,value,originalValue);
				OnChanging(this,e);
				this.m_attributes["SchedulingDateTime"] = value;
				Manager trans = TransactionManager;
				try
				{
					if (trans != null)
						trans.BeginTransaction();
					e.Type = Action.Change;
					OnChanged(this,e);
					OnPropertyChanged("SchedulingDateTime");
					if (trans != null)
						trans.Commit();
				}
				catch (Exception ex)
				{
					if (trans != null)
						trans.Rollback();
					throw ex;
				}
			}
		}
		/// <summary>
		///	A string property of the <see cref="SchedulingDateTime">SchedulingDateTime</see> (<see cref="AomDateTime">AomDateTime</see>) property for display purposes only.
		/// </summary>
		public string SchedulingDateTimeAsString
		{
			get
			{
				// Formats the current value, or the freshly cached default, with WriteDateTime.
				return AomDateTime.WriteDateTime(this.SchedulingDateTime);
			}
			set
			{
				// Text goes through ReadDateTime and then the SchedulingDateTime setter, so the
				// UTC check applies to the parsed result.
				this.SchedulingDateTime = AomDateTime.ReadDateTime(value);
			}
		}
		#endregion

		#region "AomObject Enum Properties"
		/// <summary>
		/// <para>
		/// SchedulingType:  This attribute represents is an enum describing what type of scheudle this task is. It affects the content of the SchedulingDateTime attribute
		/// </para>
		/// </summary>
		/// <returns>
		///	Returns the value of the attribute SchedulingType.  NOTE: If you set this be careful as the invariant action, Rollback, will only work if you have ActionTransactions enabled or if your ownwer object of this container node is 'AomObject'. If you are using your own owner you will need to implement a type of of undo handler in the AomInvariant.Rollback method.
		/// </returns>
		/// <remarks>
		/// <para>
		///	<b>PropertyImportance =</b> The importance of this field with regard to management consoles. This attribute controls the level ( client / server / recorder ) within the management console that you see this attribute.
		/// </para>
		///	<para>
		///	<b>HumanReadableName =</b> The commonly used name for this attribute. This is a location that is bound to management console "string" tables for localisation purposes.
		/// </para>
		/// </remarks>
		[AomXmlEnum(Type="Integer")]
		public SchedulingType SchedulingType
		{
			get
			{
				object val;
				// Enums live in m_enums, not m_attributes, and the stored value is parsed back
				// from its ToString text, so an enum value, its name or its number all work: a
				// stored integer 1 becomes the member whose value is 1. Type.GetType gets a name
				// without an assembly, so it resolves only if Scheduling.SchedulingType is defined
				// in this assembly.
				if (this.m_enums.TryGetValue("SchedulingType", out val))
					return (SchedulingType)Enum.Parse(Type.GetType("Scheduling.SchedulingType"), val.ToString());
				AomEnum enumVal;
				// The enum default is not cached, so the getter keeps consulting the schema until
				// a value is set.
				if (ElteTro.Schema.ElteTroSchema.Definition.Static.Enums.TryGetValue("Scheduling.TaskBase.SchedulingType", out enumVal))
					return (SchedulingType)Enum.Parse(Type.GetType("Scheduling.SchedulingType"),enumVal.Value.ToString());
				else
					throw new System.ApplicationException("ERROR: The enum 'Scheduling.TaskBase.SchedulingType' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. "+
														"This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}			
			set
			{
				// Validation comes first, so an integer cast to SchedulingType that IsValid
				// rejects throws ArgumentOutOfRangeException before any lookup, event or store.
				if (!SchedulingTypeHelpers.IsValid(value))
				{
					throw new System.ArgumentOutOfRangeException("value","The 'value' parameter is invalid. It must be one of the following: "+SchedulingTypeHelpers.AllowedValues);
				}
				object originalValue;
				if (!this.m_enums.TryGetValue("SchedulingType",out originalValue))
				{
					AomEnum enumVal;
					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Enums.TryGetValue("Scheduling.TaskBase.SchedulingType",out enumVal))
						originalValue = (SchedulingType)Enum.Parse(Type.GetType("Scheduling.SchedulingType"),enumVal.Value.ToString());
				}
				PropertyArgs e = new PropertyArgs(this,"SchedulingType",true,value,originalValue);
				OnChanging(this,e);
				// The enum value itself is stored, and the getter later parses it back through its
				// text.
				this.m_enums["SchedulingType"] = value;
				Manager trans = TransactionManager;
				try
				{
					if (trans != null)
						trans.BeginTransaction();
					e.Type = Action.Change;
					OnChanged(this,e);
					OnPropertyChanged("SchedulingType");
					if (trans != null)
						trans.Commit();
				}
				catch (Exception ex)
				{
					if (trans != null)
						trans.Rollback();
					throw ex;
				}
			}
		}
	
		#endregion

		#region "Overridden ToString method"
		/// <summary>
		///	The ToString method is overridden to provide access to the XML.  
		/// </summary>
		/// <returns>
		///	An XML string.
		/// </returns>
		/// <remarks>
		///	See <see cref="ValroTro.Aom.AomXmlSettings">AomXmlSettings</see> for XML output options.
		/// </remarks>
		public override string ToString()
		{
			// Returns the inherited Xml, so printing or formatting a task yields its serialised
			// form and not a type name.
			return Xml;
		}
		#endregion

	}
}
