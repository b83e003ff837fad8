/*
 * Stack of event arguments; Pop returns the most recently pushed one first.
 */
using System.Collections.Generic;
using ValroTro.Aom.Events;

namespace ValroTro.Aom.Transactions
{
    public class HistoryStack : Stack<AomEventArgsBase>
    {
    }
}
