/*
 * Holds the state of one run of a scheduled task as named values in two inherited dictionaries:
 * m_attributes for plain values and m_enums for the scheduling state. Each getter returns the
 * stored value if there is one, otherwise the default from the static schema tables of
 * Sc.Definition, and throws ApplicationException if the schema has no entry. Each setter checks
 * its input, works out the old value the same way, raises OnChanging, stores the new value, then
 * raises OnChanged and OnPropertyChanged inside a transaction when a TransactionManager exists.
 * Instances come from ManufactureInstance, which can build a configured subclass through
 * reflection and always calls Reset before returning.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;
using Action = ValroTro.Aom.Events.Action;
using Sc = ElteTro.Schema.ElteTroSchema;


namespace Scheduling {
#region TaskExecutionContextBase Class

/// <summary>
/// This class defines a Scheduling.TaskExecutionContextBase "object".
/// </summary>
[AomXmlClass(FullyQualifiedName = "Scheduling.TaskExecutionContextBase")]
[SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
public class TaskExecutionContextBase : ValroTro.Aom.Generic.AomObject {

	/// <summary>
	/// Protected so that outside code gets instances through ManufactureInstance, or through a
	/// subclass, rather than with new.
	/// </summary>
	protected TaskExecutionContextBase() {
    }


	// two public static objects used by ManufactureInstance() to create an instance of a subclass which is 
	// defined in AOM.config for this schema element
	public static System.Reflection.Assembly SubClassAssembly;
	/// <summary>
	/// These statics are shared by every caller in the process, so setting them changes what every
	/// later ManufactureInstance call builds. Both must be set, with a non-empty name, before the
	/// subclass path is taken.
	/// </summary>
	public static String SubClassName;



	/// <summary>
	/// When a subclass is configured, the subclass's own static ManufactureInstance does the
	/// construction. Either way, the object returned has had Reset called on it.
	/// </summary>
	public static TaskExecutionContextBase ManufactureInstance() {
		TaskExecutionContextBase newObject = null;
        
		// if no subclass has been specified, create an instance of this object, else create an instance of the subclass object
		if ((SubClassAssembly != null) && ((SubClassName != null) && (SubClassName.Length > 0))) {
			// Assembly.GetType returns null for a name it cannot find, so a wrong SubClassName
			// fails on the next line with a NullReferenceException.
			Type T = SubClassAssembly.GetType(SubClassName, true);
			// The "as" cast gives null if the invoked method returns something that is not a
			// TaskExecutionContextBase, and the Reset call below then throws.
			newObject = T.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as TaskExecutionContextBase;
		}
		else {
			newObject = new TaskExecutionContextBase();
		}
		// Reset runs on both paths, so even an object from the subclass factory is reset once more
		// here.
		newObject.Reset();
		return newObject;
	}


	/// <summary>
	/// This name is also the prefix of every schema key used below, for example
	/// "Scheduling.TaskExecutionContextBase.TaskGuid".
	/// </summary>
	[Category("Aom Schema Definition")]
	public override string AomSchemaClassName {
		get { return "Scheduling.TaskExecutionContextBase"; }
	}

	/// <summary>
	/// This is the same Sc.Definition whose Static tables supply every default in this class, so
	/// defaults and the reported schema always agree.
	/// </summary>
	[Category("Aom Schema Definition")]
	public override ValroTro.Aom.Schema.Definition AomSchemaDefinition {
		get { return Sc.Definition; }
	}


	/// <summary>
	/// Identifier of the task, kept as a string that has passed through
	/// GUID.CreateGUIDStringFromString both on write and when the default is first read.
	/// </summary>
	[AomXmlAttribute]
	public string TaskGuid {
		get {
			//
			// if there is a value defined dynamically then return it
			//
			object attrib;
			if(m_attributes.TryGetValue("TaskGuid", out attrib)) {
				return ((String)attrib); 
			}

			//
			// no dynamic value, is there a default for this element in the schema?
			//
			AomAttribute item;
			// Unlike the numeric, bool and string getters, this one caches the default. After the
			// first read the value counts as stored, and a later setter reports it as the old
			// value.
			if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.TaskGuid", out item)) {
				String val = null;
				GUID.CreateGUIDStringFromString(item.Default, out val);
				m_attributes["TaskGuid"] = val;
				return (val);
			} 
			else
				throw new ApplicationException("ERROR: The attribute 'Scheduling.TaskExecutionContextBase.TaskGuid' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				
		}


		set {
			// is the user passing in a valid Guide? if not make it so
			String strVal = null;
			// The caller's string is normalised before any notification, so handlers and the
			// dictionary only ever see strVal, never the raw input.
			GUID.CreateGUIDStringFromString(value, out strVal);
	
			// create args and raise notification events
			PropertyArgs args;

			object oldVal;
			// If nothing is stored and the schema has no entry, oldVal stays null, and the change
			// is reported with a null old value.
			if (!m_attributes.TryGetValue("TaskGuid", out oldVal)) {
				// the value isn't set so use the defaults from the schema
				AomAttribute item;
				if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.TaskGuid", out item)) {
					// The schema default is used as it is here, without normalisation, so the old
					// value in the notification can differ in form from what the getter would have
					// returned.
					oldVal = item.Default;
				}
			}
			args = new PropertyArgs(this, "TaskGuid", true, strVal, oldVal);
			// OnChanging fires before the store. If a handler throws, the dictionary still holds
			// the previous value and no transaction is started.
			OnChanging(this, args);
			// The value is stored before the transaction begins, so OnChanged handlers already
			// read the new value through the getter.
			m_attributes["TaskGuid"] = strVal;

			// The manager is read once so that Begin, Commit and Rollback all go to the same
			// object. With no manager, the events are raised with no transaction around them.
			ValroTro.Aom.Transactions.Manager mgr = TransactionManager;
			try {
				if (mgr != null) 
					mgr.BeginTransaction();
				args.Type = Action.Modified;
				OnChanged(this, args);
				OnPropertyChanged("TaskGuid");
				if (mgr != null) 
					mgr.Commit();
			}
			catch (Exception e) {
				// Rollback is called for any exception from the handlers, and the exception is
				// then thrown on to the caller of the setter.
				if (mgr != null) 
					mgr.Rollback();
				throw e;
			}
		}
	}


	/// <summary>
	/// Thread identifier of the task run. The getter does not cache the schema default, so an unset
	/// value is looked up in the schema on every read.
	/// </summary>
	[AomXmlAttribute]
	public uint TaskThreadIdentifier {
		get {
			//
			// if there is a value defined dynamically then return it
			//
			object attrib;
			if(m_attributes.TryGetValue("TaskThreadIdentifier", out attrib)) {
				// Convert.ToUInt32 also accepts a stored value of another numeric type or a
				// numeric string. A negative number or one above uint.MaxValue throws
				// OverflowException.
				return Convert.ToUInt32(attrib); 
			}

			//
			// no dynamic value, is there a default for this element in the schema?
			//
			AomAttribute item;
			if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.TaskThreadIdentifier", out item)) {
				return Convert.ToUInt32(item.Default);
			} 
			else
				throw new ApplicationException("ERROR: The attribute 'Scheduling.TaskExecutionContextBase.TaskThreadIdentifier' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				
		}


		set {
			// create our args and throw events
			PropertyArgs args;

			// grab previous value
			object oldVal;
			if (!m_attributes.TryGetValue("TaskThreadIdentifier", out oldVal)) {
				AomAttribute item;
				if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.TaskThreadIdentifier", out item)) {
					// The default is converted to uint here so that the old value has the same
					// type as the new one in PropertyArgs.
					oldVal = Convert.ToUInt32(item.Default);
				}
			}
			args = new PropertyArgs(this, "TaskThreadIdentifier", true, value, oldVal);
			OnChanging(this, args);
			m_attributes["TaskThreadIdentifier"] = value;

			ValroTro.Aom.Transactions.Manager mgr = TransactionManager;
			try {
				if (mgr != null) 
					mgr.BeginTransaction();
				args.Type = Action.Modified;
				OnChanged(this, args);
				OnPropertyChanged("TaskThreadIdentifier");
				if (mgr != null) 
					mgr.Commit();
			}
			catch (Exception e) {
				if (mgr != null) 
					mgr.Rollback();
				throw e;
			}
		}
	}


	/// <summary>
	/// Progress of the run as a whole percentage from 0 to 100.
	/// </summary>
	[AomXmlAttribute]
	public uint PercentCompleted {
		get {
			//
			// if there is a value defined dynamically then return it
			//
			object attrib;
			if(m_attributes.TryGetValue("PercentCompleted", out attrib)) {
				return Convert.ToUInt32(attrib); 
			}

			//
			// no dynamic value, is there a default for this element in the schema?
			//
			AomAttribute item;
			if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.PercentCompleted", out item)) {
				return Convert.ToUInt32(item.Default);
			} 
			else
				throw new ApplicationException("ERROR: The attribute 'Scheduling.TaskExecutionContextBase.PercentCompleted' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				
		}


		set {
			// test range (if any)
			if ((value < 0) || (value > 100)) {
				throw new ArgumentOutOfRangeException("value", "The value you specified for the PercentCompleted property is out of range. The range is 0...100 inclusive. ");
			}
			
			// create our args and throw events
			PropertyArgs args;

			// grab previous value
			object oldVal;
			if (!m_attributes.TryGetValue("PercentCompleted", out oldVal)) {
				AomAttribute item;
				if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.PercentCompleted", out item)) {
					oldVal = Convert.ToUInt32(item.Default);
				}
			}
			args = new PropertyArgs(this, "PercentCompleted", true, value, oldVal);
			OnChanging(this, args);
			m_attributes["PercentCompleted"] = value;

			ValroTro.Aom.Transactions.Manager mgr = TransactionManager;
			try {
				if (mgr != null) 
					mgr.BeginTransaction();
				args.Type = Action.Modified;
				OnChanged(this, args);
				OnPropertyChanged("PercentCompleted");
				if (mgr != null) 
					mgr.Commit();
			}
			catch (Exception e) {
				if (mgr != null) 
					mgr.Rollback();
				throw e;
			}
		}
	}


	/// <summary>
	/// Time the run started. Only UTC values are accepted by the setter.
	/// </summary>
	[AomXmlAttribute]
	public DateTime StartedDateTime {
		get {
			//
			// if there is a value defined dynamically then return it
			//
			object attrib;
			if(m_attributes.TryGetValue("StartedDateTime", out attrib)) {
				// A direct unboxing cast, so the stored object must be a DateTime, which the
				// setter guarantees. A value of another type put in m_attributes by other means
				// would throw InvalidCastException.
				return (DateTime) attrib; 
			}

			//
			// no dynamic value, is there a default for this element in the schema?
			//
			AomAttribute item;
			if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.StartedDateTime", out item)) {
				// The default string is parsed once and cached, so later reads and the setter's
				// old value use the stored DateTime.
				DateTime val = AomDateTime.ReadDateTime(item.Default);

				m_attributes["StartedDateTime"] = val;

				return (val);
			} 
			else
				throw new ApplicationException("ERROR: The attribute 'Scheduling.TaskExecutionContextBase.StartedDateTime' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				
		}


		//
		// Date-time internally is always represented in CORE_UTC format
		//
	
		set {
			// is the date-time UTC format (CORE_UTC)
			if (value.Kind != DateTimeKind.Utc) {
				// Only DateTimeKind.Utc passes. DateTime.Now (Local) and a DateTime built without
				// a kind (Unspecified) are both rejected and nothing is stored.
				throw new ArgumentException("ERROR: The DateTime object passed in MUST be in UTC Time. ");
			}
			
			// create args
			PropertyArgs args;

			// grab previous value
			object oldVal;
			if (!m_attributes.TryGetValue("StartedDateTime", out oldVal)) {
				// the value isn't set so use the defaults from the schema
				AomAttribute item;
				if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.StartedDateTime", out item)) {
					oldVal = AomDateTime.ReadDateTime(item.Default);
				}
			}
			args = new PropertyArgs(this, "StartedDateTime", true, value, oldVal);
			OnChanging(this, args);
			m_attributes["StartedDateTime"] = value;


			ValroTro.Aom.Transactions.Manager mgr = TransactionManager;
			try {
				if (mgr != null) 
					mgr.BeginTransaction();
				args.Type = Action.Modified;
				OnChanged(this, args);
				OnPropertyChanged("StartedDateTime");
				if (mgr != null) 
					mgr.Commit();
			}
			catch (Exception e) {
				if (mgr != null) 
					mgr.Rollback();
				throw e;
			}
		}
	}


	// this is a read/write property for the DateTime defined in the string version of the date (in CORE_UTC)
	// This property is used by the Aom equality comparer class. 
	public string StartedDateTimeAsString {
		get { 
			// Reading this with nothing stored goes through the StartedDateTime getter, so it also
			// caches the schema default.
			return (AomDateTime.WriteDateTime(this.StartedDateTime));
		}
		set { 
			// The parsed value goes through the UTC check of the StartedDateTime setter, so the
			// text must parse to a DateTimeKind.Utc value or the assignment throws
			// ArgumentException.
			this.StartedDateTime = AomDateTime.ReadDateTime(value);
		}
	}


	/// <summary>
	/// Time the run completed, with the same UTC rule and caching as StartedDateTime. The setter
	/// does not compare it with StartedDateTime, so an end time earlier than the start is stored as
	/// given.
	/// </summary>
	[AomXmlAttribute]
	public DateTime CompletedDateTime {
		get {
			//
			// if there is a value defined dynamically then return it
			//
			object attrib;
			if(m_attributes.TryGetValue("CompletedDateTime", out attrib)) {
				return (DateTime) attrib; 
			}

			//
			// no dynamic value, is there a default for this element in the schema?
			//
			AomAttribute item;
			if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.CompletedDateTime", out item)) {
				DateTime val = AomDateTime.ReadDateTime(item.Default);

				m_attributes["CompletedDateTime"] = val;

				return (val);
			} 
			else
				throw new ApplicationException("ERROR: The attribute 'Scheduling.TaskExecutionContextBase.CompletedDateTime' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				
		}


		//
		// Date-time internally is always represented in CORE_UTC format
		//
	
		set {
			// is the date-time UTC format (CORE_UTC)
			if (value.Kind != DateTimeKind.Utc) {
				throw new ArgumentException("ERROR: The DateTime object passed in MUST be in UTC Time. ");
			}
			
			// create args
			PropertyArgs args;

			// grab previous value
			object oldVal;
			if (!m_attributes.TryGetValue("CompletedDateTime", out oldVal)) {
				// the value isn't set so use the defaults from the schema
				AomAttribute item;
				if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.CompletedDateTime", out item)) {
					oldVal = AomDateTime.ReadDateTime(item.Default);
				}
			}
			args = new PropertyArgs(this, "CompletedDateTime", true, value, oldVal);
			OnChanging(this, args);
			m_attributes["CompletedDateTime"] = value;


			ValroTro.Aom.Transactions.Manager mgr = TransactionManager;
			try {
				if (mgr != null) 
					mgr.BeginTransaction();
				args.Type = Action.Modified;
				OnChanged(this, args);
				OnPropertyChanged("CompletedDateTime");
				if (mgr != null) 
					mgr.Commit();
			}
			catch (Exception e) {
				if (mgr != null) 
					mgr.Rollback();
				throw e;
			}
		}
	}


	// this is a read/write property for the DateTime defined in the string version of the date (in CORE_UTC)
	// This property is used by the Aom equality comparer class. 
	public string CompletedDateTimeAsString {
		get { 
			// Formats the current CompletedDateTime with AomDateTime.WriteDateTime, giving the
			// string form used for comparisons.
			return (AomDateTime.WriteDateTime(this.CompletedDateTime));
		}
		set { 
			// As with StartedDateTimeAsString, the parsed value must carry DateTimeKind.Utc or the
			// CompletedDateTime setter rejects it.
			this.CompletedDateTime = AomDateTime.ReadDateTime(value);
		}
	}


	/// <summary>
	/// Flag showing the run was cancelled. Setting it only stores the flag and raises events;
	/// nothing in this class acts on it.
	/// </summary>
	[AomXmlAttribute]
	public bool Cancelled {
		get {
			//
			// if there is a value defined dynamically then return it
			//
			object attrib;
			if(m_attributes.TryGetValue("Cancelled", out attrib)) {
				return Convert.ToBoolean(attrib); 
			}

			//
			// no dynamic value, is there a default for this element in the schema?
			//
			AomAttribute item;
			if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.Cancelled", out item)) {
				// Convert.ToBoolean of a string default accepts "True" or "False" in any letter
				// case, and throws FormatException for any other text.
				return Convert.ToBoolean(item.Default);
			} 
			else
				throw new ApplicationException("ERROR: The attribute 'Scheduling.TaskExecutionContextBase.Cancelled' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				
		}


		set {
			// create our args and throw events
			PropertyArgs args;

			// grab previous value
			object oldVal;
			if (!m_attributes.TryGetValue("Cancelled", out oldVal)) {
				AomAttribute item;
				if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.Cancelled", out item)) {
					oldVal = Convert.ToBoolean(item.Default);
				}
			}
			args = new PropertyArgs(this, "Cancelled", true, value, oldVal);
			OnChanging(this, args);
			m_attributes["Cancelled"] = value;

			ValroTro.Aom.Transactions.Manager mgr = TransactionManager;
			try {
				if (mgr != null) 
					mgr.BeginTransaction();
				args.Type = Action.Modified;
				OnChanged(this, args);
				OnPropertyChanged("Cancelled");
				if (mgr != null) 
					mgr.Commit();
			}
			catch (Exception e) {
				if (mgr != null) 
					mgr.Rollback();
				throw e;
			}
		}
	}


	/// <summary>
	/// Result text of the run. The setter accepts any string without checks and stores it as given.
	/// </summary>
	[AomXmlAttribute]
	public string Result {
		get {
			//
			// if there is a value defined dynamically then return it
			//
			object attrib;
			if(m_attributes.TryGetValue("Result", out attrib)) {
				return Convert.ToString(attrib); 
			}

			//
			// no dynamic value, is there a default for this element in the schema?
			//
			AomAttribute item;
			if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.Result", out item)) {
				return Convert.ToString(item.Default);
			} 
			else
				throw new ApplicationException("ERROR: The attribute 'Scheduling.TaskExecutionContextBase.Result' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				
		}


		set {
			// create our args and throw events
			PropertyArgs args;

			// grab previous value
			object oldVal;
			if (!m_attributes.TryGetValue("Result", out oldVal)) {
				AomAttribute item;
				if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.Result", out item)) {
					oldVal = Convert.ToString(item.Default);
				}
			}
			args = new PropertyArgs(this, "Result", true, value, oldVal);
			OnChanging(this, args);
			m_attributes["Result"] = value;

			ValroTro.Aom.Transactions.Manager mgr = TransactionManager;
			try {
				if (mgr != null) 
					mgr.BeginTransaction();
				args.Type = Action.Modified;
				OnChanged(this, args);
				OnPropertyChanged("Result");
				if (mgr != null) 
					mgr.Commit();
			}
			catch (Exception e) {
				if (mgr != null) 
					mgr.Rollback();
				throw e;
			}
		}
	}


	/// <summary>
	/// Error code of the run, stored as a uint with no range check. Any 32-bit value is kept.
	/// </summary>
	[AomXmlAttribute]
	public uint InternalHResult {
		get {
			//
			// if there is a value defined dynamically then return it
			//
			object attrib;
			if(m_attributes.TryGetValue("InternalHResult", out attrib)) {
				return Convert.ToUInt32(attrib); 
			}

			//
			// no dynamic value, is there a default for this element in the schema?
			//
			AomAttribute item;
			if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.InternalHResult", out item)) {
				return Convert.ToUInt32(item.Default);
			} 
			else
				throw new ApplicationException("ERROR: The attribute 'Scheduling.TaskExecutionContextBase.InternalHResult' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				
		}


		set {
			// create our args and throw events
			PropertyArgs args;

			// grab previous value
			object oldVal;
			if (!m_attributes.TryGetValue("InternalHResult", out oldVal)) {
				AomAttribute item;
				if (Sc.Definition.Static.Attributes.TryGetValue("Scheduling.TaskExecutionContextBase.InternalHResult", out item)) {
					oldVal = Convert.ToUInt32(item.Default);
				}
			}
			args = new PropertyArgs(this, "InternalHResult", true, value, oldVal);
			OnChanging(this, args);
			m_attributes["InternalHResult"] = value;

			ValroTro.Aom.Transactions.Manager mgr = TransactionManager;
			try {
				if (mgr != null) 
					mgr.BeginTransaction();
				args.Type = Action.Modified;
				OnChanged(this, args);
				OnPropertyChanged("InternalHResult");
				if (mgr != null) 
					mgr.Commit();
			}
			catch (Exception e) {
				if (mgr != null) 
					mgr.Rollback();
				throw e;
			}
		}
	}


	/// <summary>
	/// The scheduling state is kept in m_enums rather than m_attributes and is written as an
	/// integer in the Xml form.
	/// </summary>
	[AomXmlEnum(Type="Integer")]
	public SchedulingState TaskSchedulingState {
		get {
			//
			// if there is a value defined dynamically then return it
			//
			object attrib;
			if(m_enums.TryGetValue("TaskSchedulingState", out attrib)) {
				// Type.GetType with no assembly name only finds Scheduling.SchedulingState in this
				// assembly or mscorlib. The stored value is turned into text and parsed back,
				// case-sensitively, into the enum.
				return (SchedulingState)System.Enum.Parse(Type.GetType("Scheduling.SchedulingState"), attrib.ToString(), false); 
			}

			//
			// no dynamic value, is there a default for this element in the schema?
			//
			AomEnum item;
			if (Sc.Definition.Static.Enums.TryGetValue("Scheduling.TaskExecutionContextBase.TaskSchedulingState", out item)) {
				// Enum.Parse accepts either a member name or a numeric string, so the schema
				// default may be given in either form.
				return (SchedulingState)System.Enum.Parse(Type.GetType("Scheduling.SchedulingState"), item.Value.ToString(), false);
			} 
			else
				throw new ApplicationException("ERROR: The enum 'Scheduling.TaskExecutionContextBase.TaskSchedulingState' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				
		}


		set {
			// Values that fail SchedulingStateHelpers.IsValid are rejected before any event is
			// raised, and the message lists the allowed values.
			if (!SchedulingStateHelpers.IsValid(value)) {
				throw new ArgumentOutOfRangeException("value", "The 'value' parameter is invalid. It must be one of the following: " + SchedulingStateHelpers.AllowedValues);
			}
			// create our args and throw events
			PropertyArgs args;
			
			// grab previous value
			object oldVal;
			if (!m_enums.TryGetValue("TaskSchedulingState", out oldVal)) {
				AomEnum item;
				if (Sc.Definition.Static.Enums.TryGetValue("Scheduling.TaskExecutionContextBase.TaskSchedulingState", out item)) {
					oldVal = (SchedulingState)System.Enum.Parse(Type.GetType("Scheduling.SchedulingState"), item.Value.ToString(), false);
				}
			}
			args = new PropertyArgs(this, "TaskSchedulingState", true, value, oldVal);
			OnChanging(this, args);
			// Stored as the enum value itself. The getter turns it back into text and parses it on
			// every read.
			m_enums["TaskSchedulingState"] = value;

			ValroTro.Aom.Transactions.Manager mgr = TransactionManager;
			try {
				if (mgr != null) 
					mgr.BeginTransaction();
				args.Type = Action.Modified;
				OnChanged(this, args);
				OnPropertyChanged("TaskSchedulingState");
				if (mgr != null) 
					mgr.Commit();
			}
			catch (Exception e) {
				if (mgr != null) 
					mgr.Rollback();
				throw e;
			}
		}
	}


	// derived from object
	public override string ToString() {
		// Returns the Xml form of the whole object, so string formatting and debugger views show
		// the full serialised state rather than a short label.
		return this.Xml;
	}

}
#endregion

}
