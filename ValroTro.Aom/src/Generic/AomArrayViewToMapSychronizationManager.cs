/*
 * Keeps an AomArray and an AomMap of the same item type in step, and stops direct edits of the
 * array from putting a duplicate key into the map. Initialize stores both collections and
 * subscribes to both collections' Changing and InternalValidating events. It also records the map
 * as the array's BoundMap. Uninitialize detaches those handlers again. When the map reports a
 * finished insert, remove, clear or property change, the map handlers copy it onto the array while
 * IsInEventHandlerFromMap is set, and that flag makes the array's Changing handler skip its
 * checks. Direct inserts and puts on the array are checked against the map's keys before they
 * happen, and ParseXml on the array is refused.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ValroTro.Aom.Events;
using System.Runtime.InteropServices;
using ValroTro.Aom.Transactions;
using Action = ValroTro.Aom.Events.Action;

namespace ValroTro.Aom.Generic
{
    /// <summary>
    /// This is the helper class that is used to help users bind AomMaps to AomArrays.
    /// The main benefit of an AomMap is the ability to do an Item(object key) query, to
    /// get a specific object out of a collection.
    /// 
    /// It turns out that this is written so generically that you may also use it to map
    /// AomArrays to AomArrays. Using it this way, you can use the format string from one
    /// IBindingList object to read in data bound to it's property.
    /// 
    /// This means that if you need to bind an AomArray to an AomArray, where one is sorted
    /// or has a filter, you can make use of this functionality even though strictly this class
    /// is referred to as for "Map"
    /// </summary>
    /// <typeparam name="T">This is the 'T' in the template that represents the type of collection.
    /// For example if you are collecting AomSpecification's this type should be an AomSpecification.
    /// If you are collecting AomRegKeyValueRestore's then this type should be an AomRegKeyValueRestore.
    /// Your restrictions are that this type must derive from AomObjectBase.</typeparam>
    /// <typeparam name="TKey">This is the 'TKey' in the template that represents the type of the 'Key' that
    /// is being used to collect the items in the database collection by. If you are collecting items
    /// keyed by a GUID, then the type here must be GUID. If you are collecting items keyed by a file
    /// name (string) then the type here must be string. If you are collecting items by numbers (int)
    /// then the type here must be int. Your restrictions are that this type must be a scalar type. (This
    /// means it cannot be another AomObjectBase type.)</typeparam>
    /// <requirements>This class helps you deal with the problems related to keeping the order
    /// of your collection in synch with the order of the AomArray. This class also assists
    /// you with keeping an AomMap bound the contents of AomArray.
    /// 
    /// This class helps you deal with the problem of having two collections of the same object
    /// type, one that is an AomMap, and one that is an AomArray.
    /// 
    /// More detailed info: Since this type of class is super-easy to use WITHOUT the need to
    /// pass any parameters to update the format strings, then why not just offer users the
    /// ability to make these kinds of bindings manually?
    /// 
    /// Answer:
    /// 
    /// a) Data bound controls must have a calling context in order to bind properly. For example,
    /// if an operation occurs on an ArrayView that is not predicted, the TM will have to instantiate
    /// cascading objects and pop all the way up to the root to build the calling context for that
    /// change. This cannot be done for us, because we don't know which root object we are talking
    /// about, and the collection in and of itself will not have a valid calling context. The only
    /// way to do this is to have some piece of code that catches change events and labels them with
    /// a calling context BEFORE the change is predicted. This is the reason for the requirements that
    /// you call BindAomObject for data-bound controls, and StreamToTransaction for external user code.
    /// Both of these methods bind the root object so that the manager can clone-n-pop to create
    /// valid calling contexts.
    /// 
    /// b) The process here is bidirectionally complex. For example the AomArray can be modified by
    /// outside code and this class must mirror changes to the AomArray onto the AomMap. This is always
    /// true. Unless the AomMap gets bound. Once an AomMap gets bound, then modifications to the AomArray
    /// can come from the AomMap if a control (that is bound to the map) goes back and inserts a new object
    /// into the collection. This means that the AomArraySync class must switch hats back and forth between
    /// being a synchronizer of AomArray to AomMap, and AomMap to AomArray. All push-and-pull synchronization
    /// capabilities must be dispensed with by this class when building or parsing XML, otherwise the TM would
    /// be caused to fail. (If you where to write this code, you'd find this a difficult task.) In addition,
    /// if somebody modified the AomMap in this case, the AomArray must remain consistent for the whole Transaction Time
    /// (TM speak) of the change. This means if a control was to insert an item into the map, the AomArray
    /// must predict that operation AND THEN query database to mirror what the TM was doing at that time of the
    /// UI event.
    /// 
    /// This is a lot of stuff the user shouldn't have to deal with.
    /// 
    /// c) The format string has undergone 3 different formulations at least. If any one of these classes
    /// had multiple copies of this interplay then altering the interplay would happen in 4-5 places
    /// instead of one. The more code that can be replaced with a single function call, the better
    /// chance we have of fixing problems when things go wrong.
    /// 
    /// If you are trying to bind an AomArray to an AomMap, this class can be used to make this happen.
    /// However, the same or similar functionality could be used to bind an AomArray to itself. Given
    /// this fact, the binding implementation was not done totally correctly. The way to fix this would
    /// be to have a creation naming convention that allows you to link in the methods contained in your
    /// IListObject to the generic AomMap. This way you would be able to deal safely with an Array to Array
    /// binding and Map to Array bindings.
    /// This rework would occur in the AomMap Stuff because all the hard implementations here are
    /// already in place.
    /// </requirements>
    public partial class AomArrayViewToMapSychronizationManager<T, TKey> where T : AomObjectBase
    {
        /// <summary>
        /// This is the array collection object that this class will use to keep in synch with map.
        /// IMPORTANT: If you are trying to bind this array to a map, this should be the array collection.
        /// However, if you are trying to bind a map to an array (which is less common) - you should make
        /// the array the Map and the map the ArrayCollection in your call to initialize the class.
        /// </summary>
        protected AomArray<T> ArrayCollection;

        /// <summary>
        /// This is the map collection object that this class will use to keep in synch with Array.
        /// IMPORTANT: If you are trying to bind this array to a map, this should be the map.
        /// However, if you are trying to bind a map to an array (which is less common) - you should make
        /// the array the Map and the map the ArrayCollection in your call to initialize the class.
        /// </summary>
        protected AomMap<TKey, T> MapCollection;

        /// <summary>
        /// Lets the class know if it is ready to work on the other objects.
        /// </summary>
        protected bool IsInitialized = false;

        /// <summary>
        /// Lets the class know if it is in the middle of an event handler that was caused by an HOL from Map
        /// </summary>
        protected bool IsInEventHandlerFromMap;

        /// <summary>
        /// Transaction manager handed to Initialize; PropagateTransactionManager can replace it
        /// later without touching the bindings.
        /// </summary>
        protected Manager Manager;

        /// <summary>
        /// Basic constructor.
        /// 
        /// Call Initialize to bind the two collections together so that the Array is always kept "behind" the Map,
        /// and Uninitialize to switch off the binding between the collections.
        /// </summary>
        public AomArrayViewToMapSychronizationManager() : base()
        {
        }

        /// <summary>
        /// Call this method to initialize the class and synchronize the two collections.
        /// </summary>
        /// <param name="mapCollection">This is the AomMap you would like to keep in synch. INITIALIZE/BEHIND.
        /// In this context behind means that the Map will be modified by the Array.</param>
        /// <param name="arrayCollection">This is the AomArray you would like to keep in synch. INITIALIZE/AHEAD.
        /// In this context ahead means that the Array is the master of the collection.</param>
        /// <param name="theManager"></param>
        public void Initialize(AomObjectBase arrayCollection, AomObjectBase mapCollection, Manager theManager)
        {
            // Both arguments are checked before anything is torn down, so a call with a null
            // argument throws and leaves any existing binding in place.
            if (arrayCollection == null)
            {
                throw (new ArgumentNullException("arrayCollection"));
            }
            if (mapCollection == null)
            {
                throw (new ArgumentNullException("mapCollection"));
            }

            // Detaches the handlers of any earlier binding first. Without this, a second
            // Initialize would leave the old collections subscribed, and rebinding the same
            // collections would subscribe every handler twice. Uninitialize returns at once on an
            // instance that was never initialized, so it can be called here unconditionally.
            Uninitialize();
            
            // The 'as' casts expect an AomArray<T> and an AomMap<TKey, T> with this manager's own
            // type parameters, or types derived from them.
            ArrayCollection = arrayCollection as AomArray<T>;
            MapCollection = mapCollection as AomMap<TKey, T>;
            Manager = theManager;

            //subscribe to on-array-changed-events
            ArrayCollection.InternalValidating += ArrayCollection_InternalValidating;
			ArrayCollection.Changing += ArrayCollection_Changing;
			// Records the map on the array as its BoundMap, so the array holds a reference to the
			// collection it is kept in step with.
			ArrayCollection.BoundMap = MapCollection;

            //subscribe to on-map-changed-events
            SubscribeToMap();

            // Set only after every subscription is in place, because Uninitialize reads this flag
            // to decide whether there is anything to detach.
            IsInitialized = true;
        }	//end of method Initialize()

        /// <summary>
        /// Receives the map's Changing events. It applies the same kind of source filter as the
        /// validating handler and holds IsInEventHandlerFromMap for the duration of the call.
        /// </summary>
        private void mapCollection_Changing(AomObjectBase sender, AomEventArgsBase eventArgs)
        {
            // Events get past this filter only when they were raised by the map itself, are
            // property-change notifications, or have as their source an item already in the array.
            // Anything else returns before the flag is touched.
            if (!eventArgs.Source.Equals(MapCollection) && (eventArgs.Type != Action.OnAfterPropertyChanged) && (ArrayCollection.IndexOf(eventArgs.Source as T) == -1))
            {
                return;
            }
            IsInEventHandlerFromMap = true;

            try
            {
                switch (eventArgs.Type)
                {
                    case Action.OnAfterInsert:
                    case Action.OnAfterRemove:
                    case Action.OnAfterClear:
                    case Action.OnAfterPropertyChanged:
                    default:
                        break;
                }
            }
            finally
            {
                // Cleared in finally so that an exception thrown during handling cannot leave the
                // array's Changing handler skipping its checks for good.
                IsInEventHandlerFromMap = false;
            }
        }	//end of event handler mapCollection_Changing

        /// <summary>
        /// Copies completed map changes onto the array. A new item is appended, or it replaces its
        /// older version in place. A removed item is taken out at its array position, a clear
        /// empties the array, and a property change refreshes the row that shows the changed item.
        /// </summary>
        private void mapCollection_InternalValidating(AomObjectBase sender, AomEventArgsBase eventArgs)
        {
            // Unlike the Changing filter, a property-change event passes here only when its source
            // is the map or an item held in the array.
            if (!eventArgs.Source.Equals(MapCollection) && (ArrayCollection.IndexOf(eventArgs.Source as T) == -1))
            {
                return;
            }
            // Set before the array is edited. When OnAfterInsert arrives the map already holds the
            // new key, so the array's own Changing handler would find it with ExistsInMap and
            // throw on the mirrored Add. The flag makes that handler return early while the change
            // is copied across.
            IsInEventHandlerFromMap = true;

            Action type = eventArgs.Type;
            try
            {
                switch (type)
                {
                    case Action.OnAfterInsert:
                    {
                        InsertArgs objectAsInsertEvent = eventArgs as InsertArgs;

                        //Get the old and new items
                        AomObjectBase oldItem = objectAsInsertEvent.OldData as AomObjectBase;
                        // OldData is treated as the item this insert displaced from the map, and
                        // NewData as the item now stored there. Both are cast to AomObjectBase so
                        // their key properties can be read.
                        AomObjectBase newItem = objectAsInsertEvent.NewData as AomObjectBase;

                        //If the key that the Map object has is the same as
                        //the key that we are bound to in our own map, then we don't have
                        //to add this to our collection because this array must be bound
                        //to it.
                        IAomMap theMap = objectAsInsertEvent.Source as IAomMap;

                        // The in-place replace path needs the event to come from a keyed map and
                        // to carry both an old and a new item. In every other case the new item is
                        // simply appended.
                        if ((theMap != null) && (oldItem != null) && (newItem != null))
                        {
                            // theMap.Key is the name of the key property. InvokeMember with
                            // GetProperty reads that property from both items by reflection, so T
                            // must expose a public property with exactly that name.
                            string key = theMap.Key;
                            
                            //can we cast these objects to a type with this key?
                            object oldValueOfKey = oldItem.GetType().InvokeMember(key, System.Reflection.BindingFlags.GetProperty, null, oldItem, null);
                            object newValueOfKey = newItem.GetType().InvokeMember(key, System.Reflection.BindingFlags.GetProperty, null, newItem, null);

                            string oldValueInsensitive = oldValueOfKey.ToString().ToUpper();
                            string newValueInsensitive = newValueOfKey.ToString().ToUpper();

                            // Keys are compared as upper-cased strings with case ignored, so an
                            // old key 'abc' and a new key 'ABC' count as the same key. On a match,
                            // the old item is swapped for the new one at its current array
                            // position, which keeps the array order, and the break skips the
                            // append below.
                            if (string.Compare(oldValueInsensitive, newValueInsensitive, true) == 0)	//CANONICAL
                            {
                                ArrayCollection.SetAt(ArrayCollection.IndexOf(oldItem as T), newItem as T);
                                break;
                            }
                        }
                        // Reached for a plain insert or for a replacement whose key changed. The
                        // new item goes to the end of the array, wherever it sits in the map.
                        ArrayCollection.Add(objectAsInsertEvent.NewData as T);

                        break;
                    }

                    case Action.OnAfterRemove:
                    {
                        RemoveArgs objectAsRemoveEvent = eventArgs as RemoveArgs;
                        // The removed map item is located in the array with IndexOf, and the array
                        // entry at that position is removed.
                        ArrayCollection.Remove(ArrayCollection.IndexOf(objectAsRemoveEvent.OldData as T));

                        break;
                    }

                    case Action.OnAfterClear:
                    {
                        // A clear of the map empties the whole array in one call rather than
                        // removing items one by one.
                        ArrayCollection.Clear();

                        break;
                    }

                    case Action.OnAfterPropertyChanged:
                    {
                        //make sure we notify our bindings that this object changed
                        //for when somebody is using the array view on more than one
                        //grid.

                        IAomArray arrayAsAomArray = ArrayCollection;
						// The array is searched through its IBindingList interface for the changed
						// item. A result of -1 means the item is not in this array, and then no
						// row is refreshed.
						int index = ((IBindingList)ArrayCollection).IndexOf(eventArgs.Source);

						if (index != -1)
						{
							// Notifies UI listeners that only the row at this index changed, so
							// every grid bound to the array view redraws that row.
							arrayAsAomArray.NotifyUIListeners(index);
						}
						break;
                    }

                    // Before-events from the map are ignored here; the array copies a change only
                    // once the map reports it complete.
                    case Action.OnBeforeInsert:		//NOT HANDLED INDEX-RELATED NOT HANDLED
                    case Action.OnBeforeRemove:		//NOT HANDLED INDEX-RELATED NOT HANDLED
                        break;

                    default:
                        break;
                }
            }
            finally
            {
                // Reset even when copying a change throws, so later direct edits of the array are
                // checked again.
                IsInEventHandlerFromMap = false;
            }
        }	//end of event handler mapCollection_InternalValidating

        /// <summary>
        /// Call this method to stop the collections from being synchronized.
        /// </summary>
        public void Uninitialize()
        {
            // Makes calls before Initialize, and repeated calls, into no-ops.
            if (IsInitialized == false)
            {
                return;
            }

            // Handlers are removed while ArrayCollection and MapCollection still refer to the
            // collections; once the fields are nulled below, there is nothing left to unsubscribe
            // from.
            UnsubscribeFromMap();

            ArrayCollection.InternalValidating -= ArrayCollection_InternalValidating;
			ArrayCollection.Changing -= ArrayCollection_Changing;
			ArrayCollection = null;
            MapCollection = null;
            IsInitialized = false;
        }

        /// <summary>
        /// Checks changes made directly to the array before they take effect. An exception thrown
        /// here stops an insert or put whose key is already present in the bound map.
        /// </summary>
        private void ArrayCollection_Changing(AomObjectBase sender, AomEventArgsBase eventArgs)
        {
            // Changes that the map handlers are copying onto the array have already been accepted
            // by the map, so they pass unchecked.
            if (IsInEventHandlerFromMap)
            {
                return;
            }

            switch (eventArgs.Type)
            {
                case Action.OnBeforeParseXml:
                    // The array view is filled from its map, so ParseXml on it is refused outright
                    // with an exception.
                    throw (new ApplicationException("You cannot call ParseXml on an array view. \n"));

                case Action.OnBeforeInsert:
                {
                    InsertArgs objectAsInsertArgs = eventArgs as InsertArgs;
                    // A single insert collides when the new item's key property value already
                    // exists in the map. The error message names the key property and shows the
                    // inserted item's string form.
                    bool collision = ExistsInMap(objectAsInsertArgs.NewData as AomObjectBase, MapCollection);
                    if (collision)
                    {
                        throw (new AomApplicationException("ERROR: The '" + MapCollection.Key + "' property is used as a key in a keyed collection and setting it to a value of '" + Convert.ToString(((InsertArgs) eventArgs).NewData) + "' would cause two objects in that collection to have the same key. "));
                    }

                    break;
                }

                case Action.OnBeforeInsertMultiple:
                {
                    InsertMultipleArgs objectAsInsertMultipleArgs = eventArgs as InsertMultipleArgs;
                    // Multiple and collection inserts are rejected as a whole if any one item's
                    // key is already in the map; the message does not say which item collided.
                    bool collision = ExistsInMap(objectAsInsertMultipleArgs.NewItems, MapCollection);
                    if (collision)
                    {
                        throw (new AomApplicationException("ERROR: You have tried to insert at least one item into the array but it already exists in the bound map. "));
                    }
                    break;
                }

                case Action.OnBeforeInsertCollection:
                {
                    InsertCollectionArgs objectAsInsertCollectionArgs = eventArgs as InsertCollectionArgs;
                    bool collision = ExistsInMap(objectAsInsertCollectionArgs.NewItems, MapCollection);
                    if (collision)
                    {
                        throw (new AomApplicationException("ERROR: You have tried to insert at least one item into the array but it already exists in the bound map. "));
                    }
                    break;
                }

                case Action.OnBeforePutItem:
                {
                    PutItemArgs objectAsPutItemArgs = eventArgs as PutItemArgs;
                    // For a put, an existing key is allowed only when it belongs to the very item
                    // being replaced.
                    bool collision = ExistsInMap(objectAsPutItemArgs.NewData, MapCollection);
                    if (collision)
                    {
                        //Get what is currently at the index position. Is so this is legal, else it is not.
                        object oldItem = MapCollection.Item ((TKey) objectAsPutItemArgs.NewData.QueryAttribute (MapCollection.Key));

                        //Grab the index of the current object
                        int indexOfObject = ArrayCollection.IndexOf(oldItem as T);

                        //If it is at the index being modified, this is not a collision and we are OK.
                        if (indexOfObject.Equals(objectAsPutItemArgs.Index))
                        {
                            return;
                        }

                        throw (new AomApplicationException("ERROR: The '" + MapCollection.Key + "' property is used as a key in a keyed collection and setting it to a value of '" + Convert.ToString(((PutItemArgs) eventArgs).NewData) + "' would cause two objects in that collection to have the same key. "));
                    }

                    break;
                }

                //UNHANDLED
                case Action.OnAfterPutItem:
                // Only insert, multiple insert, collection insert and put are checked; every
                // change type listed here returns without any check.
                case Action.OnBeforePropertyChanged:
                case Action.OnAfterPropertyChanged:
                case Action.OnAfterInsert:
                case Action.OnBeforeRemove:
                case Action.OnAfterRemove:
                case Action.OnBeforeSwap:
                case Action.OnAfterSwap:
                case Action.OnBeforeClear:
                case Action.OnAfterClear:
                case Action.OnBeforeRemoveMultiple:
                case Action.OnAfterRemoveMultiple:
                case Action.OnAfterInsertMultiple:
                case Action.OnBeforeReorder:
                case Action.OnAfterReorder:
                case Action.OnBeforeUnreorder:
                case Action.OnAfterUnreorder:
                case Action.OnAfterInsertCollection:
                case Action.OnBeforeRemoveCollection:
                case Action.OnAfterRemoveCollection:
                case Action.OnBeforeReset:			//involved in cut, paste and select all
                case Action.OnAfterReset:			//involved in cut, paste and select all
                case Action.OnBeforeInvokeMethod:	//NOTE: this can never happen on the array
                case Action.OnAfterInvokeMethod:	//NOTE: this can never happen on the array
                    return;
            }
        }

        /// <summary>
        /// Returns true if this object is in the map.
        /// </summary>
        /// <param name="theObject">This must be this type of object you are planning to insert into the map.</param>
        /// <param name="theMap">This is the AomMap that you want to check agains.</param>
        public bool ExistsInMap(AomObjectBase theObject, IAomMap theMap)
        {
            // Both arguments are required; a null is rejected instead of being read as 'not
            // present'.
            if (theObject == null)
            {
                throw (new ArgumentNullException("theObject"));
            }
            if (theMap == null)
            {
                throw (new ArgumentNullException("theMap"));
            }

            string objectKey = theMap.Key;
            // Reads the item's value for the map's key property through QueryAttribute and asks
            // the map whether that key is present. For example, with a map keyed on 'Name', an
            // item whose Name is 'Setup' gives true when the map already holds a 'Setup' entry.
            object keyValue = theObject.QueryAttribute(objectKey);
            return theMap.Exists(keyValue);
        }

		/// <summary>
		/// Returns true if any of the items passed to us via the IList are in the map.
		/// </summary>
		/// <param name="theItems">This must be are collection type that holds thier type T or derived from type T.</param>
		/// <param name="theMap">This is the AomMap that you want to check agains.</param>
		public bool ExistsInMap(IList theItems, IAomMap theMap)
		{
			//loop all the items, return true if any exist
			foreach (T theItem in theItems)
			{
				// The foreach casts every element to T, so a list holding an element of another
				// type throws InvalidCastException. The first item whose key is found in the map
				// ends the loop with true.
				if (ExistsInMap((AomObjectBase)theItem, theMap))
				{
					return true;
				}
			}

			// An empty list, or a list none of whose keys is in the map, gives false.
			return false;
		}	//end of ExistsInMap()

        /// <summary>
        /// This method subscribes the little helpers in this class to the map.
        /// </summary>
        public void SubscribeToMap()
        {
            //subscribe to events for the map causing an update of the array
            MapCollection.Changing += mapCollection_Changing;
            // Both events are subscribed: InternalValidating carries the work of copying changes
            // to the array, while Changing is given the same source filter and flag. MapCollection
            // must already be set by Initialize. Calling this again while subscribed adds each
            // handler a second time, because C# events accept duplicate subscriptions.
            MapCollection.InternalValidating += mapCollection_InternalValidating;
        }

        /// <summary>
        /// This method unsubscribes the little helpers in this class to the map.
        /// </summary>
        public void UnsubscribeFromMap()
        {
            //unsubscribe from events for the map causing an update of the array
            MapCollection.Changing -= mapCollection_Changing;
            // Removing a handler that is not subscribed has no effect, so this can run even when
            // the map handlers are already detached; MapCollection must still be set.
            MapCollection.InternalValidating -= mapCollection_InternalValidating;
        }

        /// <summary>
        /// Use this utility to add items from the array->map
        /// 
        /// Note: This useful for when you are trying to bind an array to a map and
        /// you need to add all the items to the map in order for the load procedure
        /// to work correctly.
        /// 
        /// Also note: Make sure that you modify the AomArray collection over load or you will
        /// get an error because this assumes the array is complete and then overwrites it's
        /// contents.
        /// </summary>
        /// <param name="theMap">This is the map you want to insert the contents of the array
        /// into. Make sure that this map is empty first or you will create data related collisions.</param>
        /// <param name="items">This is a list of objects of the same type <T> or derived from T.</param>
        public void AddListOfItemsToMapHelper(AomMap<TKey, T> theMap, IList items)
        {
            if (theMap == null)
            {
                throw (new ArgumentNullException("theMap"));
            }
            if (items == null)
            {
                throw (new ArgumentNullException("items"));
            }

            // Walks the list from the last index to the first, so items reach the map in reverse
            // order: for [a, b, c] the map receives c, then b, then a. Each Add goes to the map
            // only; the list itself is not changed.
            for (int i = (items.Count - 1); i >= 0; i--)
            {
                // 'as T' turns an element that is not a T into null, and that null is what gets
                // passed to Add.
                T item = items[i] as T;
                theMap.Add(item);
            }
        }

        public virtual void PropagateTransactionManager(Manager theManager)
        {
            // Replaces only the stored Manager reference; the bound collections and their
            // subscriptions stay as they are.
            Manager = theManager;
        }
    }	//end of class
}	//end of namespace
