/*
 * Dictionary of string names to string values used for property lists in the schema; each name
 * appears once.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
    /// <summary>
    /// Map used to store name / value pairs in the hierarchy.
    /// </summary>
    public partial class AomNameValuePairsMap : Dictionary<string, string>
    {
        public AomNameValuePairsMap()
            : base()
        {
        }
    }
}
