using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures {
  /// <summary>
  /// Awareness of the schema enumeration structure.
  /// Enumerations are typedefed groups of symbols prefixed with the @ character.
  /// Enumeration symbols have both a name and an integer value.
  /// </summary>
  public class AomEnumerationMap : Dictionary<string, AomEnumeration> {
    #region Constructors (1)

    /// <summary>
    /// Initializes a new instance of the AomEnumerationMap class.
    /// </summary>
    public AomEnumerationMap() {
    }
    #endregion Constructors
  }

}
