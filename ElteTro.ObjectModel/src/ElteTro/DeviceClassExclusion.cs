/*
 * Defines the device-class exclusion object, an ExclusionBase with nothing of its own beyond its
 * schema name and definition. The constructor is protected, so instances come from
 * ManufactureInstance, which builds this class or a subclass found by reflection and then resets
 * the result. ToString returns the object's Xml.
 */
using System.Reflection;
using System.ComponentModel;

using ValroTro.Aom.Serialization.Attributes;

using ValroTro.Aom.Schema;

namespace ElteTro
{
	[AomXmlClass(FullyQualifiedName="ElteTro.DeviceClassExclusion")]

	public class DeviceClassExclusion : ExclusionBase
	{
		#region Sub-Class Capabilities

		/// <summary>
		/// Hidden with new, so a subclass chosen here affects only DeviceClassExclusion and no
		/// other exclusion type.
		/// </summary>
		public new static Assembly SubClassAssembly = null;
		public new static string SubClassName = null;

		protected DeviceClassExclusion()
		{}


		public new static DeviceClassExclusion ManufactureInstance()
		{
			DeviceClassExclusion instanceToCreate = null;

			if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
			{ 
				//Sub-Class of ElteTro.DeviceClassExclusion.SubClassName
				System.Type typeToCreate = SubClassAssembly.GetType(SubClassName, true);
				// The subclass factory is called with no arguments and must return a
				// DeviceClassExclusion, since the 'as' cast turns anything else into null.
				instanceToCreate = (typeToCreate.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null)) as DeviceClassExclusion;
			}
			else
			{
			//Instance of ElteTro.DeviceClassExclusion
				instanceToCreate = new DeviceClassExclusion();
			}

			// Reset runs on the instance from either branch, so both creation paths return an
			// object that has been through it.
			instanceToCreate.Reset();
			return instanceToCreate;
		}
		#endregion

		#region === Object Model Definition ================================================================

		///<inheritdoc />
		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get { return "ElteTro.DeviceClassExclusion"; }
		}

		///<inheritdoc />
		[Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get { return ElteTro.Schema.ElteTroSchema.Definition; }
		}

		#region === Properties =================================================================================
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
