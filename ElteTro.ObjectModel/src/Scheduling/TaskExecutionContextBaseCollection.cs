/*
 * Provides a typed array of TaskExecutionContextBase entries in the Scheduling namespace on top of
 * AomArray. It reports the ElteTro schema definition, so it belongs to the same schema as the
 * ElteTro types. Each instance starts with its own empty list, and the isViewArray flag goes to
 * the base. Both factory overloads create the instance directly or through a configured subclass,
 * and then call Reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Serialization.Attributes;

namespace Scheduling
{

    /// <summary>
    /// Implementation Class Model representing element "TaskExecutionContextBaseCollection".
    /// </summary>
    [AomXmlClass(FullyQualifiedName = "Scheduling.TaskExecutionContextBaseCollection")]
    public class TaskExecutionContextBaseCollection : AomArray<TaskExecutionContextBase>
    {
        /// <summary>
        /// Both factory overloads use the named subclass only when this assembly and a non-empty
        /// SubClassName are set.
        /// </summary>
        public static Assembly SubClassAssembly = null;
        public static string SubClassName = null;

        /// <summary> Default Constructor
        /// </summary>
        protected TaskExecutionContextBaseCollection(bool isViewArray)
            : base(isViewArray)
        {
            // A fresh list per instance keeps collections independent.
            m_collection = new List<TaskExecutionContextBase>();
        }

        /// <summary> Factory method to be used to instantiate any instance of 
        ///          "TaskExecutionContextBaseCollection".
        /// </summary>
        public static TaskExecutionContextBaseCollection ManufactureInstance()
        {
            TaskExecutionContextBaseCollection instance = null;
            if ((SubClassAssembly != null) && SubClassName != null && SubClassName.Length > 0)
            {
                //== Reflect from SubClass
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // The parameterless factory always passes false, so it never produces a view
                // array.
                instance = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, new object[] { false }) as TaskExecutionContextBaseCollection;
            }
            else
            {
                instance = new TaskExecutionContextBaseCollection(false);
            }
            instance.Reset();


            return instance;
        }

        /// <summary> Factory method to be used to instantiate any instance of 
        ///          "TaskExecutionContextBaseCollection".
        /// </summary>
        public static TaskExecutionContextBaseCollection ManufactureInstance(bool isViewArray)
        {
            TaskExecutionContextBaseCollection instance = null;
            if ((SubClassAssembly != null) && SubClassName != null && SubClassName.Length > 0)
            {
                //== Reflect from SubClass
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // The subclass factory receives the caller's flag as its one argument.
                instance = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, new object[] { isViewArray }) as TaskExecutionContextBaseCollection;
            }
            else
            {
                instance = new TaskExecutionContextBaseCollection(isViewArray);
            }
            // Reset runs on either branch before the instance is returned.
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
                return "Scheduling.TaskExecutionContextBaseCollection";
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
                // Although this type is in the Scheduling namespace, it returns the ElteTro
                // schema definition.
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
    } /*[TaskExecutionContextBaseCollection]*/
} /*[Scheduling]*/
