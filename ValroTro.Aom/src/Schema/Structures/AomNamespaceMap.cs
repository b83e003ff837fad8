/*
 * Maps string keys to AomNamespace objects; the indexer overwrites existing keys.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	public class AomNamespaceMap:System.Collections.Generic.Dictionary<string, AomNamespace> {}
}
