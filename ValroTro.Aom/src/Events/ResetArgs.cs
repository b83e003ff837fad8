/*
 * Event arguments for a reset, typed OnBeforeReset, carrying the source object, its path and
 * whether the event propagates.
 */
using System;

namespace ValroTro.Aom.Events
{
	/// <summary>
	/// Summary description for ResetArgs.
	/// </summary>
	public class ResetArgs : AomEventArgsBase
	{
		public ResetArgs(AomObjectBase theSource, string thePath, bool propagate) : base ()
		{
			// Track sender
			Source = theSource;

			// Track current path
			Path = thePath;

			Propagate = propagate;

			Type = Action.OnBeforeReset;
		}
	}
}
