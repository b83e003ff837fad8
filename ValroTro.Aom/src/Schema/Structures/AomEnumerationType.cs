/*
 * Kinds of schema enumeration values; Undefined is the default zero value.
 */
using System;

namespace ValroTro.Aom.Schema.Structures
{
	public enum AomEnumerationType
	{
		Undefined,
		String,
		Integer
	}
}
