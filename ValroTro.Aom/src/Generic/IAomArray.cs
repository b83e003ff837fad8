/*
 * Contract for an ordered object collection. Methods that place an item come in pairs, one of
 * which also returns through actualIndex the position the item actually took. Besides single adds,
 * inserts, removes, swaps and indexed get and set, it covers batch moves, removals and inserts
 * whose positions are passed as one indices string, contiguous list inserts and removals that can
 * hand back the removed items as another array, and an InternalRemove that lets the caller choose
 * whether to take a lock and fire events.
 */
using System;
using System.Collections;

namespace ValroTro.Aom.Generic
{
    public interface IAomArray
	{
		void Add(object newObject, out int actualIndex);

		void Add(object newObject);

		void InsertBefore(object newObject, int index, out int actualIndex);

		void InsertBefore(object newObject, int index);

		void InsertAfter(object newObject, int index, out int actualIndex);

		void InsertAfter(object newObject, int index);

		object Remove(int index);

		object InternalRemove(bool takeLock, bool fireEvents, int index);

		void Swap(int firstIndex, int secondIndex);
		void Clear();

		object New();

		object New(int index);

		object New(int index, out int actualIndex);

		object GetAt(int index);

		object SetAt(int index, object newObject);

		void Reorder(string indices, int targetIndex);
		void Unreorder(string indices, int targetIndex);
		void RemoveMultiple(string indices, out IAomArray oldItems);
		void RemoveMultiple(string indices);
		void InsertMultiple(string indices, System.Collections.IList newItems);
		void InsertCollectionBefore(System.Collections.IList newItems, int index, out int actualIndex);
		void InsertCollectionBefore(System.Collections.IList newItems, int index);
		void InsertCollectionAfter(System.Collections.IList newItems, int index);
		void AppendCollection(IList newItems);
		void RemoveCollection(int firstIndex, int length, out IAomArray oldItems);
		void NotifyUIListeners(int index);

		IAomMap BoundMap { get; }

        System.Boolean IsNull { get; }
		System.Boolean IsViewArray { get; }
        System.Int32 Count { get; }
	}
}
