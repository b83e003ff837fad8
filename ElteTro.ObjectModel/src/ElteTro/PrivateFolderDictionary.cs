/*
 * Maps PrivateFolder objects by their Path property, with keys compared case-insensitively under
 * the invariant culture. ManufactureInstance is how one is built: it either hands construction to
 * a configured subclass through reflection or builds the base class, then resets the result and
 * attaches a fresh array view of the folders. When the map needs a new key it calls
 * ResetNamingServiceCounter and NextKey, which fill the shared pattern with a per-instance counter
 * and step past keys already in the map. ToString yields the XML form.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Events;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;

namespace ElteTro
{
    /// <summary>
	/// A PrivateFolderDictionary is a generic map of PrivateFolder objects indexed by the key which is their 'Path' property.
	/// This class extends AomMap<String, PrivateFolder>.
    /// </summary>
    [AomXmlClass(FullyQualifiedName="ElteTro.PrivateFolderDictionary")]
    public class PrivateFolderDictionary : AomMap<System.String, PrivateFolder>
    {
        #region Members defined by class

        /// <summary>
        /// Set this to a concrete class of PrivateFolderDictionary to have that class
        /// constructed instead of the standard class.  The specified class must derive from
        /// PrivateFolderDictionary and must have a public constructor of the form: ConstructorClass().
        /// Enter only the class name, '.cs' and '.dll' should be omitted.  The class name should be
        /// prefixed by the namespace regardless.  An example is provided below:
        /// 
        /// 	PrivateFolderDictionary.SubClassName = "Namespace.OverriddenClassName";
        /// 	PrivateFolderDictionary.SubClassAssembly = Assembly.LoadFrom("Namespace.OverriddenClassName.dll");
        /// 
        /// NOTE: The standard class (non-derived) should not have the above members set as it has no need
        /// to use polymorphism to instantiate itself.  The members are set in the derived classes when the
        /// base schema class is overridden.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        /// <summary>
        /// Substitution happens only when SubClassAssembly is set and this name is non-empty; the
        /// name must be the namespace-qualified name of a type inside that assembly.
        /// </summary>
        public static string SubClassName = null;
        /// <summary>
        /// Static, so every map shares one pattern; NextKey replaces each '*' with the counter,
        /// giving "New Item (1)" for counter 1, while a pattern with no '*' is used unchanged as
        /// the first candidate.
        /// </summary>
        public static string NamingServicePattern = "New Item (*)";

        /// <summary>
        /// Per-instance, unlike the pattern; ResetNamingServiceCounter sets it to 1 and each clash
        /// inside NextKey adds one.
        /// </summary>
        protected ulong NamingServiceCounter = 0;

        // Standard constructor used by deserialization.
        protected PrivateFolderDictionary()
        {
            // Set the key property.
            m_key = "Path";
        }

        // Used by manufacture.
        public PrivateFolderDictionary(IEqualityComparer<string> theComparer) : base(theComparer)
        {
            // Set the key property.
            m_key = "Path";
        }

        /// <summary>
        /// This method manufactures a fully initialized instance of this class.  If an overriding subclass is defined
        /// (defined in the schema file) then that subclass will be constructed.  Otherwise an instance of the base
        /// class is constructed.
        /// </summary>
        public static PrivateFolderDictionary ManufactureInstance()
        {
            PrivateFolderDictionary newObject = null;

            if ((SubClassAssembly != null) && (SubClassName != null) && (SubClassName.Length > 0))
            {
                Type newType = SubClassAssembly.GetType(SubClassName, true);

                // The subclass builds itself through its own static ManufactureInstance, found by
                // name and invoked with no target object; what it returns must be a
                // PrivateFolderDictionary to survive the 'as' cast.
                newObject = newType.InvokeMember(
                    "ManufactureInstance",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    null,
                    new object[] { false } ) as PrivateFolderDictionary;
            }
            else
            {
                // The comparer makes keys case-insensitive, so a folder with Path "C:\Data" and
                // one with "c:\data" claim the same key.
                newObject = new PrivateFolderDictionary(
                    StringComparer.InvariantCultureIgnoreCase);
            }

            newObject.Reset();

            // Handle children initialization done in the constructors of contained objects
            AomArray<PrivateFolder> v = AomArray<PrivateFolder>.ManufactureInstance(true);
            // Reset runs first; then every manufactured map, substituted or not, gets a fresh
            // AomArray of PrivateFolder, created with the view flag set, as its ArrayView.
            newObject.ArrayView = v;

            return newObject;
        }

        #endregion

        #region Overides from AomBase

        // Schema definition info.
        [Category("Aom Schema Definition")]
        public override String AomSchemaClassName
        {
            get
            {
                return "ElteTro.PrivateFolderDictionary";
            }
        }

        [Category("Aom Schema Definition")]
        public override Definition AomSchemaDefinition
        {
            get
            {
                // All the classes shown here return this same ElteTroSchema definition, whose
                // Static.Attributes table supplies attribute defaults.
                return ElteTro.Schema.ElteTroSchema.Definition;
            }
        }

        #endregion

        #region AomMap Overrides

        // Naming service / key management
        protected override void ResetNamingServiceCounter()
        {
            NamingServiceCounter = 1;
        }

        protected override string NextKey()
        {
            // Create initial key-candidate string based on the placeholder pattern and incrementing
            // counter value.  We shouldn't replace the * by simply ++CntrInt as this may refer to
            // an already exisitng object and will require another iteration which is wasteful.
            string candidateKey = NamingServicePattern;
            // Worked example: counter 3 with the default pattern gives "New Item (3)"; if that key
            // is free it is returned and the counter stays 3, so a second call before the key is
            // used returns the same string.
            candidateKey = candidateKey.Replace("*", NamingServiceCounter.ToString());
            
            // Iterate if conflict still exists and post-increment on iteration
            while (m_collection.ContainsKey(candidateKey))
            {
                // On a clash the next candidate comes from AomMapNamingServiceString.Next, given
                // the current candidate and the pattern, and the loop tests it again until the map
                // holds no such key.
                candidateKey = AomMapNamingServiceString.Next(candidateKey, NamingServicePattern); // handles preserved suffix
                // The counter advances once per rejected candidate, so the next call's first
                // candidate starts from the advanced number instead of retrying the ones that
                // clashed.
                NamingServiceCounter++; // ensures continuity per get/set
            }

            return candidateKey;
        }
        #endregion

        /// <summary>
        /// Produce a XML file representing the collection.
        /// </summary>
        public override String ToString()
        {
            // Returns the base class's Xml, so printing or logging the map serialises the whole
            // collection.
            return Xml;
        }
    }
}
