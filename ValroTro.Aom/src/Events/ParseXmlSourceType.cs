/*
 * Where XML to be parsed comes from: a file, a string, or unspecified.
 */
using System;

namespace ValroTro.Aom.Events
{
	public enum ParseXmlSourceType
	{
		None,
		File,
		String
	}
}
