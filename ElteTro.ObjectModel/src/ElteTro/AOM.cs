/*
 * Defines three schema-backed model types: a file identity with a path and version bounds, a
 * string-keyed map of task execution contexts, and a statistics root holding a reset timestamp and
 * five child counter objects. Scalar properties keep their values in the inherited m_attributes
 * dictionary and fall back to the schema default when nothing is stored, while child objects live
 * in m_objects and are created on first read. Every setter follows the same order: raise
 * OnChanging, store the value, then inside an optional transaction raise OnChanged and
 * OnPropertyChanged and commit, rolling back and rethrowing if any of those steps throws.
 * Instances come from ManufactureInstance, which the static SubClassAssembly and SubClassName pair
 * can redirect to a derived type, and Reset is called before the instance is returned.
 */
#pragma warning disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Serialization.Attributes;

namespace ElteTro
{
	/// <summary>
	/// Identifies a file by Path, with SpecificVersion and a MinVersion and MaxVersion pair; the
	/// setters store whatever they are given and check no relation between the fields.
	/// </summary>
	[AomXmlClass(FullyQualifiedName="ElteTro.FileIdentity")]
	public class 
	FileIdentity
		: ValroTro.Aom.Generic.AomObject
	{
		/// <summary>
		/// Static, so it is shared by every caller of this type. Set it together with SubClassName
		/// before the first ManufactureInstance call to have a derived type built. If either one is
		/// null, or the name is empty, the base class is built instead.
		/// </summary>
		public static System.Reflection.Assembly SubClassAssembly = null;
		public static string SubClassName = null;

		/// <summary>
		/// Protected, so callers go through ManufactureInstance, which is where Reset is applied.
		/// </summary>
		protected FileIdentity() : base()
		{
			return ;
		}
		public
		static
		new
		FileIdentity
		ManufactureInstance()
		{
			FileIdentity instance = null;

			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);

				// Invokes the named type's ManufactureInstance with no target and no arguments, so
				// that method has to be static and parameterless; the as-cast leaves instance null
				// when the result is not a FileIdentity.
				instance = t.InvokeMember("ManufactureInstance",  BindingFlags.InvokeMethod, null, null, null) as FileIdentity;

				if (instance == null)
				{
				}
			}
			else
			{
				instance = new FileIdentity();
			}

			// Reset runs on both branches, including on an instance that a derived type's factory
			// returned.
			instance.Reset();
			return instance;
		}
		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{
				// Matches the FullyQualifiedName in the AomXmlClass attribute and the prefix of every
				// schema key this class looks up, such as "ElteTro.FileIdentity.Path".
				return "ElteTro.FileIdentity";
			}
		}
		[Category("Aom Schema Definition")]
		public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
		{
			get
			{
				// This is the definition whose Static.Attributes every getter and setter below
				// consults for defaults.
				return ElteTro.Schema.ElteTroSchema.Definition;
			}
		}
		
		[AomXmlAttribute]
		public 
			string
			Path
		{
			get
			{
				object value;
				
				// A stored value wins. The schema default is used only when the key is absent, and
				// a property missing from both makes the getter throw rather than return null.
				if (m_attributes.TryGetValue("Path", out value))
				{
					return Convert.ToString(value);
				}
				else
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.FileIdentity.Path", out attribute))
					{
						return Convert.ToString(attribute.Default);
					}		

					
					throw new ApplicationException("ERROR: The attribute 'ElteTro.FileIdentity.Path' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}
			set
			{
				object oldValue;

				// The old value reported in the event is the stored one, or else the schema
				// default. If neither exists, oldValue stays null from the failed TryGetValue, and
				// the setter carries on where the getter would throw.
				if (!(m_attributes.TryGetValue("Path", out oldValue)))
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.FileIdentity.Path", out attribute))
					{
						oldValue = Convert.ToString(attribute.Default);
					}
				}

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "Path", true, value, oldValue);
			
				// OnChanging fires before anything is stored, so a handler that throws here leaves
				// m_attributes unchanged and no transaction is started.
				base.OnChanging(this, args);

				// The value is written before the transaction begins, so it is already in
				// m_attributes when OnChanged handlers run.
				this.m_attributes["Path"] = value;
				// With a null TransactionManager, Begin, Commit and Rollback are all skipped, but
				// the change events still fire.
				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					// OnChanged receives the same args object that OnChanging saw, with its Type
					// now set to Action.New.
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("Path");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					// Rollback runs when OnChanged, OnPropertyChanged or Commit throws, and the
					// exception then goes back to the caller.
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}				
			}
		}
		[AomXmlAttribute]
		public 
			bool
			SpecificVersion
		{
			get
			{
				object value;
				
				// Convert.ToBoolean accepts a boxed bool or a string such as "True", so a value
				// held as text still reads back as a bool.
				if (m_attributes.TryGetValue("SpecificVersion", out value))
				{
					return Convert.ToBoolean(value);
				}
				else
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.FileIdentity.SpecificVersion", out attribute))
					{
						return Convert.ToBoolean(attribute.Default);
					}		

					
					throw new ApplicationException("ERROR: The attribute 'ElteTro.FileIdentity.SpecificVersion' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}
			set
			{
				object oldValue;

				if (!(m_attributes.TryGetValue("SpecificVersion", out oldValue)))
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.FileIdentity.SpecificVersion", out attribute))
					{
						oldValue = Convert.ToBoolean(attribute.Default);
					}
				}

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "SpecificVersion", true, value, oldValue);
			
				base.OnChanging(this, args);

				this.m_attributes["SpecificVersion"] = value;
				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("SpecificVersion");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}				
			}
		}

		[AomXmlAttribute]
		public 
			string
			MinVersion
		{
			get
			{
				object value;
				
				// Kept as a plain string, so no version parsing happens; any text is accepted and
				// returned as stored.
				if (m_attributes.TryGetValue("MinVersion", out value))
				{
					return Convert.ToString(value);
				}
				else
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.FileIdentity.MinVersion", out attribute))
					{
						return Convert.ToString(attribute.Default);
					}		

					
					throw new ApplicationException("ERROR: The attribute 'ElteTro.FileIdentity.MinVersion' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}
			set
			{
				object oldValue;

				if (!(m_attributes.TryGetValue("MinVersion", out oldValue)))
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.FileIdentity.MinVersion", out attribute))
					{
						oldValue = Convert.ToString(attribute.Default);
					}
				}

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "MinVersion", true, value, oldValue);
			
				base.OnChanging(this, args);

				this.m_attributes["MinVersion"] = value;
				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("MinVersion");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}				
			}
		}
		[AomXmlAttribute]
		public 
			string
			MaxVersion
		{
			get
			{
				object value;
				
				// Stored independently of MinVersion, so setting a MaxVersion below MinVersion
				// raises the normal events and no error.
				if (m_attributes.TryGetValue("MaxVersion", out value))
				{
					return Convert.ToString(value);
				}
				else
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.FileIdentity.MaxVersion", out attribute))
					{
						return Convert.ToString(attribute.Default);
					}		

					
					throw new ApplicationException("ERROR: The attribute 'ElteTro.FileIdentity.MaxVersion' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}
			set
			{
				object oldValue;

				if (!(m_attributes.TryGetValue("MaxVersion", out oldValue)))
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.FileIdentity.MaxVersion", out attribute))
					{
						oldValue = Convert.ToString(attribute.Default);
					}
				}

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "MaxVersion", true, value, oldValue);
			
				base.OnChanging(this, args);

				this.m_attributes["MaxVersion"] = value;
				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("MaxVersion");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}				
			}
		}

		public 
			override 
			string 
			ToString()
		{
			// Returns the inherited Xml, so printing or debugging the object serialises it in
			// full.
			return this.Xml;
		}

	}
}

namespace Scheduling
{
	/// <summary>
	/// A map of TaskExecutionContextBase entries with string keys; the default factory path makes
	/// key lookups case-insensitive.
	/// </summary>
	[AomXmlClass(FullyQualifiedName="Scheduling.TaskExecutionContextBaseDictionary")]
	public class 
	TaskExecutionContextBaseDictionary
		: ValroTro.Aom.Generic.AomMap<string, TaskExecutionContextBase>
	{
		public static System.Reflection.Assembly SubClassAssembly = null;
		public static string SubClassName = null;

		protected TaskExecutionContextBaseDictionary() : base()
		{
			// Both constructors set m_key to the same name, so a map built with a custom comparer
			// matches the default one in this respect.
			this.m_key = "TaskGuid";
		}
		/// <summary>
		/// A map built directly through this constructor gets no Reset call and no ArrayView;
		/// ManufactureInstance adds both.
		/// </summary>
		public	TaskExecutionContextBaseDictionary(IEqualityComparer<string> theComparer)
			: base (theComparer)
		{
			this.m_key = "TaskGuid";
		}
		public 
		static 
		new 
		TaskExecutionContextBaseDictionary		
		ManufactureInstance()
		{
			TaskExecutionContextBaseDictionary instance = null;

			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);
				// The subclass factory is handed a single false argument, so the target's
				// ManufactureInstance has to accept one bool.
				object[] customTypeCreationParameters = new object[1] { false };

				instance = t.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, customTypeCreationParameters) as TaskExecutionContextBaseDictionary;

				if (instance == null)
				{
				}
			}
			else
			{
				// InvariantCultureIgnoreCase makes "Task1" and "TASK1" the same key, whatever the
				// current culture is.
				instance = new TaskExecutionContextBaseDictionary(StringComparer.InvariantCultureIgnoreCase);
			}

			instance.Reset();
			// A fresh array view, manufactured with true, is attached after Reset on both
			// branches, so every map returned here carries its own view.
			instance.ArrayView = AomArray<TaskExecutionContextBase>.ManufactureInstance(true);

			return instance;
		}

		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{
				return "Scheduling.TaskExecutionContextBaseDictionary";
			}
		}
		[Category("Aom Schema Definition")]
		public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
		{
			get
			{
				return ElteTro.Schema.ElteTroSchema.Definition;
			}
		}
 		protected override string NextKey()
		{
			// Supplies the key for entries the map names itself, with a new value taken from
			// AomMapNamingServiceGuid on each call.
			return AomMapNamingServiceGuid.Next();
		}
		public override string ToString()
		{
			return this.Xml;
		}

	}
}

namespace ElteTro
{
	/// <summary>
	/// The root of the statistics tree: a reset timestamp plus five child counter objects, each
	/// kept in m_objects and subscribed to by this object.
	/// </summary>
	[AomXmlClass(FullyQualifiedName="ElteTro.WaveStats")]
	public class 
	WaveStats
		: ValroTro.Aom.Generic.AomObject
	{
		public static System.Reflection.Assembly SubClassAssembly = null;
		public static string SubClassName = null;

		protected WaveStats() : base()
		{
			return ;
		}
		public
		static
		new
		WaveStats
		ManufactureInstance()
		{
			WaveStats instance = null;

			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);

				instance = t.InvokeMember("ManufactureInstance",  BindingFlags.InvokeMethod, null, null, null) as WaveStats;

				if (instance == null)
				{
				}
			}
			else
			{
				instance = new WaveStats();
			}

			instance.Reset();
			return instance;
		}
		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{
				return "ElteTro.WaveStats";
			}
		}
		[Category("Aom Schema Definition")]
		public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
		{
			get
			{
				// Defaults for this class come from ElteTro.Schema.ElteTroSchema, and
				// LastResetTimeStamp consults that same definition.
				return ElteTro.Schema.ElteTroSchema.Definition;
			}
		}
		
		[AomXmlAttribute]
		public 
			ulong
			LastResetTimeStamp
		{
			get
			{
				object value;
				
				if (m_attributes.TryGetValue("LastResetTimeStamp", out value))
				{
					// Convert.ToUInt64 throws OverflowException for a stored or default value that
					// does not fit in ulong, such as -1.
					return Convert.ToUInt64(value);
				}
				else
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStats.LastResetTimeStamp", out attribute))
					{
						return Convert.ToUInt64(attribute.Default);
					}		

					
					throw new ApplicationException("ERROR: The attribute 'ElteTro.WaveStats.LastResetTimeStamp' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}
			set
			{
				object oldValue;

				if (!(m_attributes.TryGetValue("LastResetTimeStamp", out oldValue)))
				{
					ValroTro.Aom.Schema.Structures.AomAttribute attribute;

					if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.WaveStats.LastResetTimeStamp", out attribute))
					{
						oldValue = Convert.ToUInt64(attribute.Default);
					}
				}

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "LastResetTimeStamp", true, value, oldValue);
			
				base.OnChanging(this, args);

				this.m_attributes["LastResetTimeStamp"] = value;
				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("LastResetTimeStamp");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}				
			}
		}
		
		[AomXmlObjectAttribute]
		[Browsable(false)]
		public 
			WaveStatsFile
			Files
		{
			get
			{
				object value;
			
				// Reading never returns null. The first read manufactures an empty WaveStatsFile,
				// stores it and subscribes to it, without raising OnChanging or OnChanged.
				if (m_objects.TryGetValue("Files", out value))
				{
					return (WaveStatsFile) value;
				}
				else
				{
					WaveStatsFile newChild = WaveStatsFile.ManufactureInstance();
						
					m_objects["Files"] = newChild;
					this.SubscribeToChildObject("Files", newChild);

					return newChild;
				}
			}
			set
			{
				// An object that already has an owner is rejected before any event fires, so one
				// child instance cannot sit under two parents.
				if (value != null && value.IsOwned)
				{
					throw new ValroTro.Aom.AomObjectAlreadyOwnedException();
				}

				object oldValue;
				m_objects.TryGetValue("Files", out oldValue);

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "Files", true, value, oldValue);

				base.OnChanging(this, args);
 
				if (oldValue != null)
				{
					// The old child is unsubscribed before its slot is overwritten, so its later
					// changes no longer reach this object.
					this.UnsubscribeFromChildObject("Files");
				}				
				m_objects["Files"] = value;
				if (value == null)
				{
          // Assigning null removes the slot entirely, so the next read of Files builds a fresh
          // empty child instead of returning null.
          m_objects.Remove("Files");
				}

				if (value != null)
				{
					// The new child is subscribed only after it is stored, so the subscription and
					// the slot always refer to the same object.
					this.SubscribeToChildObject("Files", value);
				}

				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("Files");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}								 
			}
		}
		[AomXmlObjectAttribute]
		[Browsable(false)]
		public 
			WaveStatsRegistry
			Registry
		{
			get
			{
				object value;
			
				// Same lazy pattern as Files: a plain read adds a WaveStatsRegistry to m_objects,
				// and from then on it counts as present.
				if (m_objects.TryGetValue("Registry", out value))
				{
					return (WaveStatsRegistry) value;
				}
				else
				{
					WaveStatsRegistry newChild = WaveStatsRegistry.ManufactureInstance();
						
					m_objects["Registry"] = newChild;
					this.SubscribeToChildObject("Registry", newChild);

					return newChild;
				}
			}
			set
			{
				if (value != null && value.IsOwned)
				{
					throw new ValroTro.Aom.AomObjectAlreadyOwnedException();
				}

				object oldValue;
				m_objects.TryGetValue("Registry", out oldValue);

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "Registry", true, value, oldValue);

				base.OnChanging(this, args);
 
				if (oldValue != null)
				{
					this.UnsubscribeFromChildObject("Registry");
				}				
				m_objects["Registry"] = value;
				if (value == null)
				{
          // Example: setting Registry to null while a child is present unsubscribes that child,
          // raises events with the old child as oldValue and null as the new value, and leaves no
          // Registry entry.
          m_objects.Remove("Registry");
				}

				if (value != null)
				{
					this.SubscribeToChildObject("Registry", value);
				}

				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("Registry");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}								 
			}
		}
		[AomXmlObjectAttribute]
		[Browsable(false)]
		public 
			WaveStatsIPC
			IPC
		{
			get
			{
				object value;
			
				if (m_objects.TryGetValue("IPC", out value))
				{
					// This is a direct cast, so an object of another type stored under "IPC" makes
					// the read throw InvalidCastException.
					return (WaveStatsIPC) value;
				}
				else
				{
					WaveStatsIPC newChild = WaveStatsIPC.ManufactureInstance();
						
					m_objects["IPC"] = newChild;
					this.SubscribeToChildObject("IPC", newChild);

					return newChild;
				}
			}
			set
			{
				if (value != null && value.IsOwned)
				{
					throw new ValroTro.Aom.AomObjectAlreadyOwnedException();
				}

				object oldValue;
				m_objects.TryGetValue("IPC", out oldValue);

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "IPC", true, value, oldValue);

				base.OnChanging(this, args);
 
				if (oldValue != null)
				{
					this.UnsubscribeFromChildObject("IPC");
				}				
				m_objects["IPC"] = value;
				if (value == null)
				{
          m_objects.Remove("IPC");
				}

				if (value != null)
				{
					this.SubscribeToChildObject("IPC", value);
				}

				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("IPC");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}								 
			}
		}
		[AomXmlObjectAttribute]
		[Browsable(false)]
		public 
			WaveStatsProcesses
			Processes
		{
			get
			{
				object value;
			
				if (m_objects.TryGetValue("Processes", out value))
				{
					return (WaveStatsProcesses) value;
				}
				else
				{
					WaveStatsProcesses newChild = WaveStatsProcesses.ManufactureInstance();
						
					m_objects["Processes"] = newChild;
					this.SubscribeToChildObject("Processes", newChild);

					return newChild;
				}
			}
			set
			{
				if (value != null && value.IsOwned)
				{
					throw new ValroTro.Aom.AomObjectAlreadyOwnedException();
				}

				object oldValue;
				m_objects.TryGetValue("Processes", out oldValue);

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "Processes", true, value, oldValue);

				base.OnChanging(this, args);
 
				if (oldValue != null)
				{
					// oldValue is null when Processes was never read or set, and then nothing is
					// unsubscribed.
					this.UnsubscribeFromChildObject("Processes");
				}				
				m_objects["Processes"] = value;
				if (value == null)
				{
          m_objects.Remove("Processes");
				}

				if (value != null)
				{
					this.SubscribeToChildObject("Processes", value);
				}

				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("Processes");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}								 
			}
		}
		[AomXmlObjectAttribute]
		[Browsable(false)]
		public 
			WaveStatsKeyLoggers
			KeyLoggers
		{
			get
			{
				object value;
			
				if (m_objects.TryGetValue("KeyLoggers", out value))
				{
					return (WaveStatsKeyLoggers) value;
				}
				else
				{
					WaveStatsKeyLoggers newChild = WaveStatsKeyLoggers.ManufactureInstance();
						
					m_objects["KeyLoggers"] = newChild;
					this.SubscribeToChildObject("KeyLoggers", newChild);

					return newChild;
				}
			}
			set
			{
				if (value != null && value.IsOwned)
				{
					throw new ValroTro.Aom.AomObjectAlreadyOwnedException();
				}

				object oldValue;
				m_objects.TryGetValue("KeyLoggers", out oldValue);

				ValroTro.Aom.Events.PropertyArgs args = new ValroTro.Aom.Events.PropertyArgs(this, "KeyLoggers", true, value, oldValue);

				base.OnChanging(this, args);
 
				if (oldValue != null)
				{
					this.UnsubscribeFromChildObject("KeyLoggers");
				}				
				// Storing, removing on null and resubscribing all happen before the transaction
				// starts, so they have already taken place when a failing OnChanged triggers
				// Rollback.
				m_objects["KeyLoggers"] = value;
				if (value == null)
				{
          m_objects.Remove("KeyLoggers");
				}

				if (value != null)
				{
					this.SubscribeToChildObject("KeyLoggers", value);
				}

				ValroTro.Aom.Transactions.Manager manager = base.TransactionManager;
				try
				{
					if (manager != null)
					{
						manager.BeginTransaction();
					}
 
					args.Type = ValroTro.Aom.Events.Action.New;

					base.OnChanged(this, args);
					base.OnPropertyChanged("KeyLoggers");

					if (manager != null)
					{
						manager.Commit();
					}
				}
				catch (Exception exception)
				{
					if (manager != null)
					{
						manager.Rollback();
					}
 
					throw exception;
				}								 
			}
		}
		
		public 
			override 
			string 
			ToString()
		{
			// Serialises the whole tree, including every child that an earlier read created.
			return this.Xml;
		}
	}
}
