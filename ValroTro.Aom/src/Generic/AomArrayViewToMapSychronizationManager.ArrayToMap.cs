/*
 * The array -> map half of the binding: a finished insert, remove or clear made directly on the
 * array view is copied onto the map. The map's handlers are detached while the copy runs, so the
 * map does not copy the same change back onto the array.
 */
using ValroTro.Aom.Events;
using Action = ValroTro.Aom.Events.Action;

namespace ValroTro.Aom.Generic
{
    public partial class AomArrayViewToMapSychronizationManager<T, TKey> where T : AomObjectBase
    {
        private void ArrayCollection_InternalValidating(AomObjectBase sender, AomEventArgsBase eventArgs)
        {
            // Changes copied from the map, and events that items raise through the array, are not
            // the array's own edits.
            if (IsInEventHandlerFromMap || !ArrayCollection.Equals(eventArgs.Source))
            {
                return;
            }

            UnsubscribeFromMap();
            try
            {
                switch (eventArgs.Type)
                {
                    case Action.OnAfterInsert:
                        MapCollection.Add(((InsertArgs)eventArgs).NewData as T);
                        break;

                    case Action.OnAfterRemove:
                        T oldItem = ((RemoveArgs)eventArgs).OldData as T;
                        MapCollection.Remove((TKey)oldItem.QueryAttribute(MapCollection.Key));
                        break;

                    case Action.OnAfterClear:
                        MapCollection.Clear();
                        break;
                }
            }
            finally
            {
                SubscribeToMap();
            }
        }
    }
}
