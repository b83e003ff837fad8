/*
 * Map of Service items, keyed by SystemName, that builds itself through a replaceable factory and
 * gives out unique default keys for new entries. ManufactureInstance either hands off to a
 * subclass named by the static SubClassAssembly and SubClassName fields or builds a map whose keys
 * ignore case. It then resets the map and gives it a fresh array view. NextKey fills the "*" in
 * NamingServicePattern with the per-instance counter and keeps stepping until the key is free.
 * ToString returns the XML form.
 */
using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Transactions;
using ElteTro;
using ElteTro.Schema;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;

namespace ElteTro {

    [AomXmlClassAttribute ( FullyQualifiedName="ElteTro.ServiceDictionary" )]
    public class ServiceDictionary : AomMap<string, Service> {
        /// <summary>
        /// When this field and SubClassName are both set, ManufactureInstance builds the subclass
        /// instead; both are static, so the choice applies to every map made afterwards.
        /// </summary>
        public static System.Reflection.Assembly SubClassAssembly;
        public static string SubClassName;

        /// <summary>
        /// Shared by all instances and writable; a pattern with no "*" gives the same first
        /// candidate whatever the counter is.
        /// </summary>
        public static string NamingServicePattern = "New Item (*)";
        protected ulong NamingServiceCounter;
        protected ServiceDictionary () : base () {
            m_key = "SystemName";
        }
        public ServiceDictionary (System.Collections.Generic.IEqualityComparer<string> theComparer) : base (theComparer) {
            m_key = "SystemName";
        }

        public static new ServiceDictionary ManufactureInstance () {
            ServiceDictionary newObject = null;
            if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0) {
                Type newInstanceType = SubClassAssembly.GetType (SubClassName);
                // The subclass must have a static ManufactureInstance taking one bool, since false
                // is its only argument; if the type is not found or returns another type,
                // newObject is null and Reset throws.
                newObject = newInstanceType.InvokeMember ("ManufactureInstance", BindingFlags.InvokeMethod, null, null, new object[] {false}) as ServiceDictionary;
            }
            else {
                // With this comparer, keys that differ only in letter case are equal.
                newObject = new ServiceDictionary (System.StringComparer.InvariantCultureIgnoreCase);
            }
            newObject.Reset ();
            AomArray<Service> InternalArray = AomArray<Service>.ManufactureInstance (true);
            newObject.ArrayView = InternalArray;
            return newObject;
        }

        #region AomObjectBase Members
        /// <summary>
        /// Returns the Aom Class Name associated with this instance.
        /// <para>Used by the infrastructure of the core AOM framework</para>
        /// </summary>
        [Category ( "Aom Schema Definition" )]
        public override string AomSchemaClassName {
            get { return "ElteTro.ServiceDictionary"; }
        }
        /// <summary>
        /// Returns the Aom Schema Definition associated with this instance.
        /// <para>Used by the infrastructure of the core AOM framework</para>
        /// </summary>
        [Category ( "Aom Schema Definition" )]
        public override Definition AomSchemaDefinition {
            get { return ElteTro.Schema.ElteTroSchema.Definition; }
        }
        #endregion

        #region AomMap Specific Methods
        protected override void ResetNamingServiceCounter () {
            // With the counter at 1 and the default pattern, the first candidate is "New Item
            // (1)".
            NamingServiceCounter = 1;
        }
        protected override string NextKey () {
            string nextKey = NamingServicePattern;
            nextKey = nextKey.Replace ( "*", NamingServiceCounter.ToString () );
            // If that candidate is taken, AomMapNamingServiceString.Next gives the next one and
            // the counter rises once per clash; when the first candidate is free the counter stays
            // put.
            while ( m_collection.ContainsKey ( nextKey ) ) {
                nextKey = AomMapNamingServiceString.Next ( nextKey, NamingServicePattern );
                NamingServiceCounter++;
            }
            return nextKey;
        }
        #endregion

        #region ToString Overload
        /// <summary>
        /// Returns the string representation of this object formatted as its respective AomSchema object.
        /// <para>The returned string will be valid for serialisation and comparison operations</para>
        /// </summary>
        public override string ToString () {
            return Xml;
        }
        #endregion
    }

}
