/*
 * Generic tree node for a model element: a node type name, attribute values and enum values keyed
 * by name, and child elements held in a list, a name map, an array list and a keyed-collection
 * map.
 */
using System.Collections.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Xml;
using ValroTro.Aom.Serialization;

namespace ValroTro.Aom.Serialization
{	
	/// <summary>
	/// Represents a simple non extensible element in the model.
	/// </summary>
	public class SimpleElement
	{
		public string						NodeType;
		public Dictionary<string, object>	Attributes;
		public Dictionary<string, string>	Enums;
        public List<SimpleElement>                 ElementList;
		public Dictionary<string, SimpleElement>	ElementMap;
        public List<SimpleElement>                 ElementArrayList;
		public Dictionary<string,SimpleElement>		KeyedCollectionElementMap;
		/// <summary>
		/// All six containers are created empty, so callers can add to them straight away.
		/// </summary>
		public SimpleElement()
		{
			Attributes	= new Dictionary<string, object>();
			Enums		= new Dictionary<string,string>();
			ElementList	= new List<SimpleElement>();
			ElementMap	= new Dictionary<string,SimpleElement>();
            ElementArrayList = new List<SimpleElement>();
			KeyedCollectionElementMap = new Dictionary<string, SimpleElement>();
		}
	}

}
