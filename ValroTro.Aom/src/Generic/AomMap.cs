/*
 * Keeps items of type T in a dictionary whose key is the value of one property of each item, named
 * by a string and read or written by reflection. Add, New, Remove and Clear each go through an
 * Internal*Impl method, which raises Changing before touching the dictionary, then updates
 * subscriptions and ownership, then raises Changed inside a transaction from TransactionManager,
 * rolling back and rethrowing on failure. The map re-raises each owned item's Changing and
 * InternalValidating events as its own. On the way it rewrites the event path to Item("key"),
 * rejects Reset and ParseXml on members, blocks key changes that would collide, and re-keys the
 * dictionary after a key property changes. A synchronization manager links an optional array view
 * to the map.
 */
namespace ValroTro.Aom.Generic
{
	using System;
	using System.Reflection;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml;
	using ValroTro.Aom.Events;
	using ValroTro.Aom.Transactions;
    using ValroTro.Aom.Xml;
	using Action = ValroTro.Aom.Events.Action;

	/// <summary>
	/// T must derive from AomObjectBase, and for New it must expose a static ManufactureInstance
	/// method. TKey must match the type of the property named by m_key, since reflected values are
	/// cast straight to TKey.
	/// </summary>
	public class AomMap<TKey,T>: AomObjectBase, IAomMap, System.Collections.Generic.IEnumerable<T> where T:AomObjectBase
	{
		/// <summary>
		/// Uses the default equality comparer of TKey.
		/// </summary>
		public AomMap():base()
		{
			m_key = "";
			m_collection = new Dictionary<TKey,T>();
            ArraySynchronizationManager = new AomArrayViewToMapSychronizationManager<T, TKey>();
		}

        /// <summary>
        /// The comparer decides which keys are equal. With a case-insensitive string comparer, "A"
        /// and "a" are one key, so adding the second replaces the first and Exists finds either.
        /// </summary>
        public AomMap(IEqualityComparer<TKey> theComparer)
        {
            m_key = "";
            m_collection = new Dictionary<TKey, T>(theComparer);
            ArraySynchronizationManager = new AomArrayViewToMapSychronizationManager<T, TKey>();
        }

        /// <summary>
        /// Appends every item after whatever the base adds, in dictionary enumeration order.
        /// </summary>
        public override void UnionObjects(List<AomObjectBase> objects)
		{
			base.UnionObjects(objects);
		    foreach(KeyValuePair<TKey,T> kvp in m_collection)
			{
				AomObjectBase obj = kvp.Value;
				objects.Add(obj);
			}
		}

		public override AomObjectBase NullifyObject(AomObjectBase theObject)
		{
			// Works through the array view, or the dictionary while no view is set, and returns
			// null when the object is not found.
			if (m_arrayView == null)
			{
				foreach (KeyValuePair<TKey,T> kvp in m_collection)
				{
					if (Object.ReferenceEquals(kvp.Value, theObject)) return InternalRemove(true, true, kvp.Key);
				}
				return null;
			}
			int index = ArrayView.IndexOf(theObject as T);if(index == -1)return null;
			return (AomObjectBase)ArrayView.Remove(index);
        }

		protected override void ResetPrimitiveTypes()
		{
			base.ResetPrimitiveTypes();
			GiveAttributesDefaultValue();
		}

		/// <summary>
		/// Drops items straight from the dictionary. This method raises no Changing or Changed
		/// events, but unsubscribes and releases the items first.
		/// </summary>
		protected override void ResetObjects()
		{
			base.ResetObjects();
			UnsubscribeFromAllElements();
			m_collection.Clear();
            if (m_arrayView != null)
            {
                //early on in the construction process ArrayView may be null if a derived class is calling Clear in its constructor. Just leave it null.
                m_arrayView.Clear();
            }
            ResetNamingServiceCounter();
		}

		[System.ComponentModel.Category("Aom Map")]		
		public string Key
		{
			get
			{
				return m_key;
			}
		}

		[System.ComponentModel.Category("Aom Map")]		
		public int Count
		{
			get
			{
				return m_collection.Count;
			}
		}

		/// <summary>
		/// An item whose key is already present replaces the existing item rather than being
		/// rejected. The replaced item is unsubscribed and loses its owner.
		/// </summary>
		public void Add(T newObject)
		{
			InternalInsert(true,true,newObject);
		}

        /// <summary>
        /// The default value becomes the key for New(). For a string key that is null, so New()
        /// throws ArgumentNullException. For an int key it is 0, so New() returns any existing item
        /// keyed 0 instead of creating one.
        /// </summary>
        protected virtual TKey NextKey()
        {
            return default(TKey);
        }

		public T New()
		{
			return New(true);
		}

        /// <summary>
        /// With bToAdd false, the instance is built and its key property set, but it is not
        /// inserted, owned or subscribed. The caller can pass it to Add later. With true, an
        /// existing item with that key is returned as is.
        /// </summary>
        public T New(bool bToAdd)
        {
            TKey key = NextKey();

            if (bToAdd)
            {
                return New(key);
            }
            else
            {
                T newInstance = typeof(T).InvokeMember("ManufactureInstance", BindingFlags.InvokeMethod, null, null, null) as T;

                Object[] args = { key };

                typeof(T).InvokeMember(m_key, BindingFlags.SetProperty, null, newInstance, args);

                return newInstance;
            }
        }

		public T New(TKey theValue)
		{
			return InternalNew(true,true,theValue);
		}

		/// <summary>
		/// A null key throws before the lookup. An absent key just returns false.
		/// </summary>
		public bool Exists(TKey keyValue)
		{
			if(keyValue == null)
			{
				throw new ArgumentNullException("newObject");
			}

			T outValue;
			
			return m_collection.TryGetValue(keyValue,out outValue);
		}

		public void Clear()
		{
			InternalClear(true,true);
		}
	
		public T Remove(TKey keyValue)
		{
			return InternalRemove(true,true,keyValue);
		}

		/// <summary>
		/// Returns default(T), null for these reference types, when the key is absent, rather than
		/// throwing.
		/// </summary>
		public T Item(TKey keyValue)
		{
			if(keyValue == null)
			{
				throw new ArgumentNullException("keyValue");
			}
			
			T outValue = default(T);
			
			m_collection.TryGetValue(keyValue,out outValue);

			return outValue;		
		}

		protected T InternalRemove(bool takeLock,bool fireEvents,TKey keyValue)
		{
			return InternalRemoveImpl(takeLock,fireEvents,keyValue);
		}

		/// <summary>
		/// Changing is raised before anything changes, so a handler that throws leaves the
		/// dictionary and the item untouched. Only the Changed notification runs between
		/// BeginTransaction and Commit. The removal and release of ownership come before that.
		/// </summary>
		protected T InternalRemoveImpl(bool takeLock, bool fireEvents, TKey keyValue)
		{
			if(keyValue == null)
			{
				throw new ArgumentNullException("keyValue");
			}

            T outValue;
            bool val = m_collection.TryGetValue(keyValue, out outValue);

            if (val == false)
			{
				throw new System.ArgumentException("The keyValue argument value passed to the Remove method is invalid because it does not exist in the collection. ");
			}
			
			// Built even when events are off, but it is passed to handlers only when fireEvents is
			// true.
			RemoveArgs ev = new RemoveArgs(this,"",fireEvents,keyValue,outValue);
			
            if (fireEvents)
            {
                OnChanging(this, ev);
            }

			m_collection.Remove(keyValue);	

            UnsubscribeFromElement(outValue, true);
			
			// Read once, so the same manager begins, commits or rolls back even if the property
			// changes during the handlers.
			Manager tempManager = TransactionManager;

			try
			{
                if (tempManager != null)
                {
                    tempManager.BeginTransaction();
                }
				
                if (fireEvents)
                {
                    ev.Type = Action.OnAfterRemove;

                    OnChanged(this, ev);

                }

                if (tempManager != null)
                {
                    tempManager.Commit();
                }
			}
			catch(Exception ex)
			{
			    if(tempManager != null) 
			    {
			        tempManager.Rollback();
			    } 

			    throw ex;
			}

			return outValue;
		}

		/// <summary>
		/// Names the public property of T used as the key. An empty string is accepted here.
		/// </summary>
		protected void SetKey(string key)
		{
			if(key == null)
			{
				throw new ArgumentNullException("key");
			}

			m_key = key;
		}

		protected void InternalInsert(bool takeLock,bool fireEvents, T newObject)
		{
			InternalInsertImpl(takeLock,fireEvents,newObject);
		}

		/// <summary>
		/// The ownership check comes first, so an item already held by this or any other owner
		/// cannot be inserted. That also covers inserting the same item twice.
		/// </summary>
		protected void InternalInsertImpl(bool takeLock,bool fireEvents, T newObject)
		{
			if(newObject == null)
			{
				throw new ArgumentNullException("newObject");
			}

			if(newObject.IsOwned == true)
			{
				throw new AomObjectAlreadyOwnedException();
			}

			System.Type type = newObject.GetType();

			// Read from the runtime type of newObject, so a property declared on a subclass of T
			// is found too.
			TKey keyValue = (TKey)type.InvokeMember(m_key,BindingFlags.GetProperty,null,newObject,null);	
			
			if(keyValue == null)
			{
				throw new System.NullReferenceException("Method: AomMap.Add\r\nThe '" + m_key + "' property of newObject is null. You need to ensure that all properties on objects that can be used as keys are never be null. ");
			}
			T outValue;

			// The result is ignored. outValue stays null when no item holds the key, and otherwise
			// names the item about to be replaced.
			m_collection.TryGetValue(keyValue,out outValue);

			InsertArgs ev = null;

			if(fireEvents)
			{
				ev = new InsertArgs(this,"",fireEvents,newObject,outValue,keyValue);
			}
			
            if (fireEvents)
            {
                OnChanging(this, ev);
            }
			
			// Example: a map keyed by "Name" holds A with Name "x", and B with Name "x" is added.
			// Changing sees new B and old A, the dictionary slot "x" becomes B, B is owned by the
			// map, and A gets a null owner and transaction manager.
			m_collection[keyValue] = newObject;	
			
			SubscribeToElement(newObject);

            if (outValue != null)
            {
                UnsubscribeFromElement(outValue, true);
            }

			Manager tempManager = TransactionManager;

			try
			{
                if (tempManager != null)
                {
                    tempManager.BeginTransaction();
                }

                if (fireEvents)
                {
                    ev.Type = Action.OnAfterInsert;

                    OnChanged(this, ev);
                }

                if (tempManager != null)
                {
                    tempManager.Commit();
                }
			}
			catch(Exception ex)
			{
			    if(tempManager != null) 
			    {
			        tempManager.Rollback();
			    } 

			    throw ex;
			}
		}

		protected T InternalNew(bool takeLock,bool fireEvents, TKey theValue)
		{
			return InternalNewImpl(takeLock,fireEvents, theValue);
		}

		/// <summary>
		/// Acts as get-or-create: an existing key returns its item with no events.
		/// </summary>
		protected T InternalNewImpl(bool takeLock,bool fireEvents, TKey theValue)
		{
			if(theValue == null) 
			{
				throw new ArgumentNullException("theValue");
			}

			T outValue;

			bool val = m_collection.TryGetValue(theValue,out outValue);
			
			if(val == true)
			{
				return outValue;
			}
			
			System.Type t = typeof(T);

			// ManufactureInstance is invoked as a static method with no arguments. The key setter
			// is then looked up on the runtime type of the result, which may be a subclass of T.
			T obj = (T)t.InvokeMember("ManufactureInstance",BindingFlags.InvokeMethod,null,null,null);

			t = obj.GetType();

			Object[] args = {theValue};

			// Set before insertion, while the new object is unowned and unsubscribed, so this
			// assignment raises nothing through the map.
			t.InvokeMember(m_key,BindingFlags.SetProperty,null,obj,args);
			
			InternalInsertImpl(takeLock,fireEvents,obj);
			
			return obj;
		}

		protected void InternalClear(bool takeLock,bool fireEvents)
		{
			InternalClearImpl(takeLock,fireEvents);
		}

        /// <summary>
        /// Items are unsubscribed and released before the dictionary is emptied. When the args ask
        /// for it, a copy made with the same comparer lets Changed handlers see what was cleared.
        /// </summary>
        protected void InternalClearImpl(bool takeLock, bool fireEvents)
        {
            ClearArgs ev = new ClearArgs(this, "", fireEvents);

            if (fireEvents)
            {
                OnChanging(this, ev);
            }

            UnsubscribeFromAllElements();

            if (ev.ProvideOldData)
            {
                Dictionary<TKey, T> oldData = new Dictionary<TKey, T>(m_collection.Count, m_collection.Comparer);

                Dictionary<TKey, T>.Enumerator etr = m_collection.GetEnumerator();
                while (etr.MoveNext())
                {
                    oldData.Add(etr.Current.Key, etr.Current.Value);
                }

                ev.OldData = oldData;
            }

            m_collection.Clear();

            Manager tempManager = TransactionManager;

            try
            {
                if (tempManager != null)
                {
                    tempManager.BeginTransaction();
                }

                if (fireEvents)
                {
                    ev.Type = Action.OnAfterClear;

                    OnChanged(this, ev);
                }

                if (tempManager != null)
                {
                    tempManager.Commit();
                }

                // Reached only when the commit did not throw, so a failed clear keeps the naming
                // counter.
                ResetNamingServiceCounter();
            }
            catch (Exception ex)
            {
                if (tempManager != null)
                {
                    tempManager.Rollback();
                }

                throw ex;
            }
        }

		/// <summary>
		/// Sets this map as owner and gives the item the map's transaction manager, so the item's
		/// changes join the same transactions. The item's events then flow into the handlers below.
		/// </summary>
		protected void SubscribeToElement(AomObjectBase theObject)
		{
			if(theObject == null) 
			{
				throw new ArgumentNullException("theObject");
			}

			if(theObject.IsOwned == true)
			{
				throw new AomObjectAlreadyOwnedException();
			}

			theObject.Changing += OnGenericBeforeEvent;
            theObject.InternalValidating += OnInternalValidatingEvent;
            theObject.Owner = this;
            theObject.PropagateTransactionManager(m_transactionManager);
		}

        /// <summary>
        /// With bFreeOwnership false, only the event handlers are detached and the owner and
        /// manager stay. Every call in this class passes true.
        /// </summary>
        protected void UnsubscribeFromElement(AomObjectBase theObject, bool bFreeOwnership)
		{
			if(theObject == null) 
			{
				throw new ArgumentNullException("theObject");
			}

            theObject.Changing -= OnGenericBeforeEvent;
            theObject.InternalValidating -= OnInternalValidatingEvent;

            if (bFreeOwnership == true)
            {
                theObject.Owner = null;
                theObject.PropagateTransactionManager(null);
            }
		}

		protected void UnsubscribeFromAllElements()
		{
			// UnsubscribeFromElement does not modify the dictionary, so enumerating it here stays
			// valid.
			Dictionary<TKey,T>.Enumerator etr = m_collection.GetEnumerator();
			
			while(etr.MoveNext() == true)
			{
				UnsubscribeFromElement(etr.Current.Value,true);
			}
		}

        /// <summary>
        /// Exceptions thrown in DetermineObjectContext, such as a key collision, reach the code
        /// that raised the item's Changing event before the change is applied.
        /// </summary>
        protected override void OnGenericBeforeEvent(AomObjectBase sender, AomEventArgsBase eventArgs)
		{
			// Determine what to do with the eventArgs before firing the event but after private hanlders have done what
			// they needed to do.

			DetermineObjectContext(eventArgs);

            if (eventArgs.Propagate == false)
            {
                return;
            }

            OnChanging(this, eventArgs);
		}

        /// <summary>
        /// Item notifications re-raised as the map's Changed event pass through
        /// DetermineObjectContext first, which re-keys the dictionary after a key property change.
        /// </summary>
        protected override void OnInternalValidatingEvent(AomObjectBase sender, AomEventArgsBase eventArgs)
        {
            // Determine what to do with the eventArgs before firing the event but after private hanlders have done what
            // they needed to do.

            DetermineObjectContext(eventArgs);

            if (eventArgs.Propagate == false)
            {
                return;
            }

            OnChanged(this, eventArgs);
        }



        /// <summary>
        /// Named objects registered in m_objectNameMap use their name. Items use Item("key") with
        /// the key XML-encoded. Anything else becomes "(UNKNOWN)". Example: item "abc" changing
        /// Title turns the path "Title" into Item("abc").Title. ContainsValue scans every value.
        /// </summary>
        protected virtual void DetermineObjectContext(AomObjectBase sender, string suffix, out string newPath)
        {
            // Search the Values collection for the sender and if we find it amend the event path to use the Item("xxx") suffix.

            string thePath = "";

            bool isName = false;

            isName = m_objectNameMap.TryGetValue(sender, out thePath);

            if (isName == false)
            {
                bool objectFoundInCollection = m_collection.ContainsValue((T)(Object)sender);

                if (objectFoundInCollection == false)
                {
                    thePath = "(UNKNOWN)";
                }
                else
                {
                    System.Type type = sender.GetType();

                    TKey keyValue = (TKey)type.InvokeMember(m_key, BindingFlags.GetProperty, null, sender, null);

                    if (keyValue == null)
                    {
                        throw new System.NullReferenceException("Method: AomMap.DetermineObjectContext\r\nThe '" + m_key + "' property of the 'sender' object is null. This would only happen if you manually called the methods and did not set up the parameters correctly. ");
                    }

                    thePath = "Item(\"" + Helpers.EncodeXMLCompatibleString(Convert.ToString(keyValue)) + "\")";
                }
            }

            if (suffix.Length > 0)
            {
                thePath += "." + suffix;
            }

			newPath = thePath;
		}

        /// <summary>
        /// currentPath is captured before the rewrite, so the key checks match only a change made
        /// directly to the item's own key property, not to a nested object's property of the same
        /// name.
        /// </summary>
        protected virtual void DetermineObjectContext(AomEventArgsBase eventArgs)
        {
            string path;

            string currentPath = eventArgs.Path;

            DetermineObjectContext(eventArgs.Sender, currentPath, out path);

            eventArgs.Path = path;

            eventArgs.Sender = this;

            // Now we also need to check for special cases like if a value has its key changed to things become invalid.

            T oldItem;

            bool oldItemExists;

            if (eventArgs.Type == Action.OnBeforeReset)
            {
                throw new AomApplicationException("You tried to Reset an object that is a member of a keyed collection. The keyed collection class name is '" + GetType().Name + "' and the property being used as the key is '" + m_key + "'. You must remove the object from the collection before you can reset it. ");
            }

            if (eventArgs.Type == Action.OnBeforeParseXml)
            {
                throw new AomApplicationException("You tried to perform a ParseXml operation on an object that is a member of a keyed collection. The keyed collection class name is '" + GetType().Name + "' and the property being used as the key is '" + m_key + "'. You must remove the object from the collection before you can set its Xml. ");
            }

            // Example with key "Name": renaming item "a" to "b" while another item holds "b"
            // throws before the change. Setting it to its own current key passes, because Source
            // is the stored item.
            if (eventArgs.Type == Action.OnBeforePropertyChanged && m_key == currentPath)
            {
                oldItemExists = m_collection.TryGetValue((TKey)((PropertyArgs)eventArgs).NewData, out oldItem);

                if (oldItemExists == true && !eventArgs.Source.Equals(oldItem))
                {
                    throw new AomApplicationException("ERROR: The '" + m_key + "' property is used as a key in a keyed collection and setting it to a value of '" + Convert.ToString(((PropertyArgs)eventArgs).NewData) + "' would cause two objects in that collection to have the same key. ");
                }
            }

            // Moves the item from its old key to its new one, so the dictionary key keeps matching
            // the item's property.
            if (eventArgs.Type == Action.OnAfterPropertyChanged && m_key == currentPath)
            {
                m_collection.Remove((TKey)((PropertyArgs)eventArgs).OldData);

                m_collection[(TKey)((PropertyArgs)eventArgs).NewData] = (T)(Object)eventArgs.Source;
            }
        }

        /// <summary>
        /// True only when the base part is null and the map holds no items.
        /// </summary>
        public override bool IsNull()
        {
            if (base.IsNull() == false)
            {
                return false;
            }
            else
            {
                if (m_collection.Count > 0)
                {
                    return false;
                }
            }

            return true;
        }

		/// <summary>
		/// The map leaves its old manager before registering with the new one. Attribute objects,
		/// items and the array-view synchronizer all get the same manager, and passing null
		/// detaches them all.
		/// </summary>
		public override void PropagateTransactionManager(Manager theManager)
		{
			if (m_transactionManager != null)
			{
				m_transactionManager.Unregister(this);
			}

			m_transactionManager = theManager;
			// Unregister from oldManager and register with theManager
			if (m_transactionManager != null)
			{
				m_transactionManager.Register(this);
			}

			// Propagate attribute objects.
            foreach (KeyValuePair<string,Object> kvp in m_objects)
			{
                AomObjectBase objValue = kvp.Value as AomObjectBase;
				objValue.PropagateTransactionManager(theManager);
			}

			foreach(KeyValuePair<TKey,T> kvp in m_collection)
			{
				AomObjectBase objValue = kvp.Value;
				objValue.PropagateTransactionManager(theManager);
			}

            if (ArraySynchronizationManager != null)
            {
                ArraySynchronizationManager.PropagateTransactionManager(theManager);
            }
		}

		/// <summary>
		/// Replacing the dictionary does not change subscriptions, ownership or the array view.
		/// </summary>
		protected Dictionary<TKey,T> Collection
		{
			get
			{
				return m_collection;
			}

			set
			{
				m_collection = value;
			}
		}
		
		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
            return this.GetEnumerator();
		}

		#endregion
		
		/// <summary>
		/// Runs after a successful InternalClearImpl and from ResetObjects. It does nothing here.
		/// </summary>
		protected virtual void ResetNamingServiceCounter()
		{
		
		}

        /// <summary>
        /// Stays null until assigned, since neither constructor sets it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public AomArray<T> ArrayView
        {
            get
            {
                return m_arrayView;
            }

            set
            {
                // The synchronizer is detached from the old view before being attached to the new
                // view and this map.
                ArraySynchronizationManager.Uninitialize();
                m_arrayView = value;
                ArraySynchronizationManager.Initialize(m_arrayView, this, null);
            }
        }

        #region IAomMap v Set/Get methods

        /// <summary>
        /// Untyped access to the map. Wrong key types fail at the (TKey) casts with
        /// InvalidCastException, while Add reports a wrong item type as ArgumentException.
        /// </summary>
        void IAomMap.Add(object theObject)
        {
            T  temp = theObject as T;

            if (temp == null) throw new ArgumentException("Wrong type of object passed, or null. ", "theObject");

            Add(temp);
        }

        object IAomMap.Remove(Object theKey)
        {
            return Remove((TKey)theKey);
        }

        bool IAomMap.Exists(Object theKey)
        {
            return Exists((TKey)theKey);
        }

        string IAomMap.Key
        {
            get { return m_key; }
        }

        AomObjectBase IAomMap.Item(Object theKey)
        {
            return Item((TKey)theKey);
        }

        AomObjectBase IAomMap.ArrayView
        {
            get { return ArrayView; }
        }

        AomObjectBase IAomMap.New(bool bToAdd)
        {
            return New(bToAdd);
        }

        int IAomMap.Count
        {
            get { return Count; }
        }

        #endregion
		
		/// <summary>
		/// Property name passed to reflection for reading and writing keys. It is empty until
		/// SetKey is called.
		/// </summary>
		protected string m_key;

		/// <summary>
		/// Maps each key to the item whose key property currently holds it.
		/// </summary>
		protected Dictionary<TKey,T> m_collection = null;

		protected AomArray<T> m_arrayView = null;
		/// <summary>
		/// Created in both constructors and never replaced, so ArrayView can always call it.
		/// </summary>
		protected readonly AomArrayViewToMapSychronizationManager<T, TKey> ArraySynchronizationManager;
		#region IEnumerable<T> Members



        /// <summary>
        /// Yields items in dictionary order. Changing the map mid-enumeration makes the next
        /// MoveNext throw InvalidOperationException.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            foreach (KeyValuePair<TKey, T> kvp in m_collection)
            {
                yield return kvp.Value;
            }
        }

        #endregion
    }
}
