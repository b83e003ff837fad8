/*
 * A plain list of strings with no members of its own.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
    public class AomParameterList : List<string>
    {
        
    }
}
