/*
 * A base reference resolver holding a type field that starts as None; subclasses overwrite it in
 * their constructors.
 */
namespace ValroTro.Aom.Transactions
{
   	public class ReferenceResolverBase 
    {
        public ReferenceResolverType ReferenceResolverType;

        /// <summary>
        /// Instantiates a new instance of the ReferenceResolverBase type
        /// </summary>
        public ReferenceResolverBase()
		{
			ReferenceResolverType = ReferenceResolverType.None;
		}
	}
}
