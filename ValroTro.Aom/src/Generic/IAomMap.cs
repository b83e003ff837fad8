/*
 * Contract for a keyed map of objects: add, remove, lookup and existence by key, creation, count
 * and an array view.
 */
namespace ValroTro.Aom.Generic
{
	public interface IAomMap
	{
        void Add(object theObject);
		object Remove(object theKey);
		bool Exists(object theKey);
		string Key{ get; }
		AomObjectBase Item(object key);
		AomObjectBase ArrayView { get; }
		AomObjectBase New(bool bToAdd);
		int Count { get; }
	}
}
