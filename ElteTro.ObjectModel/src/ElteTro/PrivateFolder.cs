/*
 * Holds one private folder setting as a schema-backed Aom object: a path, a sub-folder flag, a
 * read-only flag and an access mode. Each getter returns the value this instance has stored, in
 * m_attributes or m_enums, and otherwise falls back to the default in
 * ElteTroSchema.Definition.Static, throwing if the schema lacks it. Each setter works out the
 * old value the same way, raises OnChanging, stores the new value, then raises OnChanged and
 * OnPropertyChanged, inside a transaction when a TransactionManager is present. Outside code gets
 * instances through ManufactureInstance, which can build a configured subclass and always calls
 * Reset before returning.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;
using ValroTro.Aom.Transactions;
using System.Reflection;


using ElteTro.Schema;
using AomObject = ValroTro.Aom.Generic.AomObject;

namespace ElteTro 
{
    /// <summary>
    /// The FullyQualifiedName here is the same string that AomSchemaClassName returns below.
    /// </summary>
    [AomXmlClass(FullyQualifiedName="ElteTro.PrivateFolder")]
	public class PrivateFolder : AomObject 
	{
	
		/// <summary>
		/// Protected, so code outside the class and its subclasses must go through
		/// ManufactureInstance, which also runs Reset.
		/// </summary>
		protected PrivateFolder()
		{
		}

		/// <summary>
		/// Together with SubClassName, this picks a replacement type for ManufactureInstance. A
		/// plain PrivateFolder is built unless both are set and the name is non-empty. Both fields
		/// are static, so they affect every later call.
		/// </summary>
		public static Assembly SubClassAssembly = null;
		public static string SubClassName = null;
		public static PrivateFolder ManufactureInstance()
		{
			PrivateFolder instance = null;
			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				// The type is looked up by this name in SubClassAssembly, and its
				// ManufactureInstance is invoked with no target and no arguments. It must
				// therefore be static and parameterless, and it must return a PrivateFolder.
				Type type = SubClassAssembly.GetType(SubClassName, true);
				instance = type.InvokeMember(
					"ManufactureInstance", 
					BindingFlags.InvokeMethod,
					null,
					null,
					null) as PrivateFolder;
			}
			else
			{
				instance = new PrivateFolder();
			}
			// Reset runs on both paths, so every instance handed out starts from the state Reset
			// gives it, including one built by a subclass.
			instance.Reset();
			return instance;
		}

        /// <summary> 
        /// This property returns the Schema Name for this class from 
        /// the CoreSchema Defintion 
        /// </summary>
        [Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{
				return "ElteTro.PrivateFolder";
			}
        }

        /// <summary> 
        /// This property returns a Handle to the Hydra Schema Definition 
        /// </summary>
        [Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get
			{
				// All these classes share the one ElteTroSchema.Definition, which is also where
				// the getters below find their defaults.
				return ElteTroSchema.Definition;
			}
        }

        /// <summary>
        /// This property gets or sets the 'ElteTro.PrivateFolder.Path' attribute, 
        /// which has the description below:
        /// </summary>
        /// <remarks>
        /// Path
        /// </remarks>
        [AomXmlAttribute()]
		public string Path
		{
			get 
			{ 
				// If the value has been set by this client, 
				// then return a copy without asking the database.
				object output = null;
				// A stored value always wins over the default. The schema is consulted only when
				// the key "Path" is absent, so a Path explicitly set to null reads back as an
				// empty string through Convert.ToString, not as the schema default.
				if (m_attributes.TryGetValue("Path", out output))
				{
					return Convert.ToString(output);
				}
				// Hydra -1.1 Fix Attribute name is ElteTro.PrivateFolder.Path not
				// ElteTro.ElteTro.PrivateFolder.Path

				// Otherwise get the default from the schema.
				AomAttribute attr;
				// The schema is keyed by the full name, while m_attributes uses the short property
				// name.
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.PrivateFolder.Path", out attr))
				{
					return Convert.ToString(attr.Default);
				}
				throw new System.ApplicationException("ERROR: The attribute 'ElteTro.PrivateFolder.Path' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set 
			{
				// Get the old value and store the new value.
				object oldValue = null;
				AomAttribute attr;
				// If nothing is stored yet, the old value reported to listeners is the schema
				// default. If the schema also lacks the attribute, oldValue stays null instead of
				// throwing as the getter would.
				if (!m_attributes.TryGetValue("Path", out oldValue))
				{
					if (ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.PrivateFolder.Path", out attr))
					{
						oldValue = Convert.ToString(attr.Default);
					}
				}
				// The same args object, carrying the new and the old value, goes to both the
				// changing and the changed handlers.
				PropertyArgs args = new PropertyArgs(this, "Path", true, value, oldValue);
				// OnChanging runs before the value is stored, so if a handler throws, m_attributes
				// is untouched and no transaction is begun.
				OnChanging(this, args);
				m_attributes["Path"] = value;
				// With no TransactionManager, the changed events still fire, only without Begin
				// and Commit around them.
				Manager txnMgr = TransactionManager;
				try 
				{
					if (txnMgr != null)
					{
						txnMgr.BeginTransaction();
					}
					// The args Type is switched to Write before the changed notification; the
					// changing notification saw whatever Type the constructor set.
					args.Type = ValroTro.Aom.Events.Action.Write;
					OnChanged(this, args);
					OnPropertyChanged("Path");
					if (txnMgr != null)
					{
						txnMgr.Commit();
					}
				} 
				catch (Exception ex)
				{
					// A throw from the changed handlers or from Commit leads to Rollback, when a
					// manager exists, and then the exception is rethrown to the caller.
					if (txnMgr != null)
					{
						txnMgr.Rollback();
					}
					throw ex;
				}
			}
        }

        /// <summary>
        /// This property gets or sets the 'ElteTro.PrivateFolder.Recurse' attribute, 
        /// which has the description below:
        /// </summary>
        /// <remarks>
        /// Apply to all sub-folders
        /// </remarks>
        [AomXmlAttribute()]
		public bool Recurse
		{
			get 
			{ 
				// If the value has been set by this client, 
				// then return a copy without asking the database.
				object output = null;
				// This is the same two-step lookup as Path, with results converted by
				// Convert.ToBoolean.
				if (m_attributes.TryGetValue("Recurse", out output))
				{
					return Convert.ToBoolean(output);
				}
				// Hydra -1.1 Fix Attribute name is ElteTro.PrivateFolder.Recurse not
				// ElteTro.ElteTro.PrivateFolder.Recurse

				// Otherwise get the default from the schema.
				AomAttribute attr;
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.PrivateFolder.Recurse", out attr))
				{
					return Convert.ToBoolean(attr.Default);
				}
				throw new System.ApplicationException("ERROR: The attribute 'ElteTro.PrivateFolder.Recurse' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set 
			{
				// Get the old value and store the new value.
				object oldValue = null;
				AomAttribute attr;
				if (!m_attributes.TryGetValue("Recurse", out oldValue))
				{
					if (ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.PrivateFolder.Recurse", out attr))
					{
						// The default is converted to bool, so listeners see the same type for the
						// old value as for the new one.
						oldValue = Convert.ToBoolean(attr.Default);
					}
				}
				PropertyArgs args = new PropertyArgs(this, "Recurse", true, value, oldValue);
				OnChanging(this, args);
				m_attributes["Recurse"] = value;
				Manager txnMgr = TransactionManager;
				try 
				{
					if (txnMgr != null)
					{
						txnMgr.BeginTransaction();
					}
					args.Type = ValroTro.Aom.Events.Action.Write;
					OnChanged(this, args);
					OnPropertyChanged("Recurse");
					if (txnMgr != null)
					{
						txnMgr.Commit();
					}
				} 
				catch (Exception ex)
				{
					if (txnMgr != null)
					{
						txnMgr.Rollback();
					}
					throw ex;
				}
			}
        }

        /// <summary>
        /// This property gets or sets the 'ElteTro.PrivateFolder.ReadOnly' attribute, 
        /// which has the description below:
        /// </summary>
        /// <remarks>
        /// Read Only
        /// </remarks>
        [AomXmlAttribute()]
		public bool ReadOnly
		{
			get 
			{ 
				// If the value has been set by this client, 
				// then return a copy without asking the database.
				object output = null;
				if (m_attributes.TryGetValue("ReadOnly", out output))
				{
					return Convert.ToBoolean(output);
				}
				// Hydra -1.1 Fix Attribute name is ElteTro.PrivateFolder.ReadOnly not
				// ElteTro.ElteTro.PrivateFolder.ReadOnly

				// Otherwise get the default from the schema.
				AomAttribute attr;
				// The schema default is used only when ReadOnly has never been set on this
				// instance.
				if (ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.PrivateFolder.ReadOnly", out attr))
				{
					return Convert.ToBoolean(attr.Default);
				}
				throw new System.ApplicationException("ERROR: The attribute 'ElteTro.PrivateFolder.ReadOnly' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set 
			{
				// Get the old value and store the new value.
				object oldValue = null;
				AomAttribute attr;
				if (!m_attributes.TryGetValue("ReadOnly", out oldValue))
				{
					if (ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.PrivateFolder.ReadOnly", out attr))
					{
						oldValue = Convert.ToBoolean(attr.Default);
					}
				}
				PropertyArgs args = new PropertyArgs(this, "ReadOnly", true, value, oldValue);
				OnChanging(this, args);
				m_attributes["ReadOnly"] = value;
				Manager txnMgr = TransactionManager;
				try 
				{
					if (txnMgr != null)
					{
						txnMgr.BeginTransaction();
					}
					args.Type = ValroTro.Aom.Events.Action.Write;
					OnChanged(this, args);
					OnPropertyChanged("ReadOnly");
					if (txnMgr != null)
					{
						txnMgr.Commit();
					}
				} 
				catch (Exception ex)
				{
					if (txnMgr != null)
					{
						txnMgr.Rollback();
					}
					throw ex;
				}
			}
        }

        /// <summary>
        /// This property gets or sets the 'ElteTro.PrivateFolder.Access' attribute, 
        /// which has the description below:
        /// </summary>
        /// <remarks>
        /// Use
        /// </remarks>
        [AomXmlEnum(Type="Integer")]
		public PrivateFolderAccess Access
		{
			get 
			{ 
				object output = null;
				// Enum values live in m_enums, apart from m_attributes. They are read back by
				// parsing their string form: for a stored PrivateFolderAccess, ToString gives its
				// member name, which Enum.Parse maps back to the same member.
				if (m_enums.TryGetValue("Access", out output))
				{
					return (PrivateFolderAccess) Enum.Parse(Type.GetType("ElteTro.PrivateFolderAccess"), output.ToString());
				}
				// Hydra -1.1 Fix Attribute name is ElteTro.PrivateFolder.Access not
				// ElteTro.ElteTro.PrivateFolder.Access

				AomEnum attr;
				if (ElteTroSchema.Definition.Static.Enums.TryGetValue("ElteTro.PrivateFolder.Access", out attr))
				{
					// The enum default comes from attr.Value rather than a Default, parsed the
					// same way. Enum.Parse accepts either a member name or a numeric string here.
					return (PrivateFolderAccess) Enum.Parse(Type.GetType("ElteTro.PrivateFolderAccess"), attr.Value.ToString());
				}
				throw new System.ApplicationException("ERROR: The enum 'ElteTro.PrivateFolder.Access' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
			}
			set 
			{ 
				// Validation comes before any lookup, event or store. When IsValid rejects the
				// value, the exception lists AllowedValues and nothing changes.
				if (!PrivateFolderAccessHelpers.IsValid(value))
				{
					throw new ArgumentOutOfRangeException("value", "The 'value' parameter is invalid. It must be one of the following: " + PrivateFolderAccessHelpers.AllowedValues);
				}
				object oldValue = null;
				AomEnum attr;
				if (!m_enums.TryGetValue("Access", out oldValue))
				{
					if (ElteTroSchema.Definition.Static.Enums.TryGetValue("ElteTro.PrivateFolder.Access", out attr))
					{
						oldValue = (PrivateFolderAccess) Enum.Parse(Type.GetType("ElteTro.PrivateFolderAccess"), attr.Value.ToString());
					}
				}
				PropertyArgs args = new PropertyArgs(this, "Access", true, value, oldValue);
				OnChanging(this, args);
				m_enums["Access"] = value;
				Manager txnMgr = TransactionManager;
				try 
				{
					if (txnMgr != null)
					{
						txnMgr.BeginTransaction();
					}
					args.Type = ValroTro.Aom.Events.Action.Write;
					OnChanged(this, args);
					OnPropertyChanged("Access");
					if (txnMgr != null)
					{
						txnMgr.Commit();
					}
				} 
				catch (Exception ex)
				{
					if (txnMgr != null)
					{
						txnMgr.Rollback();
					}
					throw ex;
				}
			}
        }

        /// <summary>
        /// Returns the object's Xml serialization rather than a type name, so log and debugger
        /// output show the full XML.
        /// </summary>
        public override string ToString()
        {
            return this.Xml;
        } 
	} 
} 
