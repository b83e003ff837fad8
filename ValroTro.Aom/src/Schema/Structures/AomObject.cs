/*
 * Plain record of one contained object in a schema: its name, type names and qualified names.
 */
using ValroTro.Aom.Serialization;

namespace ValroTro.Aom.Schema.Structures
{
	public class AomObject
	{			
		public string Name;
		public string TypeNamespaceName;		
		public string TypeName;
		public string FullyQualifiedTypeName;
		public string FullyQualifiedName;
	}
}
