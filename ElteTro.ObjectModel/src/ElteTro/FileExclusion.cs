/*
 * Defines a file exclusion as a subtype of ExclusionBase that adds no members, so its Path
 * attribute and setter behaviour come from the base. It differs only in its schema class name and
 * in a factory of its own, which hides the base factory and its subclass settings.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Serialization.Attributes;

namespace ElteTro
{
    /// <summary>
    /// Implementation Class Model representing element "FileExclusion".
    /// </summary>
    [AomXmlClass(FullyQualifiedName = "ElteTro.FileExclusion")]
    public class FileExclusion : ExclusionBase
    {
        /// <summary>
        /// Because new hides the base fields, setting a subclass for FileExclusion does not affect
        /// ExclusionBase.ManufactureInstance, and the reverse is also true.
        /// </summary>
        public new static Assembly SubClassAssembly = null;
        public new static string SubClassName = null;

        /// <summary> Default Constructor
        /// </summary>
        protected FileExclusion()
        {
        }

        /// <summary> Factory method to be used to instantiate any instance of 
        ///          "FileExclusion".
        /// </summary>
        public new static FileExclusion ManufactureInstance()
        {
            // Static methods hidden with new are chosen by the type named at the call, so only
            // FileExclusion.ManufactureInstance produces file exclusions;
            // ExclusionBase.ManufactureInstance still produces base instances.
            FileExclusion instance = null;
            if ((SubClassAssembly != null) && SubClassName != null && SubClassName.Length > 0)
            {
                //== Reflect from SubClass
                Type type = SubClassAssembly.GetType(SubClassName, true);
                instance = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as FileExclusion;
            }
            else
            {
                instance = new FileExclusion();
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
                // This name, not the base name, identifies the object to the schema.
                return "ElteTro.FileExclusion";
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
        /// Returns the serialized Xml form.
        /// </summary>
        public override string ToString()
        {
            return Xml;
        }
    } /*[FileExclusion]*/
} /*[ElteTro]*/
