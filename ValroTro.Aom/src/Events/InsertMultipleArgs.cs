/*
 * Event arguments for inserting several items at once: they carry the index string and the new
 * items, and describe both for diagnostics. The constructor always sets the type to
 * OnBeforeInsertMultiple, uses the source as the sender too, and does not store thePath.
 */
using System;
using System.Collections;

namespace ValroTro.Aom.Events {

  public class InsertMultipleArgs : AomEventArgsBase {

    #region Fields (2)

    public string Indices;
    public IList NewItems;

    #endregion Fields

    #region Constructors (1)

    public InsertMultipleArgs(AomObjectBase theSource, string thePath, bool propagate, string indices, IList newItems) {
      this.Indices = indices;
      this.Source = theSource;
      this.Sender = theSource;
      this.NewItems = newItems;
      this.Type = Action.OnBeforeInsertMultiple;
      this.Propagate = propagate;
    }

    #endregion Constructors

    #region Methods (1)

    // Public Methods (1) 

    public override string Description() {
      String result = "";
      result += base.Description();
      result += "Indices:  '" + Convert.ToString(this.Indices) + "'\r\n";
      result += "NewItems: '" + Convert.ToString(this.NewItems) + "'\r\n";
      return result;
    }

    #endregion Methods
  }
}
