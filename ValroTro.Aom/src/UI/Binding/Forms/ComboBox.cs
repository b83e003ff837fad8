/*
 * Static helpers that fill a Windows Forms ComboBox from an enumeration in a schema, working like
 * the grid-column helpers but also making the box a drop-down list. The string helper shows each
 * identifier's value and stores its key; the integer helper shows schema descriptions and stores
 * values of a .NET enum type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;


namespace ValroTro.Aom.UI.Binding.Forms
{	
	public class ComboBox
	{		
		#region static helper methods

        /// <summary>
        /// Binds a data source to a Combobox string enumeration listed in the schema
        /// </summary>
        /// <param name="schema">The schema</param>
        /// <param name="enumerationSchemaName">The schema name of the enummeration ... e.g. minuteEnum</param>
        /// <param name="comboBox">The combobox to bind the data source to</param>
		public static void BindDataSourceToStringEnumerationHelper(Definition schema, string enumerationSchemaName, System.Windows.Forms.ComboBox comboBox)
		{
			if(schema == null)
			{
				throw new ArgumentNullException("schema");
			}

			if(enumerationSchemaName == null)
			{
				throw new ArgumentNullException("enumerationSchemaName");
			}

            if (comboBox == null)
			{
				throw new ArgumentNullException("comboBox");
			}
			
			AomEnumeration staticEnum;
			// A missing enumeration raises ArgumentOutOfRangeException, with enumerationName as
			// the reported parameter name.
			if(!schema.GetStaticSchema().Enumerations.TryGetValue(enumerationSchemaName, out staticEnum))
			{
				throw new ArgumentOutOfRangeException("enumerationName");
			}

			List<KeyValuePair<string, string>> listDataSource = new List<KeyValuePair<string,string>>();

			// One item per identifier, in the map's enumeration order; no identifiers gives an
			// empty list.
			foreach(KeyValuePair<string, AomEnumerationIdentifier> keyPair in staticEnum.Identifiers)
			{
				listDataSource.Add(new KeyValuePair<string,string>(keyPair.Key, keyPair.Value.Value));
			}
			
			// DropDownList stops free typing, so the user can only pick a listed item.
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.DisplayMember = "Value";
			comboBox.ValueMember = "Key";
			// DataSource is set after DisplayMember and ValueMember, so binding uses those member
			// names from the start.
			comboBox.DataSource = listDataSource;
		}

        /// <summary>
        /// Binds a data source for the combobox based on an integer value set in the schema
        /// </summary>
        /// <param name="schema">The schema</param>
        /// <param name="enumerationSchemaName">The enumeration schema name</param>
        /// <param name="enumType">The enumeration Type</param>
        /// <param name="comboBox">The combobox</param>
        public static void BindDataSourceToIntegerEnumerationHelper
            (Definition schema, string enumerationSchemaName, System.Type enumType, System.Windows.Forms.ComboBox comboBox)
		{
			if(schema == null)
			{
				throw new ArgumentNullException("schema");
			}

			if(enumerationSchemaName == null)
			{
				throw new ArgumentNullException("enumerationSchemaName");
			}

			if(enumType == null)
			{
				throw new ArgumentNullException("enumType");
			}

			if(comboBox == null)
			{
				throw new ArgumentNullException("comboBox");
			}

			// get the enumeration definition from the schema
			AomEnumerationIdentifiersMap identifiers = schema.GetStaticSchema().Enumerations[enumerationSchemaName].Identifiers;
			
			// The schema lookup just before throws KeyNotFoundException for a missing enumeration,
			// unlike the string helper; names come in Enum.GetNames order.
			string[] names = Enum.GetNames(enumType);
			List<KeyValuePair<string, object>> dataSource = new List<KeyValuePair<string,object>>();
			
			// use schema descriptions if they exist
			for(int i=0; i<names.Length; i++)
			{
                string staticDataName = names[i];
                // Each enum name must exist as an identifier key; one missing name throws
                // KeyNotFoundException and nothing is bound.
                AomEnumerationIdentifier iden = identifiers[staticDataName];
				// Enum.Parse turns the name back into a boxed enum value, so SelectedValue gives
				// values of enumType.
				dataSource.Add(new KeyValuePair<string,object>(iden.Description, Enum.Parse(enumType, staticDataName)));
			}

			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.DisplayMember = "Key";
			comboBox.ValueMember = "Value";
			comboBox.DataSource = dataSource;
		}

		#endregion
	}
}
