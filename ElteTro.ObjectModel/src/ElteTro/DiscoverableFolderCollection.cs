/*
 * An ordered Aom array of DiscoverableFolder items, backed by a List that the constructor creates.
 * Two ManufactureInstance overloads build instances; each may defer to a registered subclass and
 * always calls Reset. The isViewArray flag is passed straight through to the AomArray base.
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

namespace ElteTro
{
	#region AomClass DiscoverableFolderCollection

	#region Aom Type Declaration

	[AomXmlClass( FullyQualifiedName="ElteTro.DiscoverableFolderCollection" )]
	public class DiscoverableFolderCollection : AomArray< DiscoverableFolder >
	{
		#region Constructors and Manufacturing/Factory Methods

		// defaultConstructor (for non-viewarrays)
		protected DiscoverableFolderCollection( bool isViewArray )
			: base( isViewArray )
		{
			// Each instance gets its own empty list, so two collections never share items.
			m_collection = new List< DiscoverableFolder >();
		}
		
		/// <summary>
		/// The parameterless form always asks for a non-view array, by passing false either to the
		/// subclass factory or to the constructor.
		/// </summary>
		public static DiscoverableFolderCollection ManufactureInstance()
		{
			DiscoverableFolderCollection obj = null;

			if ( ( SubClassAssembly != null ) && ( SubClassName != null ) && ( SubClassName.Length > 0 ) )
			{
				Type subclass = SubClassAssembly.GetType( SubClassName, true );

				obj = subclass.InvokeMember( "ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, new object[] { false } ) as DiscoverableFolderCollection;

				if ( obj == null )
				{
				}
			}
			else
			{
				obj = new DiscoverableFolderCollection( false );
			}

			obj.Reset();

			return obj;
		}
		
		/// <summary>
		/// This uses the same subclass check as above and forwards isViewArray as the single
		/// reflection argument. A registered subclass therefore needs a static ManufactureInstance
		/// that takes one bool.
		/// </summary>
		public static DiscoverableFolderCollection ManufactureInstance( bool isViewArray )
		{
			DiscoverableFolderCollection obj = null;

			if ( ( SubClassAssembly != null ) && ( SubClassName != null ) && ( SubClassName.Length > 0 ) )
			{
				Type subclass = SubClassAssembly.GetType( SubClassName, true );

				obj = subclass.InvokeMember( "ManufactureInstance", System.Reflection.BindingFlags.InvokeMethod, null, null, new object[] { isViewArray } ) as DiscoverableFolderCollection;

				if ( obj == null )
				{
				}
			}
			else
			{
				obj = new DiscoverableFolderCollection( isViewArray );
			}

			// Reset is applied after construction on both paths, so the returned collection always
			// starts in its reset state.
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
			get { return @"ElteTro.DiscoverableFolderCollection"; }
		}

		[CategoryAttribute("Aom Schema Definition")]
		public override Definition AomSchemaDefinition
		{
			get
			{
				// Element and attribute definitions for this collection are resolved against
				// ElteTro.Schema.ElteTroSchema.
				return ElteTro.Schema.ElteTroSchema.Definition;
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
}
