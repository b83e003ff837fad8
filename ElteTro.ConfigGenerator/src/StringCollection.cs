/*
 * Plain ordered string list; the generator keeps its search roots here.
 */
namespace ElteTro.ConfigGenerator
{
    // Published as an internal class
    internal class StringCollection : System.Collections.ObjectModel.Collection<string>
    {
        public StringCollection()
        {

        }
    }
}
