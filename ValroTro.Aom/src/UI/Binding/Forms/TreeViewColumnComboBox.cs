/*
 * Static helpers that fill a DataGridViewComboBoxColumn from an enumeration in a schema. The
 * string helper lists each identifier's key and value; the integer helper walks the names of a
 * .NET enum type and pairs each schema description with the parsed enum value. Both check every
 * argument for null first, build a list of KeyValuePair items, then set the display and value
 * members before the data source.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;

namespace ValroTro.Aom.UI.Binding.Forms
{	
	public class TreeViewColumnComboBox
	{		
		#region static helper methods

        /// <summary>
        /// Binds a data source to a DataGridViewComboBoxColumn from a AomEnumeration definition in the schema.
        /// </summary>
        /// <param name="schema">The schema</param>
        /// <param name="enumerationSchemaName">The enumeration schema name to bind</param>
        /// <param name="comboColumn">The ComboBox Column</param>
        public static void BindDataSourceToStringEnumerationHelper(Definition schema, string enumerationSchemaName, System.Windows.Forms.DataGridViewComboBoxColumn comboColumn)
        {
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }

            if (enumerationSchemaName == null)
            {
                throw new ArgumentNullException("enumerationSchemaName");
            }

            if (comboColumn == null)
            {
                throw new ArgumentNullException("comboColumn");
            }

            AomEnumeration staticEnum;
            // TryGetValue makes a missing enumeration raise ArgumentOutOfRangeException rather
            // than KeyNotFoundException, with enumerationName as the reported parameter name.
            if (!schema.GetStaticSchema().Enumerations.TryGetValue(enumerationSchemaName, out staticEnum))
            {
                throw new ArgumentOutOfRangeException("enumerationName");
            }

            List<KeyValuePair<string, string>> listDataSource = new List<KeyValuePair<string, string>>();

            // Items follow the enumeration order of the Identifiers map; an enumeration with no
            // identifiers yields an empty list.
            foreach (KeyValuePair<string, AomEnumerationIdentifier> keyPair in staticEnum.Identifiers)
            {
                listDataSource.Add(new KeyValuePair<string, string>(keyPair.Key, keyPair.Value.Value));
            }

            // KeyValuePair exposes Key and Value properties, so the column shows each identifier's
            // Value text and stores its key in the cell; the members are set before DataSource so
            // binding uses them from the start.
            comboColumn.DisplayMember = "Value";
            comboColumn.ValueMember = "Key";
            comboColumn.DataSource = listDataSource;
        }

        /// <summary>
        /// Binds a data source to a DataGridViewComboBoxColumn from an integer built in type definition.
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="enumerationSchemaName"></param>
        /// <param name="enumType"></param>
        /// <param name="comboColumn"></param>
        public static void BindDataSourceToIntegerEnumerationHelper(Definition schema, string enumerationSchemaName, Type enumType, System.Windows.Forms.DataGridViewComboBoxColumn comboColumn)
        {
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }

            if (enumerationSchemaName == null)
            {
                throw new ArgumentNullException("enumerationSchemaName");
            }

            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            if (comboColumn == null)
            {
                throw new ArgumentNullException("comboColumn");
            }

            // get the enumeration definition from the schema
            AomEnumerationIdentifiersMap identifiers = schema.GetStaticSchema().Enumerations[enumerationSchemaName].Identifiers;

            // Names come in Enum.GetNames order; the schema lookup just before throws
            // KeyNotFoundException for a missing enumeration, unlike the TryGetValue check in the
            // string helper.
            string[] names = Enum.GetNames(enumType);
            List<KeyValuePair<string, object>> dataSource = new List<KeyValuePair<string, object>>();

            // use schema descriptions if they exist
            for (int i = 0; i < names.Length; i++)
            {
                string staticDataName = names[i];
                // Every name in enumType must also be an identifier key in the schema, or this
                // indexer throws KeyNotFoundException and nothing is bound.
                AomEnumerationIdentifier iden = identifiers[staticDataName];
                // For an enum with names A and B, the list becomes (description of A, A) and
                // (description of B, B), with each value boxed by Enum.Parse.
                dataSource.Add(new KeyValuePair<string, object>(iden.Description, Enum.Parse(enumType, staticDataName)));
            }

            // Here the schema description is shown and the enum value is stored in the cell, the
            // reverse of the string helper.
            comboColumn.DisplayMember = "Key";
            comboColumn.ValueMember = "Value";
            comboColumn.DataSource = dataSource;
        }

		#endregion
    }
}
