/*
 * Maps a lowercased executable file name to the catalogue application that owns it, recording
 * whether and where that file was found during a scan.
 */
using System.Collections.Generic;

namespace ElteTro.ConfigGenerator
{
    internal class Association
    {
        public DiscoverableApplication Application;
        public bool isFound;
        public string FullyQualifiedPath;

        public Association()
        {

        }
    }

    // Published as an internal class
    internal class FileAppAssociations : System.Collections.Generic.Dictionary<string, Association>
    {
        public FileAppAssociations()
        {

        }
    }
}
