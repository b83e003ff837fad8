/*
 * Maps name strings to value strings with the default case-sensitive comparer.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	public partial class AomNameValuePairsMap:System.Collections.Generic.Dictionary<string, string> {}
}
