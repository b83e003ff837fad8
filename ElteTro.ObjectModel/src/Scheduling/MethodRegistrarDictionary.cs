/*
 * Maps string keys to MethodRegistrar entries on top of AomMap; the factory builds it with a
 * case-insensitive comparer and attaches an array view. It also makes default keys for new entries
 * from the shared pattern "New Item (*)" and a per-instance counter. ResetNamingServiceCounter
 * sets the counter to 1, and NextKey steps past keys already in m_collection.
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
    /// Implementation Class Model representing element "MethodRegistrarDictionary".
    /// </summary>
    [AomXmlClass(FullyQualifiedName = "Scheduling.MethodRegistrarDictionary")]
    public class MethodRegistrarDictionary : AomMap<String, MethodRegistrar>
    {
        public static Assembly SubClassAssembly = null;
        public static string SubClassName = null;

        /// <summary>
        /// This field is static, so changing the pattern changes key generation for every
        /// dictionary.
        /// </summary>
        public static string NamingServicePattern = "New Item (*)";

        /// <summary>
        /// The counter belongs to each instance and starts at 0 until ResetNamingServiceCounter
        /// sets it to 1.
        /// </summary>
        protected ulong NamingServiceCounter = 0;

        /// <summary> Default Constructor
        /// </summary>
        protected MethodRegistrarDictionary()
        {
            // Both constructors set m_key to "Name", so either construction path gives the same
            // value.
            m_key = "Name";
        }

        /// <summary> Standard Constructor
        /// </summary>
        public MethodRegistrarDictionary(IEqualityComparer<String> theComparer) : base(theComparer)
        {
            m_key = "Name";


        }

        /// <summary> Factory method to be used to instantiate any instance of 
        ///          "MethodRegistrarDictionary".
        /// </summary>
        public static MethodRegistrarDictionary ManufactureInstance()
        {
            MethodRegistrarDictionary instance = null;
            if ((SubClassAssembly != null) && SubClassName != null && SubClassName.Length > 0)
            {
                //== Reflect from SubClass
                Type type = SubClassAssembly.GetType(SubClassName, true);
                // The subclass factory is called with a single false argument.
                instance = type.InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, new object[]{false}) as MethodRegistrarDictionary;
            }
            else
            {
                // The base receives StringComparer.InvariantCultureIgnoreCase, under which "Foo"
                // and "foo" compare as equal.
                instance = new MethodRegistrarDictionary(StringComparer.InvariantCultureIgnoreCase);
            }
            instance.Reset();


            // Add View container if applicable
            AomArray<MethodRegistrar> aomEntity = AomArray<Scheduling.MethodRegistrar>.ManufactureInstance(true);
			// After Reset, each instance gets a new view array built with isViewArray set to true;
			// this applies on both construction branches.
			instance.ArrayView = aomEntity;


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
                return "Scheduling.MethodRegistrarDictionary";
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

        override protected void ResetNamingServiceCounter()
        {      
            // Sets the counter to 1, so the first generated key after a reset is "New Item (1)".
            NamingServiceCounter = 1;
        }

  		override protected String NextKey()
        {
            String nextKey = NamingServicePattern;

            // With the counter at 1, the "*" is replaced to give "New Item (1)".
            nextKey = nextKey.Replace("*", NamingServiceCounter.ToString());

            // If the candidate key is already in the map, AomMapNamingServiceString.Next derives
            // another candidate from it and the pattern, and the loop repeats until a free key is
            // found.
            while (m_collection.ContainsKey(nextKey))
            {
                nextKey = AomMapNamingServiceString.Next(nextKey, NamingServicePattern);
                // The counter advances only on collisions, so a key that is free on the first try
                // leaves it unchanged.
                ++NamingServiceCounter;
            }


            return nextKey;
        }
 
         public override string ToString()
        {
            return Xml;
        }
    } /*[MethodRegistrarDictionary]*/
} /*[Scheduling]*/
