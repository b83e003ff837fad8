/*
 * Provides a typed array of FileIdentity entries on top of AomArray and links it to the ElteTro
 * schema definition. The constructor gives each instance its own empty list and passes the
 * isViewArray flag straight to the base. Both ManufactureInstance overloads build the instance,
 * through a configured subclass if there is one, and call Reset. The parameterless overload always
 * requests a non-view array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Serialization.Attributes;

namespace ElteTro
{
    /// <summary>
    /// Implementation Class Model representing element "FileIdentityCollection".
    /// </summary>
    [AomXmlClass(FullyQualifiedName = "ElteTro.FileIdentityCollection")]
    public class FileIdentityCollection : AomArray<FileIdentity>
    {
        /// <summary>
        /// When this assembly and a non-empty SubClassName are both set, both factory overloads
        /// delegate to the named subclass.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        public static string SubClassName = null;

        /// <summary> Default Constructor
        /// </summary>
        protected FileIdentityCollection(bool isViewArray)
            : base(isViewArray)
        {
            // A new list per instance means separate collections never share storage.
            m_collection = new List<FileIdentity>();
        }

        /// <summary> Factory method to be used to instantiate any instance of 
        ///          "FileIdentityCollection".
        /// </summary>
        public static FileIdentityCollection ManufactureInstance()
        {
            FileIdentityCollection instance = null;
            if ((SubClassAssembly != null) && SubClassName != null && SubClassName.Length > 0)
            {
                //== Reflect from SubClass
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // The subclass factory is called with one bool argument, false here, so the named
                // type must provide a ManufactureInstance that takes that argument.
                instance = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, new object[] { false }) as FileIdentityCollection;
            }
            else
            {
                instance = new FileIdentityCollection(false);
            }
            // Reset runs after construction on both branches.
            instance.Reset();


            return instance;
        }

        /// <summary> Factory method to be used to instantiate any instance of 
        ///          "FileIdentityCollection".
        /// </summary>
        public static FileIdentityCollection ManufactureInstance(bool isViewArray)
        {
            FileIdentityCollection instance = null;
            if ((SubClassAssembly != null) && SubClassName != null && SubClassName.Length > 0)
            {
                //== Reflect from SubClass
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // The caller's isViewArray flag is forwarded unchanged to the subclass factory.
                instance = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, new object[] { isViewArray }) as FileIdentityCollection;
            }
            else
            {
                instance = new FileIdentityCollection(isViewArray);
            }
            instance.Reset();


            return instance;
        }

        /// <summary>
        /// Implements AomObjectBase.AomSchemaClassName.
        /// </summary>
        [Category("Aom Schema Definition")]
        public override string AomSchemaClassName
        {
            get
            {
                return "ElteTro.FileIdentityCollection";
            } /*[AomSchemaClassName]*/
        }

        /// <summary>
        /// Implements AomObjectBase.AomSchemaDefinition.
        /// </summary>
        [Category("Aom Schema Definition")]
        public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
        {
            get
            {
                return ElteTro.Schema.ElteTroSchema.Definition;
            } /*[AomSchemaDefinition]*/
        }

        /// <summary>
        /// Returns the serialized Xml form of the collection.
        /// </summary>
        public override string ToString()
        {
            return Xml;
        }
    } /*[FileIdentityCollection]*/
} /*[ElteTro]*/
