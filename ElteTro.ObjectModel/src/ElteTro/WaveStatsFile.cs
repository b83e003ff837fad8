/*
 * Holds seven unsigned 64-bit counters for one monitored file as Aom attributes: created, deleted,
 * renamed, permissions changed, blocked, tagged file created and tagged file opened. Each counter
 * keeps its value in the inherited m_attributes dictionary under its short name. When nothing is
 * stored, it falls back to the schema default held under "ElteTro.WaveStatsFile.<name>". Every
 * setter raises OnChanging before storing the value, then raises OnChanged and OnPropertyChanged
 * inside a transaction when a TransactionManager is present. Instances come from
 * ManufactureInstance, which may hand creation to a registered subclass and always calls Reset
 * before returning.
 */
using System;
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
	#region AomClass WaveStatsFile

	#region Aom Type Declaration

	[AomXmlClass( FullyQualifiedName="ElteTro.WaveStatsFile" )]
	public class WaveStatsFile : AomObject
	{
		#region Constructors and Manufacturing/Factory Methods

		// defaultConstructor
		protected WaveStatsFile( )
		{
		}

		/// <summary>
		/// When SubClassAssembly and a non-empty SubClassName are both set, the named type is
		/// looked up and its own static ManufactureInstance is invoked by reflection with no
		/// arguments, so a derived type can take over creation for every caller; otherwise the
		/// protected constructor is used directly.
		/// </summary>
		public static WaveStatsFile ManufactureInstance()
		{
			WaveStatsFile obj = null;

			if ( ( SubClassAssembly != null ) && ( SubClassName != null ) && ( SubClassName.Length > 0 ) )
			{
				Type subclass = SubClassAssembly.GetType( SubClassName, true );

				obj = subclass.InvokeMember( "ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, null ) as WaveStatsFile;

				if ( obj == null )
				{
				}
			}
			else
			{
				obj = new WaveStatsFile();
			}

			// Reset runs on whichever instance was produced, so callers always receive an object
			// in its reset state rather than the bare constructed one.
			obj.Reset();

			return obj;
		}

		/// <summary>
		/// These are process-wide static hooks read on every ManufactureInstance call. Setting both
		/// redirects all later creation of this type; leaving either null, or the name empty, keeps
		/// the default construction.
		/// </summary>
		public static Assembly SubClassAssembly = null;
		public static string  SubClassName      = null;

		#endregion

		#region Aom BLL
		#region Aom BLL Schema Information

		[CategoryAttribute("Aom Schema Definition")]
		public override String AomSchemaClassName
		{
			// This name matches the FullyQualifiedName in the AomXmlClass attribute and the prefix
			// used for every schema attribute lookup in the properties below.
			get { return @"ElteTro.WaveStatsFile"; }
		}

		[CategoryAttribute("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get
			{
				// The Static.Attributes table of this definition supplies the default for any
				// counter that is read, or overwritten, before it was ever set on this instance.
				return Schema.ElteTroSchema.Definition;
			}
		}

		#endregion

		#region Aom BLL Attributes
		[AomXmlAttribute]
		public UInt64 Created
		{
			set
			{
				// This holds the previous value reported to listeners. It is the stored value if
				// one exists, otherwise the schema default, and it stays null if the schema has no
				// entry either.
				object lastKnownValue;

				if ( !m_attributes.TryGetValue( "Created", out lastKnownValue ) )
				{
					AomAttribute attributeInfo;

					// The schema lookup uses the fully qualified name, while m_attributes uses the
					// short name "Created"; both strings must be changed together if the attribute
					// is renamed.
					if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.Created", out attributeInfo ) )
						lastKnownValue = Convert.ToUInt64( attributeInfo.Default );
				}

				PropertyArgs args = new PropertyArgs( this, "Created", true, value, lastKnownValue );

				// OnChanging fires before the dictionary is written, so handlers reading the
				// getter still see the old value.
				this.OnChanging(this, args);

				// The new value is stored before any transaction begins, so it is already visible
				// through the getter when the OnChanged handlers run.
				m_attributes[ "Created" ] = value;

				ValroTro.Aom.Transactions.Manager atm = this.TransactionManager;

				try
				{
					// Without a TransactionManager, the change events are raised with no
					// transaction around them.
					if ( atm != null )
						atm.BeginTransaction();
					// The same args object is reused for the after-change events, now marked as
					// Action.Set.
					args.Type = ValroTro.Aom.Events.Action.Set;

					this.OnChanged( this, args );
					this.OnPropertyChanged( "Created" );

					if ( atm != null )
						atm.Commit();
				}
				catch( Exception ex )
				{
					// If the handlers or the commit throw, the open transaction is rolled back and
					// the exception is passed on to the setter's caller.
					if ( atm != null )
						atm.Rollback();

					throw ex;
				}
			}

			get
			{
				object o;

				// A read tries the stored value first, then the schema default. For example, a
				// fresh object with no "Created" entry returns the schema default converted with
				// Convert.ToUInt64.
				if ( m_attributes.TryGetValue( "Created", out o ) )
					return Convert.ToUInt64(o);

				AomAttribute attributeInfo;

				if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.Created", out attributeInfo ) )
					return Convert.ToUInt64( attributeInfo.Default );

				// This is reached only when neither the instance nor the static schema has the
				// attribute.
				throw new ApplicationException( @"ERROR: The attribute 'ElteTro.WaveStatsFile.Created' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
			}
		}
		
		/// <summary>
		/// Deleted follows the same storage, default and event sequence as Created, keyed "Deleted"
		/// locally and "ElteTro.WaveStatsFile.Deleted" in the schema.
		/// </summary>
		[AomXmlAttribute]
		public UInt64 Deleted
		{
			set
			{
				object lastKnownValue;

				if ( !m_attributes.TryGetValue( "Deleted", out lastKnownValue ) )
				{
					AomAttribute attributeInfo;

					if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.Deleted", out attributeInfo ) )
						lastKnownValue = Convert.ToUInt64( attributeInfo.Default );
				}

				PropertyArgs args = new PropertyArgs( this, "Deleted", true, value, lastKnownValue );

				this.OnChanging(this, args);

				m_attributes[ "Deleted" ] = value;

				ValroTro.Aom.Transactions.Manager atm = this.TransactionManager;

				try
				{
					if ( atm != null )
						atm.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Set;

					this.OnChanged( this, args );
					this.OnPropertyChanged( "Deleted" );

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
				object o;

				if ( m_attributes.TryGetValue( "Deleted", out o ) )
					return Convert.ToUInt64(o);

				AomAttribute attributeInfo;

				if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.Deleted", out attributeInfo ) )
					return Convert.ToUInt64( attributeInfo.Default );

				throw new ApplicationException( @"ERROR: The attribute 'ElteTro.WaveStatsFile.Deleted' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
			}
		}
		
		/// <summary>
		/// Renamed follows the same pattern, keyed "Renamed"; its change events carry "Renamed" as
		/// the property name.
		/// </summary>
		[AomXmlAttribute]
		public UInt64 Renamed
		{
			set
			{
				object lastKnownValue;

				if ( !m_attributes.TryGetValue( "Renamed", out lastKnownValue ) )
				{
					AomAttribute attributeInfo;

					if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.Renamed", out attributeInfo ) )
						lastKnownValue = Convert.ToUInt64( attributeInfo.Default );
				}

				PropertyArgs args = new PropertyArgs( this, "Renamed", true, value, lastKnownValue );

				this.OnChanging(this, args);

				m_attributes[ "Renamed" ] = value;

				ValroTro.Aom.Transactions.Manager atm = this.TransactionManager;

				try
				{
					if ( atm != null )
						atm.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Set;

					this.OnChanged( this, args );
					this.OnPropertyChanged( "Renamed" );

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
				object o;

				if ( m_attributes.TryGetValue( "Renamed", out o ) )
					return Convert.ToUInt64(o);

				AomAttribute attributeInfo;

				if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.Renamed", out attributeInfo ) )
					return Convert.ToUInt64( attributeInfo.Default );

				throw new ApplicationException( @"ERROR: The attribute 'ElteTro.WaveStatsFile.Renamed' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
			}
		}
		
		/// <summary>
		/// PermissionsChanged follows the same pattern, keyed "PermissionsChanged" both in
		/// m_attributes and in the OnPropertyChanged notification.
		/// </summary>
		[AomXmlAttribute]
		public UInt64 PermissionsChanged
		{
			set
			{
				object lastKnownValue;

				if ( !m_attributes.TryGetValue( "PermissionsChanged", out lastKnownValue ) )
				{
					AomAttribute attributeInfo;

					if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.PermissionsChanged", out attributeInfo ) )
						lastKnownValue = Convert.ToUInt64( attributeInfo.Default );
				}

				PropertyArgs args = new PropertyArgs( this, "PermissionsChanged", true, value, lastKnownValue );

				this.OnChanging(this, args);

				m_attributes[ "PermissionsChanged" ] = value;

				ValroTro.Aom.Transactions.Manager atm = this.TransactionManager;

				try
				{
					if ( atm != null )
						atm.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Set;

					this.OnChanged( this, args );
					this.OnPropertyChanged( "PermissionsChanged" );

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
				object o;

				if ( m_attributes.TryGetValue( "PermissionsChanged", out o ) )
					return Convert.ToUInt64(o);

				AomAttribute attributeInfo;

				if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.PermissionsChanged", out attributeInfo ) )
					return Convert.ToUInt64( attributeInfo.Default );

				throw new ApplicationException( @"ERROR: The attribute 'ElteTro.WaveStatsFile.PermissionsChanged' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
			}
		}
		
		/// <summary>
		/// Blocked follows the same pattern, keyed "Blocked"; a read before any write returns the
		/// schema default for "ElteTro.WaveStatsFile.Blocked".
		/// </summary>
		[AomXmlAttribute]
		public UInt64 Blocked
		{
			set
			{
				object lastKnownValue;

				if ( !m_attributes.TryGetValue( "Blocked", out lastKnownValue ) )
				{
					AomAttribute attributeInfo;

					if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.Blocked", out attributeInfo ) )
						lastKnownValue = Convert.ToUInt64( attributeInfo.Default );
				}

				PropertyArgs args = new PropertyArgs( this, "Blocked", true, value, lastKnownValue );

				this.OnChanging(this, args);

				m_attributes[ "Blocked" ] = value;

				ValroTro.Aom.Transactions.Manager atm = this.TransactionManager;

				try
				{
					if ( atm != null )
						atm.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Set;

					this.OnChanged( this, args );
					this.OnPropertyChanged( "Blocked" );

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
				object o;

				if ( m_attributes.TryGetValue( "Blocked", out o ) )
					return Convert.ToUInt64(o);

				AomAttribute attributeInfo;

				if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.Blocked", out attributeInfo ) )
					return Convert.ToUInt64( attributeInfo.Default );

				throw new ApplicationException( @"ERROR: The attribute 'ElteTro.WaveStatsFile.Blocked' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
			}
		}
		
		/// <summary>
		/// TaggedFileCreated follows the same pattern, keyed "TaggedFileCreated".
		/// </summary>
		[AomXmlAttribute]
		public UInt64 TaggedFileCreated
		{
			set
			{
				object lastKnownValue;

				if ( !m_attributes.TryGetValue( "TaggedFileCreated", out lastKnownValue ) )
				{
					AomAttribute attributeInfo;

					if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.TaggedFileCreated", out attributeInfo ) )
						lastKnownValue = Convert.ToUInt64( attributeInfo.Default );
				}

				PropertyArgs args = new PropertyArgs( this, "TaggedFileCreated", true, value, lastKnownValue );

				this.OnChanging(this, args);

				m_attributes[ "TaggedFileCreated" ] = value;

				ValroTro.Aom.Transactions.Manager atm = this.TransactionManager;

				try
				{
					if ( atm != null )
						atm.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Set;

					this.OnChanged( this, args );
					this.OnPropertyChanged( "TaggedFileCreated" );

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
				object o;

				if ( m_attributes.TryGetValue( "TaggedFileCreated", out o ) )
					return Convert.ToUInt64(o);

				AomAttribute attributeInfo;

				if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.TaggedFileCreated", out attributeInfo ) )
					return Convert.ToUInt64( attributeInfo.Default );

				throw new ApplicationException( @"ERROR: The attribute 'ElteTro.WaveStatsFile.TaggedFileCreated' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
			}
		}
		
		/// <summary>
		/// TaggedFileOpened follows the same pattern, keyed "TaggedFileOpened".
		/// </summary>
		[AomXmlAttribute]
		public UInt64 TaggedFileOpened
		{
			set
			{
				object lastKnownValue;

				if ( !m_attributes.TryGetValue( "TaggedFileOpened", out lastKnownValue ) )
				{
					AomAttribute attributeInfo;

					if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.TaggedFileOpened", out attributeInfo ) )
						lastKnownValue = Convert.ToUInt64( attributeInfo.Default );
				}

				PropertyArgs args = new PropertyArgs( this, "TaggedFileOpened", true, value, lastKnownValue );

				this.OnChanging(this, args);

				m_attributes[ "TaggedFileOpened" ] = value;

				ValroTro.Aom.Transactions.Manager atm = this.TransactionManager;

				try
				{
					if ( atm != null )
						atm.BeginTransaction();
					args.Type = ValroTro.Aom.Events.Action.Set;

					this.OnChanged( this, args );
					this.OnPropertyChanged( "TaggedFileOpened" );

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
				object o;

				if ( m_attributes.TryGetValue( "TaggedFileOpened", out o ) )
					return Convert.ToUInt64(o);

				AomAttribute attributeInfo;

				if ( Schema.ElteTroSchema.Definition.Static.Attributes.TryGetValue( "ElteTro.WaveStatsFile.TaggedFileOpened", out attributeInfo ) )
					return Convert.ToUInt64( attributeInfo.Default );

				throw new ApplicationException( @"ERROR: The attribute 'ElteTro.WaveStatsFile.TaggedFileOpened' is not defined in the static schema ElteTro.Schema.ElteTroSchema.Definition.Static. This can only happen if there is a problem with the code generator or you have manually modified the code. " );
			}
		}
		
		#endregion

		/// <summary>
		/// Returns the Xml text provided by the base type, so string conversion and debugger
		/// display show the serialized form of all counters rather than the type name.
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
