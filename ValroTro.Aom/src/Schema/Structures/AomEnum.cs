/*
 * Schema record of one enum member: its names, type name, value and a name/value property map
 * created empty.
 */
namespace ValroTro.Aom.Schema.Structures
{
	public class AomEnum
	{
		public string Name;
		public string FullyQualifiedName;
		public string FullyQualifiedTypeName;
		public object Value;
		public AomNameValuePairsMap Properties;

		public AomEnum()
		{
			Properties = new AomNameValuePairsMap();
		}
	}
}
