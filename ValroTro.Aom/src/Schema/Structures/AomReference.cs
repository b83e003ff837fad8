/*
 * Plain record of one reference: its qualified name, type, name, resolver and attribute name.
 */
namespace ValroTro.Aom.Schema.Structures
{
	public class AomReference
	{		
		public string FullyQualifiedName;
		public string ReferenceType;
		public string ReferenceName;
		public string ReferenceResolver;
		public string AttributeName;
	}
}
