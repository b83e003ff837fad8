/*
 * Converts file paths to and from a portable form in which a known Windows shell folder is
 * replaced by a keyword in braces, such as {CSIDL_APPDATA}. The constructor registers each
 * supported folder id with its keyword in a dictionary keyed by id. Both conversion methods walk
 * that dictionary, ask the shell for each folder's current path through SHGetSpecialFolderPath,
 * and substitute in one direction or the other. At most one keyword is substituted or expanded per
 * call, and input with no match is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace ElteTro.Utility
{
    public class SpecialFolderHelper
    {
        /// <summary>
        /// Windows special folder ids.
        /// </summary>
        private const int CSIDL_DESKTOP = 0;

        private const int CSIDL_FAVORITES = 6;
        private const int CSIDL_FONTS = 20;

        private const int CSIDL_PERSONAL = 5;

        private const int CSIDL_PROGRAM_FILES = 38;

        private const int CSIDL_PROGRAMS = 2;

        private const int CSIDL_STARTUP = 7;

        private const int CSIDL_WINDOWS = 36;

        /// <summary>
        /// Shares the value 5 with CSIDL_PERSONAL, so both names denote the same shell folder; only
        /// this name is registered, which becomes the keyword written into normalized paths.
        /// </summary>
        private const int CSIDL_MYDOCUMENTS = 5;
        private const int CSIDL_COMMON_APPDATA = 35;
        private const int CSIDL_APPDATA = 26;
        private const int CSIDL_LOCAL_APPDATA = 28;
        private const int CSIDL_MYMUSIC = 13;
        private const int CSIDL_MYVIDEO = 14;
        private const int CSIDL_MYPICTURES = 39;
        private const int CSIDL_DESKTOPDIRECTORY = 16;
        private const int CSIDL_COMMON_DOCUMENTS = 46;
        private const int CSIDL_COMMON_VIDEO = 55;
        private const int CSIDL_COMMON_MUSIC = 53;
        private const int CSIDL_COMMON_PICTURES = 54;
        private const int CSIDL_COMMON_DESKTOPDIRECTORY = 25;
        private const int CSIDL_COMMON_TEMPLATES = 45;
        private const int CSIDL_COMMON_STARTMENU = 22;
        private const int CSIDL_COMMON_STARTUP = 24;
        private const int CSIDL_PROGRAM_FILES_COMMON = 43;
        private const int CSIDL_TEMPLATES = 21;
        private const int CSIDL_RECENT = 8;
        private const int CSIDL_SENDTO = 9;
        private const int CSIDL_STARTMENU = 11;
        private const int CSIDL_INTERNET_CACHE = 32;
        private const int CSIDL_COOKIES = 33;
        private const int CSIDL_HISTORY = 34;
        private const int CSIDL_PRINTHOOD = 27;
        private const int CSIDL_COMMON_FAVORITES = 31;

        /// <summary>
        /// A collection of eltetro known special folders.
        /// </summary>
        private KnownSpecialFolderDictionary _knownFolders;

        /// <summary>
        /// Shell interop that writes the folder's path into lpszPath for the given CSIDL id;
        /// passing 0 as fCreate asks the shell not to create a missing folder.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderPath")]
        private static extern int SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, int nFolder,
                                                        int fCreate);

        /// <summary>
        /// Create a known special folder dictionary.
        /// </summary>
        public SpecialFolderHelper()
        {
            // Keyed by CSIDL id, so Dictionary.Add would throw ArgumentException if an id were
            // registered twice. Each Name is the exact text placed between braces when normalizing
            // and searched for when expanding, so renaming an entry breaks expansion of paths
            // already stored under the old keyword.
            _knownFolders = new KnownSpecialFolderDictionary();
            _knownFolders.Add(CSIDL_WINDOWS, new KnownSpecialFolder(CSIDL_WINDOWS, "CSIDL_WINDOWS"));
            _knownFolders.Add(CSIDL_PROGRAM_FILES, new KnownSpecialFolder(CSIDL_PROGRAM_FILES, "CSIDL_PROGRAM_FILES"));
            _knownFolders.Add(CSIDL_COMMON_APPDATA,
                              new KnownSpecialFolder(CSIDL_COMMON_APPDATA, "CSIDL_COMMON_APPDATA"));
            _knownFolders.Add(CSIDL_APPDATA, new KnownSpecialFolder(CSIDL_APPDATA, "CSIDL_APPDATA"));
            _knownFolders.Add(CSIDL_LOCAL_APPDATA,
                              new KnownSpecialFolder(CSIDL_LOCAL_APPDATA, "CSIDL_LOCAL_APPDATA"));
            _knownFolders.Add(CSIDL_MYDOCUMENTS, new KnownSpecialFolder(CSIDL_MYDOCUMENTS, "CSIDL_MYDOCUMENTS"));
            _knownFolders.Add(CSIDL_MYMUSIC, new KnownSpecialFolder(CSIDL_MYMUSIC, "CSIDL_MYMUSIC"));
            _knownFolders.Add(CSIDL_MYVIDEO, new KnownSpecialFolder(CSIDL_MYVIDEO, "CSIDL_MYVIDEO"));
            _knownFolders.Add(CSIDL_MYPICTURES, new KnownSpecialFolder(CSIDL_MYPICTURES, "CSIDL_MYPICTURES"));
            _knownFolders.Add(CSIDL_DESKTOPDIRECTORY,
                              new KnownSpecialFolder(CSIDL_DESKTOPDIRECTORY, "CSIDL_DESKTOPDIRECTORY"));
            _knownFolders.Add(CSIDL_FAVORITES, new KnownSpecialFolder(CSIDL_FAVORITES, "CSIDL_FAVORITES"));
            _knownFolders.Add(CSIDL_COMMON_DOCUMENTS,
                              new KnownSpecialFolder(CSIDL_COMMON_DOCUMENTS, "CSIDL_COMMON_DOCUMENTS"));
            _knownFolders.Add(CSIDL_COMMON_VIDEO, new KnownSpecialFolder(CSIDL_COMMON_VIDEO, "CSIDL_COMMON_VIDEO"));
            _knownFolders.Add(CSIDL_COMMON_MUSIC, new KnownSpecialFolder(CSIDL_COMMON_MUSIC, "CSIDL_COMMON_MUSIC"));
            _knownFolders.Add(CSIDL_COMMON_PICTURES,
                              new KnownSpecialFolder(CSIDL_COMMON_PICTURES, "CSIDL_COMMON_PICTURES"));
            _knownFolders.Add(CSIDL_COMMON_DESKTOPDIRECTORY,
                              new KnownSpecialFolder(CSIDL_COMMON_DESKTOPDIRECTORY, "CSIDL_COMMON_DESKTOPDIRECTORY"));
            _knownFolders.Add(CSIDL_COMMON_TEMPLATES,
                              new KnownSpecialFolder(CSIDL_COMMON_TEMPLATES, "CSIDL_COMMON_TEMPLATES"));
            _knownFolders.Add(CSIDL_COMMON_STARTMENU,
                              new KnownSpecialFolder(CSIDL_COMMON_STARTMENU, "CSIDL_COMMON_STARTMENU"));
            _knownFolders.Add(CSIDL_COMMON_STARTUP,
                              new KnownSpecialFolder(CSIDL_COMMON_STARTUP, "CSIDL_COMMON_STARTUP"));
            _knownFolders.Add(CSIDL_PROGRAM_FILES_COMMON,
                              new KnownSpecialFolder(CSIDL_PROGRAM_FILES_COMMON, "CSIDL_PROGRAM_FILES_COMMON"));
            _knownFolders.Add(CSIDL_TEMPLATES, new KnownSpecialFolder(CSIDL_TEMPLATES, "CSIDL_TEMPLATES"));
            _knownFolders.Add(CSIDL_RECENT, new KnownSpecialFolder(CSIDL_RECENT, "CSIDL_RECENT"));
            _knownFolders.Add(CSIDL_SENDTO, new KnownSpecialFolder(CSIDL_SENDTO, "CSIDL_SENDTO"));
            _knownFolders.Add(CSIDL_STARTMENU, new KnownSpecialFolder(CSIDL_STARTMENU, "CSIDL_STARTMENU"));
            _knownFolders.Add(CSIDL_STARTUP, new KnownSpecialFolder(CSIDL_STARTUP, "CSIDL_STARTUP"));
            _knownFolders.Add(CSIDL_INTERNET_CACHE,
                              new KnownSpecialFolder(CSIDL_INTERNET_CACHE, "CSIDL_INTERNET_CACHE"));
            _knownFolders.Add(CSIDL_COOKIES, new KnownSpecialFolder(CSIDL_COOKIES, "CSIDL_COOKIES"));
            _knownFolders.Add(CSIDL_HISTORY, new KnownSpecialFolder(CSIDL_HISTORY, "CSIDL_HISTORY"));
            _knownFolders.Add(CSIDL_PRINTHOOD, new KnownSpecialFolder(CSIDL_PRINTHOOD, "CSIDL_PRINTHOOD"));
            _knownFolders.Add(CSIDL_COMMON_FAVORITES,
                              new KnownSpecialFolder(CSIDL_COMMON_FAVORITES, "CSIDL_COMMON_FAVORITES"));
        }

        /// <summary>
        /// Get the special folder's path.
        /// </summary>
        private string GetSpecialFolderPath(int folderCSIDL)
        {
            // The CSIDL ids are Environment.SpecialFolder values; an id that enum lacks has no path
            // here, and callers treat an empty string as 'no path for this folder'.
            if (!Enum.IsDefined(typeof(Environment.SpecialFolder), folderCSIDL))
                return "";
            return Environment.GetFolderPath((Environment.SpecialFolder)folderCSIDL);
        }

        /// <summary>
        /// Convert a path to a normalized form by replacing common directories with
        /// substitution keywords. For example, the user part of:
        /// 
        /// C:\Documents and Settings\User\My Documents\Project
        /// 
        /// would be converted to:
        /// 
        /// {CSIDL_MYDOCUMENTS}\project
        /// 
        ///  When converting a replacement is made only if the special folder has a
        /// path and the lower-cased path contains it.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>
        /// A path with any known special folders replaced with there keyword.
        /// </returns>
        public string ConvertPathToNormalized(string path)
        {
            // Lower-cased so that matching against the lower-cased folder paths below ignores
            // case; when a replacement happens, the whole returned path is therefore lower case.
            string result = path.ToLower();

            // Replace specials with our convention
            foreach (KeyValuePair<int, KnownSpecialFolder> folder in _knownFolders)
            {
                KnownSpecialFolder specialFolder = folder.Value;
                // Each folder's path is requested from the shell on every call and is not cached
                // between calls.
                string specialFolderPath = GetSpecialFolderPath(specialFolder.Id).ToLower();

                // Skipping empty paths is required because string.Contains("") is true for every
                // string, so an empty path would match any input.
                if (string.IsNullOrEmpty(specialFolderPath))
                    continue;

                // Matches the folder path anywhere in the string, not only as a prefix, and
                // returns on the first folder that matches in dictionary enumeration order. For
                // example, with program files at C:\Program Files, input C:\Program
                // Files\App\A.ini becomes c:\program files\app\a.ini and then
                // {CSIDL_PROGRAM_FILES}\app\a.ini. Replace substitutes every occurrence of that
                // folder path.
                if (result.Contains(specialFolderPath))
                {
                    return result.Replace(specialFolderPath, "{" + specialFolder.Name + "}");
                }
            }

            // No registered folder matched, so the caller gets the original string with its case
            // preserved rather than the lower-cased copy.
            return path;
        }

        /// <summary>
        /// Convert a normalized path to an expanded form by replacing our keyword with
        /// correct value for the special folder. For example, if CSIDL_PROGRAM_FILES has the
        /// value "C:\Program Files" then expanding
        /// 
        /// {CSIDL_PROGRAM_FILES}\Some App\MyFile.ini
        /// 
        /// would result in
        /// 
        /// C:\Program Files\Some App\MyFile.ini
        /// </summary>
        public string ConvertNormalizedToPath(string normalizedPath)
        {
            foreach (KeyValuePair<int, KnownSpecialFolder> folder in _knownFolders)
            {
                KnownSpecialFolder specialFolder = folder.Value;

                // Ordinal, case-sensitive test for the braced keyword; because keywords are
                // written exactly as registered, a keyword whose case was changed is not
                // recognised.
                if (normalizedPath.Contains("{" + specialFolder.Name + "}"))
                {
                    // The shell is queried only for a keyword that is actually present in the
                    // input.
                    string specialFolderPath = GetSpecialFolderPath(specialFolder.Id);

                    // When this machine has no path for the folder, the keyword is left in place
                    // and the search moves on to the next folder; if none succeeds, the input is
                    // returned as given.
                    if (string.IsNullOrEmpty(specialFolderPath))
                        continue;

                    // Every occurrence of the keyword is replaced with the shell's path in its own
                    // case. For example, {CSIDL_PROGRAM_FILES}\Some App\MyFile.ini with program
                    // files at C:\Program Files yields C:\Program Files\Some App\MyFile.ini.
                    return normalizedPath.Replace("{" + specialFolder.Name + "}", specialFolderPath);
                }
            }

            return normalizedPath;
        }
    }

    /// <summary>
    /// Pairs a shell folder id with the keyword name used in normalized paths; both values are
    /// fixed at construction and exposed read-only.
    /// </summary>
    internal class KnownSpecialFolder
    {
        private int _csidl;
        private string _name;

        public KnownSpecialFolder(int csidl, string name)
        {
            _csidl = csidl;
            _name = name;
        }

        public int Id
        {
            get { return _csidl; }
        }

        public string Name
        {
            get { return _name; }
        }
    }

    /// <summary>
    /// Adds no members to Dictionary&lt;int, KnownSpecialFolder&gt;; keys are expected to equal the
    /// Id of the stored value, as the constructor above arranges.
    /// </summary>
    internal class KnownSpecialFolderDictionary : Dictionary<int, KnownSpecialFolder>
    {
    }
}
