/*
 * Schema description of one class: its names, the namespace and class it extends, maps of
 * attributes, enums, contained objects, properties, references and methods, and its inheritance
 * list. AomAttributeMap and AomEnumMap are string-keyed dictionaries that AomClass uses for its
 * attributes and enums.
 */
using System.Collections.Generic;
using ValroTro.Aom.Generic;

namespace ValroTro.Aom.Schema.Structures
{
	#region AomClass class definition	
	public class AomAttributeMap : Dictionary<string, AomAttribute>
	{
		public AomAttributeMap() : base()
		{
		}
	}

	public class AomEnumMap : Dictionary<string, AomEnum>
	{
		public AomEnumMap() : base()
		{
		}
	}
	

	public class AomClass
	{		
		public bool							IsCollection;	// whether or not this class is a AOM enforced collection i.e. derived from IAomCollection
		public bool							IsKeyedCollection;	// whether or not this class is a AOM enforced key collection i.e. derived from IAomKeyCollection
		public string						Name;
		public string						FullyQualifiedName;
		public string						ParentNamespaceName;
		public AomAttributeMap				Attributes;
		public AomEnumMap					Enums;
		public AomObjectMap					Objects;
		/// <summary>
		/// ElemType and Key, like the name fields, stay null until set.
		/// </summary>
		public string						ElemType;
		public string						Key;	// used by keyed collections to get definition of key
		public string						ExtendsNamespaceName;
		public string						ExtendsClassName;
		public AomNameValuePairsMap			Properties;
        public AomClassList                 InheritanceList;
		public AomReferenceMap				References;
        public AomMethodMap                 Methods;
		
		/// <summary>
		/// All collections are created empty here, so a definition with no entries still has
		/// non-null maps to enumerate.
		/// </summary>
		public AomClass()
		{
			IsCollection				= false;
			IsKeyedCollection			= false;
			
			Attributes					= new AomAttributeMap();
			Enums						= new AomEnumMap();
			Objects						= new AomObjectMap();
			Properties					= new AomNameValuePairsMap();
            InheritanceList             = new AomClassList();
			References					= new AomReferenceMap();
            Methods                     = new AomMethodMap();
		}
	}
	#endregion
}
