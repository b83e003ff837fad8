using System;

namespace ValroTro.Aom.BranchManagement.Attributes {

  /// <summary>
  /// Attribute signature signifying a public branch object
  /// </summary>
  public class AomProviderBranchAttribute : Attribute {

    #region Fields (2)

    /// <summary>
    /// The branch name on the agent
    /// </summary>
    public string BranchNameOnAgent;

    /// <summary>
    /// The branch's schema class name qualified by its namespace
    /// </summary>
    public string AomSchemaClassName;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    /// Initializes a new instance of the AomProviderBranchAttribute class.
    /// </summary>
    public AomProviderBranchAttribute() {
    }

    #endregion Constructors
  }
}
