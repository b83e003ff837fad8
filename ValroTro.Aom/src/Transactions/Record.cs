/*
 * Per-path record holding a stack of event arguments and a caller-owned Tag; the stack starts
 * empty.
 */
using ValroTro.Aom.Events;
using ValroTro.Aom.Schema.Structures;

namespace ValroTro.Aom.Transactions
{
    public class Record
    {
        public string       Path;
        public HistoryStack Events;
        public object       Tag;

        public Record()
        {
            Events = new HistoryStack();
        }
	}
}
