/*
 * Creates single folder exclusion entries for the Aom model, built either as this class or as a
 * subclass named through two static fields, and reset before they are handed out. The class adds
 * no data of its own beyond ExclusionBase and reports the shared schema definition.
 */
namespace ElteTro
{
    using ValroTro.Aom;
    using ValroTro.Aom.Generic;
    using ValroTro.Aom.Schema;
    using ValroTro.Aom.Serialization.Attributes;
    using System;
    using System.ComponentModel;
    using System.Reflection;

    [AomXmlClass(FullyQualifiedName="ElteTro.FolderExclusion")]
    public class FolderExclusion : ExclusionBase
    {
        /// <summary>
        /// Set along with SubClassName before calling ManufactureInstance to have it build the
        /// named subclass instead.
        /// </summary>
        public static Assembly SubClassAssembly;
        public static string SubClassName;

        protected FolderExclusion() : base()
        {
        }

        public static FolderExclusion ManufactureInstance()
        {
            FolderExclusion exclusion = null;
            if (((SubClassAssembly != null) && (SubClassName != null)) && (SubClassName.Length > 0))
            {
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // Passing null args invokes the subclass's parameterless static
                // ManufactureInstance; a result that is not a FolderExclusion turns into null
                // here, and the Reset call then throws.
                exclusion = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as FolderExclusion;
            }
            else
            {
                exclusion = new FolderExclusion();
            }
            exclusion.Reset();
            return exclusion;
        }

        [Category("Aom Schema Definition")]
        public override string AomSchemaClassName
        {
            get
            {
                return "ElteTro.FolderExclusion";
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
        /// ToString yields the XML from base.Xml.
        /// </summary>
        public override string ToString()
        {
            return base.Xml;
        }
    }
}
