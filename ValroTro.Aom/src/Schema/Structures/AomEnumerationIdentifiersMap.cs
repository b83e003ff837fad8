/*
 * Dictionary from an enumeration identifier's name to its AomEnumerationIdentifier definition,
 * adding nothing to Dictionary's own behaviour.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
    /// <summary>
    /// Maps enumeration identifier names to their definitions.
    /// </summary>
    public class AomEnumerationIdentifiersMap : Dictionary<string, AomEnumerationIdentifier>
    {
        public AomEnumerationIdentifiersMap()
        {
        }
    }
}
