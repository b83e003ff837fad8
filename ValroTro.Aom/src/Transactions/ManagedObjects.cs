/*
 * Dictionary from each AomObjectBase to its ManagedObject, with keys compared by the key type's
 * default equality; adding the same object twice throws ArgumentException.
 */
using System.Collections.Generic;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Schema.Structures;

namespace ValroTro.Aom.Transactions
{	
	/// <summary>
	/// Class that represents all objects currently managed by the transaction manager, eg. typically the root objects
	/// that have the OpenForTransaction() call made on them before reading/writing
	/// </summary>
	public class ManagedObjects : Dictionary<AomObjectBase,ManagedObject>
	{
		public ManagedObjects()
		{
			
		}
	}

}
