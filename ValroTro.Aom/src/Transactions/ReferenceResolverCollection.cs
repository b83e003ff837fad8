/*
 * A reference resolver of type Collection that also carries a name and a path.
 */
namespace ValroTro.Aom.Transactions
{
    public class ReferenceResolverCollection:ReferenceResolverBase
    {
        public string Name;

        public string Path;

        public ReferenceResolverCollection()
        {
            ReferenceResolverType = ReferenceResolverType.Collection;
        }

        /// <summary>
        /// The base constructor first sets the type to None, and this constructor then overwrites
        /// it.
        /// </summary>
        public ReferenceResolverCollection(string name, string path)
        {
            Name = name;
            Path = path;
            ReferenceResolverType = ReferenceResolverType.Collection;
        }
    }

}
