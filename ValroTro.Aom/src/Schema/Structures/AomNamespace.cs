/*
 * Schema node for one namespace, holding its names plus maps of classes, child namespaces,
 * name/value properties and enumerations.
 */
namespace ValroTro.Aom.Schema.Structures
{
	public class AomNamespace
	{		
		public string Name;
		public string ParentNamespaceName;
		public string FullyQualifiedName;

		public AomClassMap				Classes;
		public AomNamespaceMap			Namespaces;
		public AomNameValuePairsMap		Properties;
		public AomEnumerationMap		Enumerations;
		
		/// <summary>
		/// Every map is created empty here, so readers never meet a null collection.
		/// </summary>
		public AomNamespace()
		{
			Classes		= new AomClassMap();
			Namespaces	= new AomNamespaceMap();
			Properties	= new AomNameValuePairsMap();
			Enumerations= new AomEnumerationMap();
		}
	}
}
