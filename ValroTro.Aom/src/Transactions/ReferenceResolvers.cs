/*
 * Names reference resolvers by string key; a duplicate Add throws ArgumentException.
 */
using System.Collections.Generic;

namespace ValroTro.Aom.Transactions
{
	public class ReferenceResolvers:System.Collections.Generic.Dictionary<string, ReferenceResolverBase> {}
}
