/*
 * Holds a discoverable folder's path, read-only flag and access level in the base object's
 * attribute and enum dictionaries, and falls back to the static schema's defaults for any value
 * never set. Each setter follows one order: find the previous value (stored or default), raise the
 * changing event, store the new value, then raise the changed and property-changed notifications
 * inside a transaction that commits on success and rolls back on failure. Instances come from
 * ManufactureInstance, which can hand creation to a subclass chosen at runtime, and every instance
 * is reset before it is returned.
 */
using System;

using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Transactions;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Events;
using System.Xml;
using System.Reflection;
using System.ComponentModel;
using Action = ValroTro.Aom.Events.Action;
using AomObject = ValroTro.Aom.Generic.AomObject;

namespace ElteTro
{
	[AomXmlClass(FullyQualifiedName = "ElteTro.DiscoverableFolder")]
	public class DiscoverableFolder : AomObject
	{
		// Custom manufacture code
		public static Assembly SubClassAssembly;
		public static string SubClassName;

		// Constructors
		protected DiscoverableFolder()
		{ }

		public static DiscoverableFolder ManufactureInstance()
		{
			DiscoverableFolder newobj = null;

			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				Type type = SubClassAssembly.GetType(SubClassName, true);
				// Calls the subclass's own static ManufactureInstance by reflection, with no
				// arguments, and casts the result; a result of another type becomes null.
				newobj = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as DiscoverableFolder;
			}
			else
			{
				newobj = new DiscoverableFolder();
			}
			// Both branches pass through Reset, so a subclass-built object is reset here even if
			// its own factory already reset it.
			newobj.Reset();
			return newobj;
		}


		// Schema defintions
		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get { return "ElteTro.DiscoverableFolder"; }
		}

		[Category("Aom Schema Definition")]
		public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
		{
			get { return ElteTro.Schema.ElteTroSchema.Definition; }
		}

		// Properties
				[AomXmlAttribute]
				public string Path
				{
					get
					{
						AomAttribute attr;
						object o;
						// A stored value wins; the schema default is used only when the key is
						// absent, and a missing schema entry as well is reported as an error.
						if (m_attributes.TryGetValue("Path", out o))
						{
							return Convert.ToString(o);
						}
						else if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.DiscoverableFolder.Path", out attr))
						{
							return Convert.ToString(attr.Default);
						}
						throw new ApplicationException("ERROR: The attribute 'ElteTro.DiscoverableFolder.Path' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
					}

					set
					{
						AomAttribute attr;
						object o;
						// The schema default stands in as the old value for the change event when
						// none is stored; if the schema has no entry either, the old value passed
						// on is null.
						if (!m_attributes.TryGetValue("Path", out o))
						{
							if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.DiscoverableFolder.Path", out attr))
							{
								o = Convert.ToString(attr.Default);
							}
						}

						// Listeners get both new and old values through these arguments, which are
						// later switched to Modified before the changed event.
						PropertyArgs args = new PropertyArgs(this, "Path", true, value, o);
						OnChanging(this, args);
						// The value is stored before the transaction begins, so the changed
						// notifications already see the new value.
						m_attributes["Path"] = value;
						Manager manager = TransactionManager;
						try
						{
							if (manager != null)
								manager.BeginTransaction();

							args.Type = Action.Modified;
							OnChanged(this, args);
							OnPropertyChanged("Path");
							if (manager != null)
								manager.Commit();
						}
						catch (Exception ex)
						{
							// Any exception from the changed handlers or the commit rolls the
							// transaction back and is thrown again to the caller.
							if (manager != null)
								manager.Rollback();
							throw ex;
						}
					}
				}

		// Properties
				[AomXmlAttribute]
				public bool MarkAsReadOnly
				{
					get
					{
						AomAttribute attr;
						object o;
						if (m_attributes.TryGetValue("MarkAsReadOnly", out o))
						{
							return Convert.ToBoolean(o);
						}
						else if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.DiscoverableFolder.MarkAsReadOnly", out attr))
						{
							return Convert.ToBoolean(attr.Default);
						}
						throw new ApplicationException("ERROR: The attribute 'ElteTro.DiscoverableFolder.MarkAsReadOnly' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
					}

					set
					{
						AomAttribute attr;
						object o;
						// Follows the same order as the Path setter, converting the default to
						// bool for the old value.
						if (!m_attributes.TryGetValue("MarkAsReadOnly", out o))
						{
							if (ElteTro.Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.DiscoverableFolder.MarkAsReadOnly", out attr))
							{
								o = Convert.ToBoolean(attr.Default);
							}
						}

						PropertyArgs args = new PropertyArgs(this, "MarkAsReadOnly", true, value, o);
						OnChanging(this, args);
						m_attributes["MarkAsReadOnly"] = value;
						Manager manager = TransactionManager;
						try
						{
							if (manager != null)
								manager.BeginTransaction();

							args.Type = Action.Modified;
							OnChanged(this, args);
							OnPropertyChanged("MarkAsReadOnly");
							if (manager != null)
								manager.Commit();
						}
						catch (Exception ex)
						{
							if (manager != null)
								manager.Rollback();
							throw ex;
						}
					}
				}

		// Enums
				[AomXmlEnum(Type = "Integer")]
				public PrivateFolderAccess Access
				{
					get
					{
						AomEnum schemaEnum;
						object o;
						if (m_enums.TryGetValue("Access", out o))
						{
							// The stored value is parsed from its text form, so either an enum
							// member name or a numeric string is accepted.
							return (PrivateFolderAccess)PrivateFolderAccess.Parse(typeof(PrivateFolderAccess), o.ToString());
						}
						else if (ElteTro.Schema.ElteTroSchema.Definition.Static.Enums.TryGetValue("ElteTro.DiscoverableFolder.Access", out schemaEnum))
						{
							return (PrivateFolderAccess)PrivateFolderAccess.Parse(typeof(PrivateFolderAccess), schemaEnum.Value.ToString());
						}
						throw new ApplicationException("ERROR: The enum 'ElteTro.DiscoverableFolder.Access' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. ");
					}

					set
					{
						// Rejects values outside the enum before any event is raised or any state
						// changes.
						if (!PrivateFolderAccessHelpers.IsValid(value))
						{
							throw new ArgumentOutOfRangeException("value", "The 'value' parameter is invalid. It must be one of the following: " + PrivateFolderAccessHelpers.AllowedValues);
						}

						AomEnum schemaEnum;
						object o;
						if (!m_enums.TryGetValue("Access", out o))
						{
							if (ElteTro.Schema.ElteTroSchema.Definition.Static.Enums.TryGetValue("ElteTro.DiscoverableFolder.Access", out schemaEnum))
							{
								o = (PrivateFolderAccess)PrivateFolderAccess.Parse(typeof(PrivateFolderAccess), schemaEnum.Value.ToString());
							}
						}

						PropertyArgs args = new PropertyArgs(this, "Access", true, value, o);
						OnChanging(this, args);
						// Kept in the enum dictionary rather than the attribute dictionary, so the
						// getter reads it back from there.
						m_enums["Access"] = value;
						Manager manager = TransactionManager;
						try
						{
							if (manager != null)
								manager.BeginTransaction();

							args.Type = Action.Modified;
							OnChanged(this, args);
							OnPropertyChanged("Access");
							if (manager != null)
								manager.Commit();
						}
						catch (Exception ex)
						{
							if (manager != null)
								manager.Rollback();
							throw ex;
						}
					}
				}

		// Methods
		public override string ToString()
		{
			// The text form of the object is its XML.
			return Xml;
		}
	}
}
