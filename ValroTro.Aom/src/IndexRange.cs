/*
 * An immutable inclusive pair of non-negative indices where First is never greater than Last; for
 * example (2,5) is accepted and (5,2) throws on "first".
 */
using System;

namespace ValroTro.Aom {
  public class IndexRange {

    #region Fields (2)

    public readonly int First;
    public readonly int Last;

    #endregion Fields

    #region Constructors (1)

    public IndexRange(int first, int last) {
      if (first < 0 || first > last) {
        throw new ArgumentOutOfRangeException(
          "first");
      }

      if (last < 0) {
        throw new ArgumentOutOfRangeException(
          "last");
      }

      First = first;
      Last = last;
    }

    #endregion Constructors
  }
}
