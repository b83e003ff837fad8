/*
 * Plain holder for a schema method's name, fully qualified name and parameters, kept both as a map
 * and a list that start empty.
 */
namespace ValroTro.Aom.Schema.Structures
{
	public class AomMethod
	{
		public AomMethod()
		{
			Parameters = new AomParameterMap();
			ParameterList = new AomParameterList();
		}

		public string Name;
		public string FullyQualifiedName;
		public AomParameterMap Parameters;
		public AomParameterList ParameterList;
	}
}
