/*
 * Extends the scheduled task with one extra setting, PID, which is read and written the same way
 * as the inherited attributes. A read takes the stored value first and the schema default
 * otherwise. A write raises OnChanging, stores the value, then raises OnChanged and
 * OnPropertyChanged inside an optional transaction. Its factory and sub-type statics hide
 * TaskBase's, so each class is configured and manufactured separately, and the schema class name
 * it reports replaces the base one.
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
using ElteTro.Tasks;
using Scheduling;
using Action = ValroTro.Aom.Events.Action;

namespace ElteTro.Tasks
{
	/// <summary>
	///	This is a concrete implementation for the Aom Container Node 'ElteTro.Tasks.SetUIProcessTask'.
	/// </summary>
	[AomXmlClass(FullyQualifiedName="ElteTro.Tasks.SetUIProcessTask")]
	public class SetUIProcessTask : Scheduling.TaskBase
	{

		#region "Implementation Specific"
		/// <summary>
		///	You can override this value to change the assembly in which to search for the sub type of this class e.g. 'AomSubClassAssembly = Assembly.GetExecutingAssembly();'.
		/// </summary>
		public static new System.Reflection.Assembly SubClassAssembly = null;
		/// <summary>
		///	You can override this value to change the sub type of this class e.g. 'AomSubClassName = "MyNamespace.SetUIProcessTask"'.
		/// </summary>
		public static new string SubClassName = null;
		/// <summary>
		///	You should never use this constructor. It's for use by the schema generator.
		/// </summary>
		protected SetUIProcessTask(): base()
		{
		}
		/// <summary>
		///	You can use this function on the AOM schema as a factory to provide you with an instance of this Aom Container Node.
		/// </summary>
		/// <returns>
		///	If a sub type is defined it will return the sub type otherwise an instance of this Aom Container Node is returned.
		/// </returns>
		public static new SetUIProcessTask ManufactureInstance()
		{
			SetUIProcessTask newObject = null;
			// Only this class's own statics are tested, so values assigned to
			// TaskBase.SubClassAssembly or TaskBase.SubClassName have no effect here. A configured
			// sub type must derive from SetUIProcessTask for the cast below to succeed.
			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{
				System.Type classType = SubClassAssembly.GetType(SubClassName, true);
				newObject = classType.InvokeMember("ManufactureInstance",System.Reflection.BindingFlags.InvokeMethod,null,null,null) as SetUIProcessTask;
				if (newObject == null)
				{
					// ERROR: Unable to create an instance your sub class!
				}
			}
			else
			{
				// The protected constructor chains to TaskBase's, and Reset below then runs on the
				// new object just as in the base factory.
				newObject = new SetUIProcessTask();
			}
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
			get { return "ElteTro.Tasks.SetUIProcessTask"; }
		}
		/// <summary>
		/// Returns the schema for this Container node.
		/// </summary>
		[Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			// The inherited property getters do not consult this override; they read their
			// defaults from the definition named in TaskBase, while PID reads from
			// Schema.ElteTroSchema.Definition as written here.
			get { return Schema.ElteTroSchema.Definition; }
		}
		#endregion

		#region "AomObject Attribute Properties"
		/// <summary>
		/// <para>
		/// PID:  This attribute represents the PID of the process you want to inject the NWPIEx.eltetro module into, 0 = all processes, and is only applicable when using the traditional injection method.
		/// </para>
		/// </summary>
		/// <returns>
		///	Returns the value of the attribute PID.  NOTE: If you set this be careful as the invariant action, Rollback, will only work if you have ActionTransactions enabled or if your ownwer object of this container node is 'AomObject'. If you are using your own owner you will need to implement a type of of undo handler in the AomInvariant.Rollback method.
		/// </returns>
		/// <remarks>
		/// <para>
		///	<b>PropertyImportance =</b> The importance of this field with regard to management consoles. This attribute controls the level ( client / server / recorder ) within the management console that you see this attribute.
		/// </para>
		///	<para>
		///	<b>HumanReadableName =</b> The commonly used name for this attribute. This is a location that is bound to management console "string" tables for localisation purposes.
		/// </para>
		/// </remarks>
		[AomXmlAttribute()]
 		public uint PID
		{
			get
			{
				object val;
				// Stored values go through Convert.ToUInt32, so a boxed int or numeric string also
				// reads back: the text "42" gives 42, while a negative number fails with
				// OverflowException.
				if (this.m_attributes.TryGetValue("PID", out val))
					return Convert.ToUInt32(val);
				AomAttribute attrib;
				// The default is converted the same way and not cached, so each read with nothing
				// stored repeats the lookup.
				if (Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Tasks.SetUIProcessTask.PID", out attrib))
					return Convert.ToUInt32(attrib.Default);
				else
				{
					throw new System.ApplicationException("ERROR: The attribute 'ElteTro.Tasks.SetUIProcessTask.PID' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. "+
														"This can only happen if there is a problem with the code generator or you have manually modified the code. ");
				}
			}			
			set
			{
				object originalValue;
				if (!this.m_attributes.TryGetValue("PID",out originalValue))
				{
					AomAttribute attrib;
					if (Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue("ElteTro.Tasks.SetUIProcessTask.PID", out attrib))
						originalValue = Convert.ToUInt32(attrib.Default);
				}
				PropertyArgs e = new PropertyArgs(this,"PID",true,value,originalValue);
				OnChanging(this,e);
				// Any uint is accepted, 0 included, and nothing here checks it against a running
				// process.
				this.m_attributes["PID"] = value;
				Manager trans = TransactionManager;
				try
				{
					if (trans != null)
						trans.BeginTransaction();
					e.Type = Action.Change;
					OnChanged(this,e);
					OnPropertyChanged("PID");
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
			// Returns the inherited Xml text, as TaskBase does.
			return Xml;
		}
		#endregion

	}
}
