/*
 * Pairs an object with the object that owns it; the parameterless constructor leaves both fields
 * null.
 */
using System;

namespace ValroTro.Aom.Transactions
{
	/// <summary>
	/// Summary description for ManagedObject.
	/// </summary>
	public class ManagedObject
	{
		public AomObjectBase Object;
		public AomObjectBase Owner;
		
		public ManagedObject()
		{
		}

		public ManagedObject(AomObjectBase theObject, AomObjectBase owner)
		{
			Object = theObject;
			Owner = owner;
		}
	}
}
