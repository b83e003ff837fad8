/*
 * Thrown when adding or assigning an object that already has an owner; the parameterless form
 * supplies a default message.
 */
using System;

namespace ValroTro.Aom
{
	public class AomObjectAlreadyOwnedException:System.ApplicationException
	{
		public AomObjectAlreadyOwnedException():base("ERROR: You have tried to add or assign an object that is already owned. "){}

		public AomObjectAlreadyOwnedException(string str):base(str){}
	}
}
