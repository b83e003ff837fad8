/*
 * An Aom object that owns one child, the KnownFiles collection of file identities, plus helpers
 * that validate and describe GlobalExclusionType values. KnownFiles is created on first read, kept
 * in m_objects and subscribed to so the parent receives its changes. Assigning a new collection
 * unsubscribes the old one and refuses a collection already owned elsewhere.
 * GlobalExclusionTypeHelpers checks a value against a delimited list of allowed numbers before
 * describing it.
 */
using System;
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
using AomObject = ValroTro.Aom.Generic.AomObject;

namespace ElteTro
{
	#region AomClass Identity

	#region Aom Type Declaration

	[AomXmlClass( FullyQualifiedName="ElteTro.Identity" )]
	public class Identity : AomObject
	{
		#region Constructors and Manufacturing/Factory Methods

		// defaultConstructor
		protected Identity( )
		{
		}

		public static Identity ManufactureInstance()
		{
			Identity obj = null;

			if ( ( SubClassAssembly != null ) && ( SubClassName != null ) && ( SubClassName.Length > 0 ) )
			{
				Type subclass = SubClassAssembly.GetType( SubClassName, true );

				obj = subclass.InvokeMember( "ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, null ) as Identity;

				if ( obj == null )
				{
				}
			}
			else
			{
				obj = new Identity();
			}

			obj.Reset();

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
			get { return @"ElteTro.Identity"; }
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

		#region Aom BLL Objects




		/// <summary>
		/// This Object was designed to store a reference to a specific type (FileIdentityCollection) of Aom Object.
		/// </summary>
		[AomXmlObject]
		[Browsable(false)]
		public FileIdentityCollection KnownFiles
		{
			set
			{
				// A collection that already has an owner is rejected before any event is raised,
				// so a failed assignment leaves this object unchanged.
				if ( ( value != null ) && ( value.IsOwned ) )
				{
					throw new ValroTro.Aom.AomObjectAlreadyOwnedException();
				}

				object lastKnownValue;

				// lastKnownValue stays null when no collection was stored yet.
				m_objects.TryGetValue( "KnownFiles", out lastKnownValue );

				PropertyArgs args = new PropertyArgs( this, "KnownFiles", true, value, lastKnownValue );

				this.OnChanging(this, args);

				if ( lastKnownValue != null )
				{
					// The old child is detached so its later changes no longer reach this parent.
					UnsubscribeFromChildObject( "KnownFiles" );
				}

				m_objects[ "KnownFiles" ] = value;

				if ( value == null )
				{
					// Assigning null removes the entry entirely, so the next read manufactures a
					// fresh empty collection instead of returning null.
					m_objects.Remove( "KnownFiles" );
				}

				if ( value != null )
				{
					this.SubscribeToChildObject( "KnownFiles", value );
				}

				ValroTro.Aom.Transactions.Manager atm = this.TransactionManager;

				try
				{
					// The Changed notifications run inside a transaction when a manager exists; on
					// failure it is rolled back and the exception rethrown.
					if ( atm != null )
						atm.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Set;

					this.OnChanged( this, args );
					this.OnPropertyChanged( "KnownFiles" );

					if ( atm != null )
						atm.Commit();
				}
				catch( Exception ex )
				{
					if ( atm != null )
						atm.Rollback();

					throw ex;
				}
			}

			get
			{
				object val;

				if ( m_objects.TryGetValue( "KnownFiles", out val ) )
				{
					return (FileIdentityCollection)val;
				}

				// The getter never returns null. The first read creates, stores and subscribes a
				// new collection without raising OnChanging or OnChanged, so a plain read adds the
				// child silently.
				FileIdentityCollection newObj = FileIdentityCollection.ManufactureInstance();

				m_objects[ "KnownFiles" ] = newObj;

				this.SubscribeToChildObject( "KnownFiles", newObj );

				return newObj;
			}
		}
		#endregion

		public override string ToString()
		{
			return Xml;
		}
		#endregion

		#endregion
	}

	#endregion

	#region AomEnum GlobalExclusionType

	public class GlobalExclusionTypeHelpers
	{
		/// <summary>
		/// Each allowed number is wrapped in "|" so a lookup for "|1|" cannot match inside a longer
		/// number such as "|10|".
		/// </summary>
		public static string AllowedValues = @"|0|1|";
		public static string AllowedValuesDescription = @"|0 (KernelObject)|1 (DeviceClass)|";

		public static bool IsValid( GlobalExclusionType theValue )
		{
			// For example, value 1 becomes "|1|", which is found in AllowedValues, so the method
			// returns true; value 2 becomes "|2|", which is not found, so it returns false.
			string candidateValue = @"|" + Convert.ToString((int)theValue) + @"|";
			candidateValue.ToUpper();

			if ( AllowedValues.IndexOf( candidateValue ) == -1 )
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		public static string GetDescriptionOf( GlobalExclusionType theValue )
		{
			if ( ! IsValid( theValue ) )
			{
				throw new ArgumentOutOfRangeException( @"theValue", @"The specified value does not exist in the enumeration and therefore has no description. " );
			}

			// Convert.ToString on an enum value gives the member's declared name, not the text in
			// AllowedValuesDescription.
			return Convert.ToString(theValue);
		}
	}

	#endregion
}
