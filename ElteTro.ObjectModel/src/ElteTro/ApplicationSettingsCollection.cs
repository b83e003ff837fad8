/*
 * Keeps ApplicationSettings entries in an Aom map keyed by each item's Name attribute and
 * generates unique names for new entries. The factory builds the map with a culture-invariant,
 * case-insensitive comparer, resets it, and attaches a separate view array. NextKey turns
 * NamingServicePattern into a candidate name and keeps advancing until no existing key matches.
 * The naming counter is per instance, while the pattern is static and shared by all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization.Attributes;

using ElteTro;
using ElteTro.Schema;

namespace ElteTro
{
	#region AomClass ApplicationSettingsCollection

	#region Aom Type Declaration

	[AomXmlClass( FullyQualifiedName="ElteTro.ApplicationSettingsCollection" )]
	public class ApplicationSettingsCollection : AomMap< string, ApplicationSettings >
	{
		#region Constructors and Manufacturing/Factory Methods

		// defaultConstructor
		protected ApplicationSettingsCollection( )
		{
			// Both constructors set m_key to "Name", which is the item attribute whose value the
			// map uses as the key.
			m_key = "Name";
		}

		// comparerConstructor
		public ApplicationSettingsCollection( System.Collections.Generic.IEqualityComparer< string > theComparer )
			: base( theComparer )
		{
			m_key = "Name";
		}

		public static ApplicationSettingsCollection ManufactureInstance()
		{
			ApplicationSettingsCollection obj = null;

			if ( ( SubClassAssembly != null ) && ( SubClassName != null ) && ( SubClassName.Length > 0 ) )
			{
				Type subclass = SubClassAssembly.GetType( SubClassName, true );

				// A registered subclass is invoked with a single false argument, so it needs a
				// ManufactureInstance that accepts one bool.
				obj = subclass.InvokeMember( "ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, new object[] { false } ) as ApplicationSettingsCollection;

				if ( obj == null )
				{
				}
			}
			else
			{
				// With StringComparer.InvariantCultureIgnoreCase, "Word" and "WORD" are treated as
				// the same key in a map made this way.
				obj = new ApplicationSettingsCollection( StringComparer.InvariantCultureIgnoreCase );
			}

			obj.Reset();

			// The view array is created with isViewArray set to true and attached only after
			// Reset, so Reset does not act on it.
			obj.ArrayView = AomArray< ApplicationSettings >.ManufactureInstance(true);

			return obj;
		}

		public static Assembly SubClassAssembly = null;
		public static string  SubClassName      = null;

		#endregion

		#region Aom BLL
		#region Aom BLL Schema Information

		[CategoryAttribute("Aom Schema Definition")]
		public override String AomSchemaClassName
		{
			get { return @"ElteTro.ApplicationSettingsCollection"; }
		}

		[CategoryAttribute("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get
			{
				return ElteTro.Schema.ElteTroSchema.Definition;
			}
		}

		#endregion

		#region Keyed Item Management

		/// <summary>
		/// The pattern to use when naming new items. Override this for different objects.
		/// </summary>
		public static string NamingServicePattern = @"New Item (*)";

		/// <summary>
		/// This attribute stores the current value of the NamingServiceCouter.
		/// </summary>
		protected UInt64 NamingServiceCounter;

		// This method is documented in it's base method in the ApplicationFramework.
		protected override void ResetNamingServiceCounter()
		{
			// Restarting at 1 makes the next generated name begin from "(1)" again.
			NamingServiceCounter = 1;
		}

		// This method is documented in it's base method in the ApplicationFramework.
		protected override string NextKey()
		{
			// Retreive the current pattern string.
			string candidateKey = NamingServicePattern;

			// With the default pattern and the counter at 1, the first candidate is "New Item
			// (1)".
			candidateKey = candidateKey.Replace( "*", NamingServiceCounter.ToString() );

			// While the candidate is already a key, AomMapNamingServiceString.Next derives another
			// candidate from it and the pattern. The counter rises once for each taken candidate;
			// for example, if "New Item (1)" exists, the counter is 2 before the next check.
			while( m_collection.ContainsKey( candidateKey ) )
			{
				candidateKey = ValroTro.Aom.AomMapNamingServiceString.Next( candidateKey, NamingServicePattern );

				NamingServiceCounter ++;
			}

			return candidateKey;
		}

		#endregion

		/// <summary>
		/// Returns the base type's Xml text, so printing the map shows its serialized entries.
		/// </summary>
		public override string ToString()
		{
			return Xml;
		}
		#endregion

		#endregion
	}

	#endregion
}
