/*
 * Holds DiscoverableFile objects in a map keyed by string, built through the ManufactureInstance
 * factory, which either calls the same factory on a configured subclass by reflection or creates a
 * plain map with a case-ignoring comparer, then resets it and gives it a fresh AomArray view. When
 * the map needs a key for a new child it calls NextKey, which fills the static pattern with the
 * per-instance counter and steps forward until the candidate is not already a key.
 * ResetNamingServiceCounter puts that counter back to 1. Schema identity comes from
 * ElteTroSchema, and ToString returns the object's XML.
 */
#pragma warning disable 1591, 1573, 0105, 0168
// ******************************************************************
// Generated on: 27/06/2011 17:23:48
// Snapshot CVS info: $Revision: 1.196 $
// Auto-generated class for AomMap object "DiscoverableFileDictionary"
// ******************************************************************

using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Reflection;
using System.ComponentModel;

using ValroTro.Aom;
using ValroTro.Aom.Xml;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Events;
using ValroTro.Aom.Transactions;
using ValroTro.Aom.Schema;


using ElteTro.Schema;
namespace ElteTro
{
	#region AomMap Class Definition - DiscoverableFileDictionary
	/// <summary>
	/// Provides a strongly typed dictionary Object Model for handling ElteTro discoverable files.
	/// </summary>
	[AomXmlClass(FullyQualifiedName="ElteTro.DiscoverableFileDictionary")]
	public class DiscoverableFileDictionary : AomMap<string, DiscoverableFile>
	{

		#region sub class properties and default name type fields
		/// <summary>
		/// Specifies which DiscoverableFileDictionary sub class to load when ManufactureInstance is called.
		/// This can be set to null to restore default behaviour.
		/// </summary>
		public static System.Reflection.Assembly SubClassAssembly = null;

		/// <summary>
		/// Specifies which DiscoverableFileDictionary sub class to load when ManufactureInstance is called.
		/// This can be set to null to restore default behaviour.
		/// </summary>
		public static string SubClassName = null;

		/// <summary>
		/// The pattern to use when generating new key names for dictionary children if no key mapping type is specified.
		/// The character '*' is a legal next key symbol. When this character exists in the pattern, it is replaced with a counter.
		/// This counter starts at 1 and is incremented to find a new unique key
		/// </summary>
		public static string NamingServicePattern = "New Item (*)";


		/// <summary>
		/// The counter value used to generate the next key when the next key pattern specified contains a * wildcard
		/// </summary>
		protected ulong NamingServiceCounter;

		#endregion


		#region Constructors
		/// <summary>
		/// Protected constructor, use ManufactureInstance().
		/// </summary>
		protected DiscoverableFileDictionary(): base()
		{
			// Both constructors set the inherited m_key to "Path", so an instance carries the same
			// key setting whichever constructor built it.
			m_key = "Path";
		}

		/// <summary>
		/// Specify an equality comparer and which constructor to overload, if required.
		/// Sub classes should implement this in the usual manner.
		/// </summary>
		/// <param name="theComparer">The equality comparer required</param>
		public DiscoverableFileDictionary(IEqualityComparer<string> theComparer): base(theComparer)
		{
			m_key = "Path";
		}


		#endregion




		/// <summary>
		/// This is the only way you should create new DiscoverableFileDictionary objects.
		/// By default this function will return a new instance of the DiscoverableFileDictionary object.
		/// However by specifying a static subclass type to use in the properties then an instance of object is created from the specified type.
		/// </summary>
		/// <returns>A new DiscoverableFileDictionary object</returns>
		public static DiscoverableFileDictionary ManufactureInstance()
		{
			DiscoverableFileDictionary myObj = null;

			// The subclass route needs both static fields set and a non-empty name; because they
			// are static, setting them changes what every later call in the process returns.
			if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
			{
				Type t = SubClassAssembly.GetType(SubClassName, true);
				object[] args = new object[1];
				args[0] = false;
				// Calls a static ManufactureInstance on the named type with one false argument and
				// casts the result; a result that is not a DiscoverableFileDictionary leaves myObj
				// null.
				myObj = t.InvokeMember("ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, args) as DiscoverableFileDictionary;
				if (myObj == null)
				{
					// sub class does not support this method
				}
			}
			else
			{
				// The default route passes an invariant-culture comparer that ignores letter case,
				// so keys are matched without regard to case or the current culture.
				myObj = new DiscoverableFileDictionary(StringComparer.InvariantCultureIgnoreCase);
			}

			// member defaults
			// Call the reset to set defaults
			myObj.Reset();
			// A new AomArray is made for each map and attached after Reset has run, so no two maps
			// made here share an ArrayView.
			myObj.ArrayView = AomArray < DiscoverableFile > .ManufactureInstance(true);

			// Return the new object
			return myObj;
		}




		/// <summary>
		/// Gets the static AOM class identifier for this Map instance
		/// </summary>
		[Category("Aom Schema Definition")]
		public override string AomSchemaClassName
		{
			get
			{
				return "ElteTro.DiscoverableFileDictionary";
			}
		}


		/// <summary>
		/// Gets the AOM Schema definition for this object instance.
		/// </summary>
		[Category("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get
			{
				// This map has a static schema, just get it from the schema class
				return ElteTroSchema.Definition;
			}
		}

		#region Map Next Key and Naming services

		/// <summary>
		/// Called when the naming service needs its counter reset...
		/// </summary>
		protected override void ResetNamingServiceCounter()
		{
			// Just reset the internal counter to one
			NamingServiceCounter = 1;
		}

		/// <summary>
		/// Called when the next key is needed to generate a new key for an item.
		/// </summary>
		protected override string NextKey()
		{
			string candidate = NamingServicePattern;
			// With the default pattern and a counter of 1, the first candidate is "New Item (1)";
			// a pattern with no '*' is used as it stands.
			candidate = candidate.Replace("*", NamingServiceCounter.ToString());
			// Each clash moves the candidate on with AomMapNamingServiceString.Next and bumps the
			// counter. The counter stays raised after the call, so the next search starts further
			// along until ResetNamingServiceCounter sets it back to 1.
			while (m_collection.ContainsKey(candidate))
			{
				candidate = AomMapNamingServiceString.Next(candidate, NamingServicePattern);
				NamingServiceCounter++;
			}
			return candidate;
		}

		#endregion

		public override string ToString()
		{
			// Returns the Xml property, so printing or logging the map gives its XML form rather
			// than a short name.
			return Xml;
		}


	}
	#endregion



}
