/*
 * Event arguments for removing several items at once: they carry the index string and the removed
 * items, and describe both for diagnostics. The constructor always sets the type to
 * OnBeforeRemoveMultiple, uses the source as the sender too, and does not store thePath.
 */
using System;
using System.Collections;

namespace ValroTro.Aom.Events {

  public class RemoveMultipleArgs : AomEventArgsBase {

    #region Fields (2)

    public string Indices;
    public IList OldItems;

    #endregion Fields

    #region Constructors (1)

    public RemoveMultipleArgs(AomObjectBase theSource, string thePath, bool propagate, string indices, IList oldItems) {
      this.Indices = indices;
      this.Source = theSource;
      this.Sender = theSource;
      this.OldItems = oldItems;
      this.Type = Action.OnBeforeRemoveMultiple;
      this.Propagate = propagate;
    }

    #endregion Constructors

    #region Methods (1)

    // Public Methods (1) 

    public override string Description() {
      String result = "";
      result += base.Description();
      result += "Indices:  '" + Convert.ToString(this.Indices) + "'\r\n";
      result += "OldItems: '" + Convert.ToString(this.OldItems) + "'\r\n";
      return result;
    }

    #endregion Methods
  }
}
