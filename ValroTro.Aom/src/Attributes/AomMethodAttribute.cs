/*
 * An attribute that marks a method with a Name string.
 */
using System;

namespace ValroTro.Aom.Attributes
{
	public class AomMethodAttribute:Attribute
	{
		public string     Name;
	}
}
