/*
 * Builds FolderExclusion collections for the Aom object model, either as this class or as a
 * subclass named at run time. Both factories choose the type from the two static fields and Reset
 * the result before returning it, so instances should come from them rather than from the
 * protected constructor.
 */
namespace ElteTro
{
    using ValroTro.Aom;
    using ValroTro.Aom.Generic;
    using ValroTro.Aom.Schema;
    using ValroTro.Aom.Serialization.Attributes;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;

    [AomXmlClass(FullyQualifiedName="ElteTro.FolderExclusionCollection")]
    public class FolderExclusionCollection : AomArray<FolderExclusion>
    {
        /// <summary>
        /// Set together with SubClassName before calling a factory to get a subclass instead; both
        /// statics are shared by every caller.
        /// </summary>
        public static Assembly SubClassAssembly;
        public static string SubClassName;

        protected FolderExclusionCollection(bool isViewArray) : base(isViewArray)
        {
            // Each instance starts with its own new, empty List in m_collection.
            this.m_collection = new List<FolderExclusion>();
        }

        public static FolderExclusionCollection ManufactureInstance()
        {
            FolderExclusionCollection collection = null;
            // The subclass path needs the assembly set and a non-null, non-empty name; anything
            // else builds this class directly.
            if (((SubClassAssembly != null) && (SubClassName != null)) && (SubClassName.Length > 0))
            {
                Type type = SubClassAssembly.GetType(SubClassName, true);
                object[] args = new object[] { false };
                // The named type needs a static ManufactureInstance taking one bool, and this
                // overload passes false; a result of any other type becomes null through the
                // as-cast, so the Reset call below throws.
                collection = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, args) as FolderExclusionCollection;
            }
            else
            {
                collection = new FolderExclusionCollection(false);
            }
            collection.Reset();
            return collection;
        }

        /// <summary>
        /// Same type selection as above, but isViewArray is passed through to the subclass factory
        /// or to the constructor.
        /// </summary>
        public static FolderExclusionCollection ManufactureInstance(bool isViewArray)
        {
            FolderExclusionCollection collection = null;
            if (((SubClassAssembly != null) && (SubClassName != null)) && (SubClassName.Length > 0))
            {
                Type type = SubClassAssembly.GetType(SubClassName, true);
                object[] args = new object[] { isViewArray };
                collection = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, args) as FolderExclusionCollection;
            }
            else
            {
                collection = new FolderExclusionCollection(isViewArray);
            }
            collection.Reset();
            return collection;
        }

        [Category("Aom Schema Definition")]
        public override string AomSchemaClassName
        {
            get
            {
                return "ElteTro.FolderExclusionCollection";
            }
        }

        [Category("Aom Schema Definition")]
        public override Definition AomSchemaDefinition
        {
            get
            {
                return ElteTro.Schema.ElteTroSchema.Definition;
            }
        }

        /// <summary>
        /// ToString gives the XML text from base.Xml rather than a type name.
        /// </summary>
        public override string ToString()
        {
            return base.Xml;
        }
    }
}
