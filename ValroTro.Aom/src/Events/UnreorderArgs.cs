/*
 * Event arguments for undoing a reorder: every field comes from ReorderArgs, and only the event
 * type is switched to OnBeforeUnreorder.
 */
using System;

namespace ValroTro.Aom.Events
{
	/// <summary>
	/// Summary description for UnreorderArgs.
	/// </summary>
	public class UnreorderArgs : ReorderArgs
	{
		public UnreorderArgs(AomObjectBase theSource, string thePath, bool propagate, string indices, int targetIndex) : base(theSource, thePath, propagate, indices, targetIndex)
		{
			Type = Action.OnBeforeUnreorder;
		}
	}
}
