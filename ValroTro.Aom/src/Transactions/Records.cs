/*
 * A Record list with a parameterless constructor and no members of its own.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Transactions
{
    public class Records : List<Record>
    {
        public Records() {}
    }
}
