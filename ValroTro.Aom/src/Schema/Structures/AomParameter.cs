/*
 * Describes one method parameter by its name, .NET type and schema type.
 */
namespace ValroTro.Aom.Schema.Structures
{
	public class AomParameter
	{
		public string Name;
		public string DotNetType;
		public string AomType;

		public AomParameter()
		{
		}
	}
}
