/*
 * Holds an ordered list of model objects of type T and puts every change through the same steps:
 * check the arguments, raise a Changing event, change the backing list and element ownership, then
 * open a transaction from TransactionManager, raise the Changed event and the ListChanged notice,
 * and commit, rolling back and rethrowing on any exception. Each public operation passes through a
 * thin _Internal wrapper to an _InternalImpl method that does the work, so derived types can call
 * the Impl layer with fireEvents off. Owned elements are subscribed so that their own change
 * events bubble up with an "Item(n)" path. View arrays skip ownership and subscription entirely.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using System.ComponentModel;

using ValroTro.Aom.Transactions;
using ValroTro.Aom.Events;
using Action = ValroTro.Aom.Events.Action;

namespace ValroTro.Aom.Generic
{
	/// <summary>
	/// Creates an instance of the AomArray class
	/// </summary>
	/// <remarks>
	/// The AomArray is used the represent an array of Aom objects.
	/// </remarks>
	public class AomArray<T> : AomObjectBase, IAomArray, IBindingList, IList, ICancelAddNew, IEnumerable<T> where T : AomObjectBase
	{
		/// <summary>
		/// Fixed at construction. When true, the array only lists objects: inserts skip the
		/// already-owned check, and the subscribe, unsubscribe and child-object overrides return
		/// early, so elements keep their current owner and transaction manager. RemoveMultiple and
		/// RemoveCollection build the arrays they return this way, so the removed elements can be
		/// listed without being claimed.
		/// </summary>
		public readonly bool IsViewArray;
		/// <summary>
		/// Backing store for the elements in order. Every index used by the methods below is a
		/// position in this list, and every mutating method changes it before it opens a
		/// transaction.
		/// </summary>
		protected List<T> m_collection;
		/// <summary>
		/// Within this class it is read only by IBindingList.AddNew, when no OnAddNew handler is
		/// attached, and by the IAomArray.BoundMap getter. Its New(false) result is appended as the
		/// new row.
		/// </summary>
		public IAomMap BoundMap;
		/// <summary>
		/// Multicast delegate behind the explicit IBindingList.ListChanged event. The mutations
		/// below check it for null before invoking it and invoke it only when fireEvents is true,
		/// so internal calls with fireEvents off leave bound controls unaware.
		/// </summary>
		private ListChangedEventHandler m_bindingListHandler;
		/// <summary>
		/// The row that IBindingList.AddNew appended last, until EndNew or CancelNew settles it.
		/// </summary>
		private T m_pendingNew;

		/// <summary>
		/// Yields straight from the backing List, so adding, removing or reordering elements while
		/// a foreach is running makes the List enumerator throw InvalidOperationException on its
		/// next step.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			foreach (T item in m_collection)
			{
				yield return item;
			}
		}

		/// <summary>
		/// Routes the non-generic enumerator through the typed iterator above, so both walk the
		/// list the same way.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			IEnumerable<T> genericEnumerable = this;
			return genericEnumerable.GetEnumerator();
		}

		#region Initialization


		/// <summary>
		/// Builds an empty list but runs no Reset. ManufactureInstance adds the Reset call, and the
		/// reflection-based creation in New, RemoveMultiple and RemoveCollection goes through that
		/// factory rather than through these constructors.
		/// </summary>
		public AomArray()
		{
			this.m_collection = new List<T>();
			this.IsViewArray = false;
		}

		public AomArray( bool isViewArray )
		{
			this.m_collection = new List<T>();
			this.IsViewArray = isViewArray;
		}

		/// <summary>
		/// This is the parameterless factory shape that New looks up on T by reflection. Reset runs
		/// on the new instance before it is returned.
		/// </summary>
		public static AomArray<T> ManufactureInstance()
		{
			AomArray<T> createdObject = new AomArray<T>(false);
			createdObject.Reset();
			return createdObject;
		}

		/// <summary>
		/// RemoveMultiple and RemoveCollection reach this overload through reflection with a single
		/// true argument. That gives them a view array that can list elements without touching
		/// their ownership.
		/// </summary>
		public static AomArray<T> ManufactureInstance(bool isViewArray)
		{
			AomArray<T> createdObject = new AomArray<T>(isViewArray);
			createdObject.Reset();
			return createdObject;
		}

		/// <summary>
		/// Collects this array's objects into the shared list. The base call adds the named child
		/// objects; then each element is appended and asked to add its own descendants, so an
		/// element always appears before its children.
		/// </summary>
		public override void UnionObjects( List<AomObjectBase> objects )
		{
			// Call the base class to handle any primitives / maps that are not handled by the Array class.
			base.UnionObjects( objects );

			AomObjectBase object_;
			foreach( T element in this.m_collection )
			{
				object_ = element;
				objects.Add( object_ );
				object_.UnionObjects( objects );
			}
		}

		public override AomObjectBase NullifyObject( AomObjectBase theObject )
		{
			// A theObject that is not a T becomes null through the as cast. IndexOf then finds
			// nothing, so an unknown or foreign object yields null and raises no event.
			int index = this.IndexOf( theObject as T );
			if( index == -1 )
			{
				return null;
			} 
			// A match is removed through the public Remove, so the Changing and Changed events,
			// the ItemDeleted notice and the release of ownership all happen as for any other
			// removal.
			AomObjectBase removedElement = this.Remove( index ) as AomObjectBase;
            return removedElement;
		}

		protected override void ResetPrimitiveTypes()
		{
			base.ResetPrimitiveTypes();
			// View arrays skip GiveAttributesDefaultValue, so only owning arrays get their
			// attributes reset to defaults here.
			if (this.IsViewArray == false)
			{
				// View collections can only be populated.
				this.GiveAttributesDefaultValue();
			}
		}

		protected override void ResetObjects()
		{
			base.ResetObjects();
			// Empties the list and tells bound controls to reload with a Reset notice. Unlike
			// Clear, this raises no Changing or Changed event and opens no transaction.
			this.m_collection.Clear();
			if (this.m_bindingListHandler != null)
			{
				this.m_bindingListHandler( this, new ListChangedEventArgs(ListChangedType.Reset, 0) );
			}
		}

        #endregion


		#region Methods


		#region AddInsert

		/// <summary>
		/// Appends a new element to the end of the array.
		/// </summary>
		/// <param name="newObject">The element to add</param>
		/// <param name="actualIndex">The position below which the element is added</param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void Add( T newObject, out int actualIndex )
		{
			this._InternalAdd( true, true, newObject, out actualIndex );
		}

		/// <summary>
		/// Appends a new element to the end of the array.
		/// </summary>
		/// <param name="newObject">The element to add</param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void Add( T newObject )
		{
			// The discarded actualIndex only satisfies the out parameter of the shared insert
			// path.
			int actualIndex = 0;
			this._InternalAdd( true, true, newObject, out actualIndex );
		}

		/// <summary>
		/// Appends a new element to the end of the array.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Add'</param>
		/// <param name="newObject">The element to add</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected void _InternalAdd( bool takeLock, bool fireEvents, T newObject, out int actualIndex )
		{
		    // _InternalAdd, _InternalAddImpl and _InternalInsertBefore pass the call straight on.
		    // All adding ends in _InternalInsertBeforeImpl, so its checks, events and ownership
		    // handling apply to Add as well.
		    _InternalAddImpl( takeLock, fireEvents, newObject, out actualIndex );
		}

		/// <summary>
		/// (Internal) Appends a new element to the end of the array. Use public version (Add) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Add'</param>
		/// <param name="newObject">The element to add</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected void _InternalAddImpl( bool takeLock, bool fireEvents, T newObject, out int actualIndex )
		{
			// Appends by passing int.MaxValue down the chain, which the insert code clamps to
			// Count. For an array that held 4 elements, actualIndex receives 4.
			this._InternalInsertBefore( takeLock, fireEvents, newObject, int.MaxValue, out actualIndex );
		}


		/// <summary>
		/// Inserts a new element into the array before the specified position
		/// </summary>
		/// <param name="newObject">The element to add</param>
		/// <param name="index">The position below which the element is added</param>
		/// <param name="actualIndex">The actual position the value was actually inserted at</param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void InsertBefore( T newObject, int index, out int actualIndex )
		{
			// The public inserts always pass fireEvents true, so listeners and bound controls
			// always see the change.
			this._InternalInsertBefore( true, true, newObject, index, out actualIndex );
		}

		/// <summary>
		/// Inserts a new element into the array before the specified position
		/// </summary>
		/// <param name="newObject">The element to add</param>
		/// <param name="index">The position below which the element is added</param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void InsertBefore( T newObject, int index )
		{
			int actualIndex = 0;
			this._InternalInsertBefore( true, true, newObject, index, out actualIndex );
		}

		/// <summary>
		/// Inserts a new element into the array before the specified position
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertBefore'</param>
		/// <param name="newObject">The element to add</param>
		/// <param name="index">The position below which the element is added</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected void _InternalInsertBefore( bool takeLock, bool fireEvents, T newObject, int index, out int actualIndex )
		{
			this._InternalInsertBeforeImpl( takeLock, fireEvents, newObject, index, out actualIndex );
		}

		/// <summary>
		/// (Internal) Inserts a new element into the array before the specified position
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertBefore'</param>
		/// <param name="newObject">The element to add</param>
		/// <param name="index">The position below which the element is added</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected void _InternalInsertBeforeImpl( bool takeLock, bool fireEvents, T newObject, int index, out int actualIndex )
		{
			if (newObject == null)
			{
				// Null is rejected before any event fires, so listeners never see an insert of
				// null.
				throw new ArgumentNullException( "newObject" );
			}

			// An element may belong to only one owning array. A non-view array rejects an owned
			// object here, before the Changing event, so a refused insert raises nothing.
			// SubscribeToElement repeats the same check after the insert.
			if (this.IsViewArray == false)
			{
				// View collections can only be populated.
				if (newObject.IsOwned) 
				{
					throw new AomObjectAlreadyOwnedException();
				}
			}

			// initialize
			actualIndex = 0;

			// adjust out of bounds parameter
			if (index < 0)
			{
				// A negative index means append. int.MaxValue is then clamped to Count by the next
				// check, so with 3 elements both -1 and 7 end up as 3.
				index = int.MaxValue;
			}

			// adjust out of bounds parameter
			if (index > this.m_collection.Count)
			{
				// Clamps to Count, the one-past-the-end position that List.Insert accepts for
				// appending.
				index = this.m_collection.Count;
			}
					
			// actualIndex reports the clamped position, which may differ from the index the caller
			// asked for.
			actualIndex = index;

			// The same args object is raised as the before event and then, once its Type is
			// switched to OnAfterInsert, as the after event. Anything a Changing handler stores on
			// it is therefore visible to the Changed handlers.
			InsertArgs eventArgs = new InsertArgs( this, "", fireEvents, newObject, null, index );
			if (fireEvents)
			{
				// Changing runs before the list is touched. A handler that throws stops the insert
				// while the array is still unchanged.
				this.OnChanging( this, eventArgs );
			}


			// The list is changed and ownership taken before the transaction begins, so the after
			// event and the binding Reset already see the new element in place.
			this.m_collection.Insert( index, newObject );
			// SubscribeToElement sets Owner to this array, hooks the element's Changing and
			// InternalValidating events and hands it this array's transaction manager. View arrays
			// skip all of that.
			this.SubscribeToElement( newObject );

			// The manager is read once, so BeginTransaction, Commit and Rollback all go to the
			// same instance. When it is null the events still run, only without a transaction.
			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterInsert;
					this.OnChanged( this, eventArgs );

					if (m_bindingListHandler != null)
					{
						// A single insert sends a Reset rather than ItemAdded, so bound controls
						// reload the whole list.
						this.m_bindingListHandler(this, new ListChangedEventArgs(ListChangedType.Reset, 0) );
					}
				}
				if (transactionManager != null)
				{
					// The after event and the binding notice run between BeginTransaction and
					// Commit, so changes made by their handlers fall inside the same transaction.
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					// Any exception from the after event, the binding handlers or Commit triggers
					// a rollback and is rethrown to the caller. The catch block itself leaves the
					// list as it is.
					transactionManager.Rollback();
				}
				throw ex;
			}
		}

		/// <summary>
		/// Inserts a new element into the array after the specified position
		/// </summary>
		/// <param name="newObject">The element to add</param>
		/// <param name="index">The position below which the element is added</param>
		/// <param name="actualIndex">The actual position the value was actually inserted at</param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void InsertAfter( T newObject, int index, out int actualIndex )
		{
			// The public InsertAfter overloads always raise events and funnel into
			// _InternalInsertAfterImpl, which turns the call into an insert-before.
			this._InternalInsertAfter( true, true, newObject, index, out actualIndex );
		}

		/// <summary>
		/// Inserts a new element into the array after the specified position
		/// </summary>
		/// <param name="newObject">The element to add</param>
		/// <param name="index">The position below which the element is added</param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void InsertAfter( T newObject, int index )
		{
			int actualIndex = 0;
			this._InternalInsertAfter( true, true, newObject, index, out actualIndex );
		}

		/// <summary>
		/// Inserts a new element into the array after the specified position
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertAfter'</param>
		/// <param name="newObject">The element to add</param>
		/// <param name="index">The position below which the element is added</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected void _InternalInsertAfter( bool takeLock, bool fireEvents, T newObject, int index, out int actualIndex )
		{
			this._InternalInsertAfterImpl( takeLock, fireEvents, newObject, index, out actualIndex );
		}

		/// <summary>
		/// (Internal) Inserts a new element into the array after the specified position
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertAfter'</param>
		/// <param name="newObject">The element to add</param>
		/// <param name="index">The position below which the element is added</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected void _InternalInsertAfterImpl( bool takeLock, bool fireEvents, T newObject, int index, out int actualIndex )
		{
			// Do not inserting after the total number of elements
			if (index < int.MaxValue)
			{
				// Shifting by one turns "after index" into "before index + 1", so after 1 becomes
				// before 2. int.MaxValue is left alone so it cannot overflow and still means
				// append. A negative index such as -1 becomes 0 here, which inserts at the front
				// rather than appending as InsertBefore does.
				index++;
			}

			// Call the insert before code to do the real work.
			this._InternalInsertBeforeImpl( takeLock, fireEvents, newObject, index, out actualIndex );
		}

		#endregion

		/// <summary>
		/// Removes the element at the specified position and returns it as a result.
		/// </summary>
		/// <param name="index">The position of the item to remove from the array.</param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public T Remove( int index )
		{
			// Removal is not clamped the way inserts are. The Impl below throws for any index
			// outside 0..Count-1.
			return this._InternalRemove( true, true, index );
		}

		/// <summary>
		/// Removes the element at the specified position and returns it as a result.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Remove'</param>
		/// <param name="index">The position of the item to remove from the array.</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected T _InternalRemove( bool takeLock, bool fireEvents, int index )
		{
			return this._InternalRemoveImpl( takeLock, fireEvents, index );
		}

		/// <summary>
		/// Removes the element at the specified position and returns it as a result.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Remove'</param>
		/// <param name="index">The position of the item to remove from the array.</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected T _InternalRemoveImpl( bool takeLock, bool fireEvents, int index )
		{
			// The range check runs before any event fires, so a bad index, including any index on
			// an empty array, raises nothing.
			if( index < 0 || index >= this.m_collection.Count )
			{
				throw new ArgumentOutOfRangeException( "ERROR: The 'index' property passed to the Remove method is out of range. ");
			}

			// The element is captured into the args before removal, so both events can report what
			// was at that index.
			RemoveArgs eventArgs = new RemoveArgs( this, "", fireEvents, index, this.m_collection[index] );
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			T returnObject = this.m_collection[index];
			this.m_collection.RemoveAt( index );
			// Passing true clears Owner and the transaction manager, so the returned element can
			// be inserted into another owning array.
			this.UnsubscribeFromElement( returnObject, true );

			// As with insert, the list has already changed before the transaction opens, and only
			// the after event, the binding notice and Commit run inside it.
			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterRemove;				
					this.OnChanged( this, eventArgs );

					if (this.m_bindingListHandler != null)
					{
						// ItemDeleted carries the position the element occupied. Binding code
						// needs it because the later rows have already shifted down by one.
						this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.ItemDeleted, index ));
					}
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}

			// Returned only after the transaction commits. On failure the exception propagates
			// instead.
			return returnObject;
		}

		/// <summary>
		/// Swaps the two elements at the specified positions in the array.
		/// </summary>
		/// <param name="firstIndex"></param>
		/// <param name="secondIndex"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void Swap( int firstIndex, int secondIndex )
		{
			// Swap exchanges two existing elements in place. Ownership and subscriptions are
			// untouched because both elements stay in this array.
			this._InternalSwap( true, true, firstIndex, secondIndex );
		}

		/// <summary>
		/// Swaps the two elements at the specified positions in the array.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Swap'</param>
		/// <param name="firstIndex"></param>
		/// <param name="secondIndex"></param>
		protected void _InternalSwap( bool takeLock, bool fireEvents, int firstIndex, int secondIndex )
		{
			this._InternalSwapImpl( takeLock, fireEvents, firstIndex, secondIndex );
		}

		/// <summary>
		/// (Internal) Swaps the two elements at the specified positions in the array.
		/// Use public version if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Swap'</param>
		/// <param name="firstIndex"></param>
		/// <param name="secondIndex"></param>
		protected void _InternalSwapImpl( bool takeLock, bool fireEvents, int firstIndex, int secondIndex )
		{
			// Both indices must name existing elements. The checks run before any event, so a bad
			// index raises nothing.
			if( firstIndex < 0 || firstIndex >= this.m_collection.Count )
			{
				throw new ArgumentOutOfRangeException( "ERROR: The 'firstIndex' property passed to the Swap method is out of range. ");
			}

			if( secondIndex < 0 || secondIndex >= this.m_collection.Count )
			{
				throw new ArgumentOutOfRangeException( "ERROR: The 'secondIndex' property passed to the Swap method is out of range. ");
			}
			// Swapping an element with itself raises no events and opens no transaction.
			if (firstIndex == secondIndex)
			{
				return;
			}

			// The args record both indices and both elements as they were before the swap.
			SwapArgs eventArgs = new SwapArgs(this, "", fireEvents, firstIndex, secondIndex, this.m_collection[firstIndex], this.m_collection[secondIndex]);
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			T tempObject = this.m_collection[firstIndex];
			this.m_collection[firstIndex] = this.m_collection[secondIndex];
			this.m_collection[secondIndex] = tempObject;

			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterSwap;
					this.OnChanged( this, eventArgs );

					if (this.m_bindingListHandler != null)
					{
						// Two ItemChanged notices are sent, one per position, because each row now
						// shows the other element.
						this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.ItemChanged, firstIndex ));
						this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.ItemChanged, secondIndex ));
					}
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}
		}


		/// <summary>
		/// Removes all elements from the array.
		/// </summary>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void Clear()
		{
			// Clear releases every element's ownership and empties the array, raising Clear events
			// and a Reset. An empty array still goes through all of these steps.
			this._InternalClear( true, true );
		}

		/// <summary>
		/// Removes all elements from the array.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Clear'</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected void _InternalClear( bool takeLock, bool fireEvents )
		{
			this._InternalClearImpl( takeLock, fireEvents );
		}

		/// <summary>
		/// (Internal) Removes all elements from the array.
		/// Use public version (Clear) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Clear'</param>
		/// <remarks>
		/// Both helper and issue triggers are fired if the parameter 'fireEvents' is set, otherwise no events are raised.
		/// </remarks>
		protected void _InternalClearImpl( bool takeLock, bool fireEvents )
		{
			// Clear works in place, so unlike Remove it has no out-of-range case. An empty array
			// still raises both events and a Reset.
			ClearArgs eventArgs = new ClearArgs( this, "", fireEvents );
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			// Subscriptions are released while the elements are still in the list, because
			// UnsubscribeFromAllElements walks m_collection. Each element also loses its Owner and
			// transaction manager.
			this.UnsubscribeFromAllElements();

			// ProvideOldData is read after the Changing event has run, and its value at that point
			// decides whether a snapshot is taken. The copy keeps the original order and must be
			// filled before the Clear below, or it would be empty.
			if (eventArgs.ProvideOldData == true)
			{
				List<T> _oldData;
				_oldData = new List<T>(this.m_collection.Count);
				
				IEnumerator loopVar = this.m_collection.GetEnumerator();
				while( loopVar.MoveNext() )
				{
					_oldData.Add( (T) loopVar.Current );
				}
				eventArgs.OldData = _oldData;
			}
			this.m_collection.Clear();

			// The Changed handlers see an empty list and, when a snapshot was requested, the old
			// elements in OldData.
			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterClear;
					this.OnChanged( this, eventArgs );

					if (m_bindingListHandler != null)
					{
						// A Reset tells bound controls to drop every row at once.
						this.m_bindingListHandler( this, new ListChangedEventArgs(ListChangedType.Reset, 0) );
					}
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}
		}

        #region New

        /// <summary>
        /// Creates a new instance of a return type of the Array class and appends it to the end of the array.
        /// Both helper and issue triggers are fired.
        /// </summary>
        public T New()
        {
            // Passes toAdd false, so this overload returns a freshly manufactured T without
            // inserting it, raising events or taking ownership. actualIndex stays 0.
            int actualIndex = 0;
            return (T)this._InternalNew( true, true, 0, false, out actualIndex );
        }

        /// <summary>
        /// Creates a new instance of a return type of the Array class and inserts it before the position that you specify. 
        /// Both helper and issue triggers are fired.
        /// </summary>
        /// <param name="index"></param>
        public T New( int index )
        {
			int actualIndex = 0;
			// With toAdd true, the new T is inserted before index with the same clamping as
			// InsertBefore, so -1 appends.
			return (T) this._InternalNew( true, true, index, true, out actualIndex );
        }

		/// <summary>
		/// Creates a new instance of a return type of the Array class and inserts it before the position that you specify. 
		/// </summary>
		/// <param name="index"></param>
		/// <param name="actualIndex">The actual position the value was actually inserted at</param>
		public T New(int index, out int actualIndex )
		{
			// Same as the overload above, but the clamped insert position is reported through
			// actualIndex.
			return (T) this._InternalNew( true, true, index, true, out actualIndex );
		}

		/// <summary>
		/// Creates a new instance of a return type of the Array class and inserts it before the position that you specify. 
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'New'</param>
		/// <param name="index"></param>
		/// <param name="toAdd">True to add element to the array.</param>
		/// <param name="actualIndex">The actual position the value was actually inserted at</param>
		/// <remarks>
		/// Both helper and issue triggers are fired.
		/// </remarks>
		protected T _InternalNew( bool takeLock, bool fireEvents, int index, bool toAdd, out int actualIndex )
		{
			// The wrapper passes every argument through unchanged. The work happens in
			// _InternalNewImpl.
			return this._InternalNewImpl( takeLock, fireEvents, index, toAdd, out actualIndex );
		}

		/// <summary>
		/// (Internal) Creates a new instance of a return type of the Array class and inserts it before the position that you specify. 
		/// Use public version if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'New'</param>
		/// <param name="index"></param>
		/// <param name="toAdd">True to add element to the array.</param>
		/// <param name="actualIndex">The actual position the value was actually inserted at</param>
		/// <remarks>
		/// Both helper and issue triggers are fired.
		/// </remarks>
		protected T _InternalNewImpl( bool takeLock, bool fireEvents, int index, bool toAdd, out int actualIndex )
		{
			// initialize
			actualIndex = 0;

			// create array with default values
			Type type = typeof(T);
			// Calls T's static ManufactureInstance with no arguments through reflection, because a
			// generic constraint gives no way to call a static factory directly. A T without a
			// matching method makes InvokeMember throw.
			T newObject = (T) type.InvokeMember( "ManufactureInstance", BindingFlags.InvokeMethod, null, null, null );
			
			if (toAdd == false)
			{
				// caller just wants object (not nessicary to add to array)
				return newObject;
			}

			// insert into array before the specified index
			this._InternalInsertBeforeImpl( takeLock, fireEvents, newObject, index, out actualIndex );
			// Once inserted, the object is owned by this array, and it is returned whether or not
			// events were fired.
			return newObject;
		}

		#endregion New

		/// <summary>
		/// Returns the number of elements in the array.
		/// </summary>
		[Category("Aom Array")]
		public int Count
		{
			get
			{
                return m_collection.Count ;
			}
		}

		/// <summary>
		/// Returns the element in the array that's at a specified index.
		/// </summary>
		/// <param name="index"></param>
		public T GetAt( int index )
		{
			// GetAt runs through the same wrapper chain as the mutating methods but only reads. No
			// events or transaction are involved despite the fireEvents flag.
			return this._InternalGetAt( true, true, index );
		}

		/// <summary>
		/// Returns the element in the array that's at a specified index.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'GetAt'</param>
		/// <param name="index"></param>
		protected T _InternalGetAt( bool takeLock, bool fireEvents, int index )
		{
			return this._InternalGetAtImpl( takeLock, fireEvents, index );
		}

		/// <summary>
		/// Returns the element in the array that's at a specified index.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'GetAt'</param>
		/// <param name="index"></param>
		protected T _InternalGetAtImpl( bool takeLock, bool fireEvents, int index )
		{
			if( index < 0 || index >= this.m_collection.Count )
			{
				// Any index outside 0..Count-1 throws, including any index on an empty array.
				throw new ArgumentOutOfRangeException( "ERROR: The 'index' property passed to the GetAt method is out of range. ");
			}  
			return this.m_collection[index];
		}

		/// <summary>
		/// Replaces the element at the specified position in the array with a new element and returns the element that was replaced.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="newObject"></param>
		public T SetAt( int index, T newObject )
		{
			// SetAt replaces in place and returns the old element, which leaves the array with no
			// owner.
			return this._InternalSetAt( true, true, index, newObject );
		}

		/// <summary>
		/// Replaces the element at the specified position in the array with a new element and returns the element that was replaced.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'SetAt'</param>
		/// <param name="index"></param>
		/// <param name="newObject"></param>
		protected T _InternalSetAt( bool takeLock, bool fireEvents, int index, T newObject )
		{
			return this._InternalSetAtImpl( takeLock, fireEvents, index, newObject );
		}

		/// <summary>
		/// (Internal) Replaces the element at the specified position in the array with a new element and returns the element that was replaced.
		/// Use public version (SetAt) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'SetAt'</param>
		/// <param name="index"></param>
		/// <param name="newObject"></param>
		protected T _InternalSetAtImpl( bool takeLock, bool fireEvents, int index, T newObject )
		{
			// The checks run in the order index, null, ownership, and all of them come before the
			// Changing event, so a rejected replace raises nothing and leaves the old element in
			// place.
			if( index < 0 || index >= this.m_collection.Count )
			{
				throw new ArgumentOutOfRangeException( "ERROR: The 'index' property passed to the SetAt method is out of range. ");
			}

			if (newObject == null)
			{
				throw new ArgumentNullException( "newObject" );
			}

			// On an owning array, setting a slot to the element it already holds throws
			// AomObjectAlreadyOwnedException, because that element is owned by this array.
			if (this.IsViewArray == false)
			{
				// View collections can only be populated.
				if (newObject.IsOwned) 
				{
					throw new AomObjectAlreadyOwnedException();
				}
			}

			// The outgoing element is captured first, because it is both reported in the args and
			// returned to the caller.
			T oldObject = this.m_collection[index];
			PutItemArgs eventArgs = new PutItemArgs( this, "", fireEvents, index, newObject, oldObject);
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			// The old element is released first, so it leaves with no Owner, no handlers on this
			// array and no transaction manager. The replacement is then subscribed in its place.
			this.UnsubscribeFromElement( oldObject, true );
			this.m_collection[index] = newObject;
			this.SubscribeToElement( newObject );

			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterPutItem;
					this.OnChanged( this, eventArgs );

					if (this.m_bindingListHandler != null)
					{
						// A single ItemChanged at the replaced position is enough, because no
						// other row moved.
						this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.ItemChanged, index ));
					}
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}			
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}

			// Returned only after a successful commit. Its Owner is already null.
			return oldObject;
		}

		/// <summary>
		/// get / put element into array - calls GetAt / SetAt
		/// </summary>
		/// <param name="index"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public object this[int index]
		{
			get
			{
				return this.GetAt( index );
			}
			set
			{
				// A value that is not a T turns into null through the as cast, and SetAt then
				// throws ArgumentNullException. Reads go through GetAt and its range check.
				this.SetAt( index, value as T );
			}
		}

		/// <summary>
		/// Changes the ordering of elements in an array by moving one or more elements from a defined position to a specified destination in the array.
		/// </summary>
		/// <param name="indices">A string that specifies which elements to reposition. e.g. '0,2-5,8-11'</param>
		/// <param name="targetIndex">Specifies the index of the element just after where the moved elements should end up in the final array</param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void Reorder( string indices, int targetIndex )
		{
			// Reorder moves a selection of elements to sit before a target element. The elements
			// stay owned and subscribed throughout, only their positions change.
			this._InternalReorder( true, true, indices, targetIndex );
		}

		/// <summary>
		/// Changes the ordering of elements in an array by moving one or more elements from a defined position to a specified destination in the array.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Reorder'</param>
		/// <param name="indices">A string that specifies which elements to reposition. e.g. '0,2-5,8-11'</param>
		/// <param name="targetIndex">Specifies the index of the element just after where the moved elements should end up in the final array</param>
		protected void _InternalReorder( bool takeLock, bool fireEvents, string indices, int targetIndex )
		{
			this._InternalReorderImpl( takeLock, fireEvents, indices, targetIndex );
		}

		/// <summary>
		/// (Internal) Changes the ordering of elements in an array by moving one or more elements from a defined position to a specified destination in the array.
		/// Use public version (Reorder) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Reorder'</param>
		/// <param name="indices">A string that specifies which elements to reposition. e.g. '0,2-5,8-11'</param>
		/// <param name="targetIndex">Specifies the index of the element just after where the moved elements should end up in the final array</param>
		protected void _InternalReorderImpl( bool takeLock, bool fireEvents, string indices, int targetIndex )
		{
			if (indices == null)
			{
				// Null is rejected before parsing, so no event fires for it.
				throw new ArgumentNullException( "indices" );
			}

			IndexRangeCollection existingIndices = new IndexRangeCollection();
			int numIndicies=0;
			int maxIndex=0;
			int existingCount= this.m_collection.Count;
			// IndicesToArrayHelper parses the text into ranges and reports how many indices there
			// are and the largest one. The offset arithmetic below assumes the ranges come back in
			// ascending order, because each removal is adjusted by the number of earlier removals.
			AomArrayHelpers.IndicesToArrayHelper( indices, existingIndices, out numIndicies, out maxIndex );
			// An empty selection or any index past the end rejects the call before any event
			// fires.
			if (numIndicies == 0 || maxIndex >= existingCount)
			{
				throw new ArgumentOutOfRangeException( "indices", "The indices are out of range or in the wrong order. " );
			}

			// targetIndex may equal Count, which moves the selection to the end.
			if (targetIndex < 0 || targetIndex > existingCount)
			{
				throw new ArgumentOutOfRangeException( "targetIndex", "The targetIndex parameter is out of range. The valid is range is 0..(Count-1)." );
			}

			ReorderArgs eventArgs = new ReorderArgs( this, "", fireEvents, indices, targetIndex );
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			// orgTargetIndex starts as the target in original positions. It drops by one for every
			// removed element that sat before it, so it ends as the insertion point in the
			// shortened list.
			int orgTargetIndex = targetIndex;
			// numberRemoved counts the removals so far. Original index j is found at j -
			// numberRemoved in the shrinking list.
			int numberRemoved = 0;
			List<T> movingElements = new List<T>();

			int i;
			int j;
			IndexRange range;
			for (i=0; i < existingIndices.Count; i++)
			{
				range = existingIndices[i];
				for (j=range.First; j <= range.Last; j++)
				{
					// Example: [A,B,C,D,E,F], indices '0,2-3', target 5. Removing A at 0 drops the
					// target to 4. C, originally at 2, is now at 1 and drops it to 3. D,
					// originally at 3, is also at 1 and drops it to 2. That leaves [B,E,F], and
					// [A,C,D] go in at 2, giving [B,E,A,C,D,F]: the moved block sits just before
					// F, the element originally at the target.
					movingElements.Add( this.m_collection[j - numberRemoved] );
					this.m_collection.RemoveAt( j-numberRemoved );

					// The previous remove, since it occurs before this element will have shifted the
					// original target index by one, correct this if needed.
					if (j-numberRemoved < orgTargetIndex)
					{
						orgTargetIndex--;
					}

					numberRemoved++;
				}
			}

			// This check is to get around a .NET limitation.  The InsertRange will fail if the value is 
			// > Count.  It uses the value to come up with an internal value for Count+1 without checking
			// for an overflow on this internal count.  
			if(orgTargetIndex >= this.m_collection.Count)
			{					
				// This forces it to insert as the last item in the collection.
				this.m_collection.InsertRange(this.m_collection.Count, movingElements );
			} 
			else 
			{
				// The moved elements keep the order in which they were gathered, which is
				// ascending original index.
				this.m_collection.InsertRange(orgTargetIndex, movingElements );
			}

			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterReorder;
					this.OnChanged( this, eventArgs );

					if (this.m_bindingListHandler != null)
					{
						// Many positions change at once, so a single Reset replaces per-row
						// notices.
						this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.Reset, 0) );
					}
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}
		}

		/// <summary>
		/// Changes the ordering of elements in an array by moving one or more elements from one or more defined positions on to another defined destination in the array. 
		/// </summary>
		/// <param name="indices">A string that specifies which elements to reposition. e.g. '0,2-5,8-11'</param>
		/// <param name="targetIndex">Specifies the index where the elements should end up in the final array after moving</param>
		/// <remarks>
		/// Performs the reverse function of the Reorder method.  This method takes an array of elements and moves them a destination in the array and then re-organises the array.
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void Unreorder( string indices, int targetIndex )
		{
			// Unreorder takes the same indices and target that were passed to Reorder and restores
			// the order Reorder started from.
			this._InternalUnreorder( true, true, indices, targetIndex );
		}

		/// <summary>
		/// Changes the ordering of elements in an array by moving one or more elements from one or more defined positions on to another defined destination in the array. 
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Unreorder'</param>
		/// <param name="indices">A string that specifies which elements to reposition. e.g. '0,2-5,8-11'</param>
		/// <param name="targetIndex">Specifies the index where the elements should end up in the final array after moving</param>
		protected void _InternalUnreorder( bool takeLock, bool fireEvents, string indices, int targetIndex )
		{
			this._InternalUnreorderImpl( takeLock, fireEvents, indices, targetIndex );
		}

		/// <summary>
		/// (Internal) Changes the ordering of elements in an array by moving one or more elements from one or more defined positions on to another defined destination in the array. 
		/// Use public version (Unreorder) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'Unreorder'</param>
		/// <param name="indices">A string that specifies which elements to reposition. e.g. '0,2-5,8-11'</param>
		/// <param name="targetIndex">Specifies the index where the elements should end up in the final array after moving</param>
		protected void _InternalUnreorderImpl( bool takeLock, bool fireEvents, string indices, int targetIndex )
		{
			if (indices == null)
			{
				throw new ArgumentNullException( "indices" );
			}

			IndexRangeCollection movingIndices = new IndexRangeCollection();
			int movingCount=0;
			int originalCount= this.m_collection.Count;
			int maxIndex = 0;
			// The same parser and range rule as Reorder, but here the indices name where the
			// elements must end up again.
			AomArrayHelpers.IndicesToArrayHelper( indices, movingIndices, out movingCount, out maxIndex );
			if (movingCount == 0 || maxIndex >= originalCount)
			{
				throw new ArgumentOutOfRangeException( "indices", "Indices are out of range or in the wrong order. " );
			}

			if (targetIndex < 0 || targetIndex > originalCount)
			{
				throw new ArgumentOutOfRangeException( "indices", "The TargetIndex parameter is out of range. The valid is range is 0..(Count-1)." );
			}

			UnreorderArgs eventArgs = new UnreorderArgs( this, "", fireEvents, indices, targetIndex);
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			List<AomObjectBase> list = new List<AomObjectBase>();

			// Every moved index below the target shifts the position of the moved block down by one
			int orgDestination = targetIndex;
			int i;
			int j;
			IndexRange range;
			// Recomputes where Reorder put the block. Starting from targetIndex, it subtracts one
			// for every moved index below it, the same adjustment Reorder made while removing.
			for (i=0; i < movingIndices.Count; i++)
			{
				range = movingIndices[i];
				for (j=range.First; j <= range.Last; j++)
				{
					if (j < targetIndex)
					{
						orgDestination--;
					}
				}
			}

			//Get the original index page of the elements moving
			orgDestination += movingCount;

			// After adding movingCount, orgDestination is one past the block, so the block spans
			// orgDestination - movingCount to orgDestination - 1. Continuing the example
			// [B,E,A,C,D,F] with '0,2-3' and target 5: all three indices are below 5, so 5 becomes
			// 2 and then 5, and the block is positions 2..4, namely A, C and D.
			for (i=0;i<movingCount;i++)
			{
				list.Add((AomObjectBase)(m_collection[orgDestination-movingCount+i]));
			}

			// After the block is removed, the example list is [B,E,F].
			m_collection.RemoveRange( orgDestination-movingCount, movingCount );

			// extent walks the saved block in the same order Reorder gathered it, pairing each
			// element with its original index.
			int extent=0;
			for (i=0; i < movingIndices.Count; i++)
			{
				range = movingIndices[i];
				for (j=range.First; j <= range.Last; j++)
				{
					// Each element goes back to its original index in ascending order, so each
					// insert lands at its final position. In the example, A at 0, C at 2 and D at
					// 3 give [A,B,C,D,E,F].
					m_collection.Insert( j, (T)list[extent] );
					extent++;
				}
			}

			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents )
				{
					eventArgs.Type = Action.OnAfterUnreorder ;
					this.OnChanged( this, eventArgs );

					if (this.m_bindingListHandler != null)
					{
						// As in Reorder, a single Reset covers all the moved rows.
						this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.Reset, 0) );
					}
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}
		}
		/// <summary>
		/// Removes one or more elements from the Array and returns the element that was removed.
		/// </summary>
		/// <param name="indices"></param>
		/// <param name="oldItems"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void RemoveMultiple( string indices, out IAomArray oldItems )
		{
			// RemoveMultiple removes a set of elements named by an index string and hands them
			// back in a view array.
			this._InternalRemoveMultiple( true, true, indices, out oldItems );
		}

		/// <summary>
		/// Removes one or more elements from the Array and returns the element that was removed.
		/// </summary>
		/// <param name="indices"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void RemoveMultiple( string indices )
		{
			// can't be bothered creating a second set of functions that don't return the array - reuse existing functions
			IAomArray oldItemsThrowAwayVar;

			this._InternalRemoveMultiple( true, true, indices, out oldItemsThrowAwayVar );
		}

		/// <summary>
		/// Removes one or more elements from the Array and returns the element that was removed.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'RemoveMultiple'</param>
		/// <param name="indices"></param>
		/// <param name="oldItems"></param>
		protected void _InternalRemoveMultiple( bool takeLock, bool fireEvents, string indices, out IAomArray oldItems )
		{
			this._InternalRemoveMultipleImpl( takeLock, fireEvents, indices, out oldItems );
		}

		/// <summary>
		/// (Internal) Removes one or more elements from the Array and returns the element that was removed.
		/// Use public version (RemoveMultiple) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'RemoveMultiple'</param>
		/// <param name="indices"></param>
		/// <param name="oldItems"></param>
		protected void _InternalRemoveMultipleImpl( bool takeLock, bool fireEvents, string indices, out IAomArray oldItems )
		{
			// oldItems stays null unless the removal completes and commits, since it is assigned
			// only after the transaction.
			oldItems = null;
			if (indices == null)
			{
				throw new ArgumentNullException( "indices" );
			}

			IndexRangeCollection removeIndices = new IndexRangeCollection();
			int countRemove = 0;
			int existingCount = this.m_collection.Count;
			int maxIndex = 0;
			AomArrayHelpers.IndicesToArrayHelper( indices, removeIndices, out countRemove, out maxIndex );
			// As in Reorder, an empty selection or an index past the end throws before anything is
			// copied or raised.
			if (countRemove == 0 || maxIndex >= existingCount)
			{
				throw new ArgumentOutOfRangeException( "indices", "The indices are out of range or in the wrong order. " );
			}

			// The single true argument makes the reflection call resolve to
			// ManufactureInstance(bool) on the runtime type, producing a view array. Adding the
			// doomed elements to it therefore neither checks nor changes their ownership.
			object[] args = new object[1];
			args[0] = true;
			AomArray<T> removedElements = GetType().InvokeMember( "ManufactureInstance",
																				BindingFlags.InvokeMethod,
																				null,
																				null,
																				args ) as AomArray<T>;

			// Copy referenced objects into old items
			int i=0;
			int j;
			IndexRange range;
			for (i=0; i < removeIndices.Count; i++)
			{
				range = removeIndices[i];
				for (j=range.First; j <= range.Last; j++)
				{
					// The copy is taken before the Changing event, so listeners receive the
					// elements about to go, in ascending index order.
					removedElements.Add( this.m_collection[j] );
				}
			}

			RemoveMultipleArgs eventArgs = new RemoveMultipleArgs( this, "", fireEvents, indices, removedElements);
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			// numberRemoved maps each original index to its current position. Removing '1,3' from
			// [A,B,C,D,E] takes B at 1 and then D at 3 - 1 = 2, leaving [A,C,E].
			int numberRemoved = 0;
			for (i=0; i < removeIndices.Count; i++)
			{
				IndexRange range_;
				range_ = removeIndices[i];
				for (j=range_.First; j <= range_.Last; j++)
				{
					// remove element from collection since we don't need it
					T elementToBeRemoved = this.m_collection[j - numberRemoved];
					// Ownership is released before the element leaves the list, so the returned
					// view array holds elements with no owner.
					this.UnsubscribeFromElement( elementToBeRemoved, true );
					this.m_collection.RemoveAt( j - numberRemoved );

					if (fireEvents && this.m_bindingListHandler != null)
					{
						// Each deletion is reported with the position it had at that moment, 1 and
						// then 2 in the example, so a binder applying them in sequence stays in
						// step.
						this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.ItemDeleted, j-numberRemoved ));
					}

					numberRemoved += 1;
				}
			}
			// The binding notices already went out during the loop, so the transaction covers only
			// the Changed event and Commit.
			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterRemoveMultiple;
					this.OnChanged( this, eventArgs );
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}

			// The caller receives the removed elements in the order they were listed.
			oldItems = removedElements;

		}

		/// <summary>
		/// Inserts one or more elements into the Array.
		/// </summary>
		/// <param name="indices"></param>
		/// <param name="newItems"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void InsertMultiple( string indices, IList newItems )
		{
			// InsertMultiple places each new item at an index that names its position in the final
			// array.
			this._InternalInsertMultiple( true, true, indices, newItems );
		}

		/// <summary>
		/// Inserts one or more elements into the Array.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertMultiple'</param>
		/// <param name="indices"></param>
		/// <param name="newItems"></param>
		protected void _InternalInsertMultiple( bool takeLock, bool fireEvents, string indices, IList newItems )
		{
			this._InternalInsertMultipleImpl( takeLock, fireEvents, indices, newItems );
		}

		/// <summary>
		/// (Internal) Inserts one or more elements into the Array.
		/// Use public version (InsertMultiple) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertMultiple'</param>
		/// <param name="indices"></param>
		/// <param name="newItems"></param>
		protected void _InternalInsertMultipleImpl( bool takeLock, bool fireEvents, string indices, IList newItems )
		{
			if (indices == null)
			{
				throw new ArgumentNullException( "indices" );
			}

			if (newItems == null )
			{
				throw new ArgumentNullException( "newItems" );
			}

			IndexRangeCollection insertingIndices = new IndexRangeCollection();
			int countToInsert=0;
			int endIndex;
			// The indices name positions in the final array, not the current one, so the upper
			// bound is the current Count plus the number of new items.
			AomArrayHelpers.IndicesToArrayHelper( indices, insertingIndices, out countToInsert, out endIndex );
			if (countToInsert == 0 || endIndex >= newItems.Count + this.m_collection.Count)
			{
				throw new ArgumentOutOfRangeException( "indices", "The indices are out of range or in the wrong order. " );
			}

			// There must be exactly one index per new item. '1,3' with two items is valid; '1-3'
			// with two items is not.
			if (countToInsert != newItems.Count )
			{
				throw new ArgumentOutOfRangeException( "indices", "The indices contain a different number of elements that are in the newItems collection. " );
			}

			InsertMultipleArgs eventArgs = new InsertMultipleArgs(this, "", fireEvents, indices, newItems);
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			// Copy referenced objects into array

			int i=0;
			int j;
			IndexRange range;
			// newPosition walks newItems in order, pairing the k-th index with the k-th item.
			int newPosition = 0;
			for (i=0; i < insertingIndices.Count; i++)
			{
				range = insertingIndices[i];
				for (j=range.First; j <= range.Last; j++)
				{
					// The ownership check for this path happens inside SubscribeToElement, which
					// throws AomObjectAlreadyOwnedException for an owned item on a non-view array,
					// and ArgumentNullException for an item that the cast below turns into null.
					// It runs first, so a refused item never enters the list.
					this.SubscribeToElement( newItems[newPosition] as T );
					// Inserting in ascending order makes each index final. [A,B,C] with X and Y at
					// '1,3' gives [A,X,B,C] and then [A,X,B,Y,C].
					this.m_collection.Insert( j, (newItems[newPosition] as T) );

					if (fireEvents && this.m_bindingListHandler != null)
					{
						// Each ItemAdded names the item's final index, in the order the items were
						// inserted.
						this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.ItemAdded, j ));
					}
					newPosition += 1;
				}
			}

			// The per-item binding notices were already sent, so only the Changed event and Commit
			// run in the transaction.
			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterInsertMultiple;
					this.OnChanged( this, eventArgs );
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}
		}

		/// <summary>
		/// Inserts one or more items into an Array before a given position.
		/// </summary>
		/// <param name="newItems"></param>
		/// <param name="index"></param>
		/// <param name="actualIndex"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void InsertCollectionBefore( IList newItems, int index, out int actualIndex )
		{
			// InsertCollectionBefore inserts a whole list as one contiguous block before index,
			// with the same clamping as InsertBefore.
			this._InternalInsertCollectionBefore( true, true, newItems, index, out actualIndex );
		}

		/// <summary>
		/// Inserts one or more items into an Array before a given position.
		/// </summary>
		/// <param name="newItems"></param>
		/// <param name="index"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void InsertCollectionBefore( IList newItems, int index )
		{
			// can't be bothered creating a second set of functions that don't return the array - reuse existing functions
			int actualIndexThrowAwayVar = 0;

			this._InternalInsertCollectionBefore( true, true, newItems, index, out actualIndexThrowAwayVar );
		}

		/// <summary>
		/// Inserts one or more items into an Array before a given position.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertCollectionBefore'</param>
		/// <param name="newItems"></param>
		/// <param name="index"></param>
		/// <param name="actualIndex"></param>
		public void _InternalInsertCollectionBefore( bool takeLock, bool fireEvents, IList newItems, int index, out int actualIndex )
		{
			this._InternalInsertCollectionBeforeImpl( takeLock, fireEvents, newItems, index, out actualIndex );
		}

		/// <summary>
		/// (Internal) Inserts one or more items into an Array before a given position.
		/// Use public version (InsertCollectionBefore) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertCollectionBefore'</param>
		/// <param name="newItems"></param>
		/// <param name="index"></param>
		/// <param name="actualIndex"></param>
		protected void _InternalInsertCollectionBeforeImpl( bool takeLock, bool fireEvents, IList newItems, int index, out int actualIndex )
		{
			// initialize
			actualIndex = 0;

			// check args
			if (newItems == null)
			{
				throw new ArgumentNullException( "newItems" );
			}

			// An empty list raises no events and opens no transaction, and actualIndex stays 0.
			if (newItems.Count == 0)
			{
				return;
			}

			// adjust out of bounds parameter
			if (index < 0)
			{
				// As in InsertBefore, a negative index becomes int.MaxValue and is clamped to
				// Count below, so it appends.
				index = int.MaxValue;
			}

			// adjust out of bounds parameter
			if (index > this.m_collection.Count)
			{
				index = this.m_collection.Count;
			}
					
			actualIndex = index;

			// The args carry the clamped start position, not the one the caller passed.
			InsertCollectionArgs eventArgs = new InsertCollectionArgs(this, "", fireEvents, actualIndex, newItems);
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			// insert into collection (note - this is different than adding to array since the original items that were
			// appended to the end of the array are being added back into the middle of the array.
			IEnumerator loopVar = newItems.GetEnumerator();
			while( loopVar.MoveNext() )
			{
				// A direct cast, so an item of another type throws InvalidCastException.
				T newItem = (T) loopVar.Current;
				// index advances after each insert, so the items keep their order. Inserting [X,Y]
				// at 1 into [A,B] puts X at 1 and Y at 2, giving [A,X,Y,B].
				// No ownership check runs before this loop. SubscribeToElement makes it per item
				// on non-view arrays, before the item enters the list.
				this.SubscribeToElement( newItem );
				this.m_collection.Insert( index, newItem );

				if (fireEvents && m_bindingListHandler != null)
				{
					// One ItemAdded per item, at the index it was inserted at.
					this.m_bindingListHandler( this, new ListChangedEventArgs(ListChangedType.ItemAdded, index) );
				}
				index += 1;
			}

			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterInsertCollection;
					this.OnChanged( this, eventArgs );
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}
		}

		/// <summary>
		/// Inserts one or more items into an Array after a given position.
		/// </summary>
		/// <param name="newItems"></param>
		/// <param name="index"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void InsertCollectionAfter( IList newItems, int index )
		{
			// can't be bothered creating a second set of functions that don't return the array - reuse existing functions
			int actualIndexThrowAwayVar = 0;

			this._InternalInsertCollectionAfter( true, true, newItems, index, out actualIndexThrowAwayVar );
		}

		/// <summary>
		/// Inserts one or more items into an Array after a given position.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertCollectionAfter'</param>
		/// <param name="newItems"></param>
		/// <param name="index"></param>
		/// <param name="actualIndex"></param>
		public void _InternalInsertCollectionAfter( bool takeLock, bool fireEvents, IList newItems, int index, out int actualIndex )
		{
			this._InternalInsertCollectionAfterImpl( takeLock, fireEvents, newItems, index, out actualIndex );
		}

		/// <summary>
		/// (Internal) Inserts one or more items into an Array after a given position.
		/// Use public version (InsertCollectionAfter) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'InsertCollectionAfter'</param>
		/// <param name="newItems"></param>
		/// <param name="index"></param>
		/// <param name="actualIndex"></param>
		protected void _InternalInsertCollectionAfterImpl( bool takeLock, bool fireEvents, IList newItems, int index, out int actualIndex )
		{
			// Do not inserting after the total number of elements
			if (index < int.MaxValue)
			{
				// Same shift as InsertAfter: after 1 becomes before 2, int.MaxValue stays as it
				// is, and -1 becomes 0, which inserts at the front.
				index++;
			}

			// Call the insert before code to do the real work.
			this._InternalInsertCollectionBefore( takeLock, fireEvents, newItems, index, out actualIndex );
		}

		/// <summary>
		/// Appends one or more items to an Array.
		/// </summary>
		/// <param name="newItems"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void AppendCollection( IList newItems )
		{
			this._InternalAppendCollection( true, true, newItems );
		}

		/// <summary>
		/// Appends one or more items to an Array.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'AppendCollection'</param>
		/// <param name="newItems"></param>
		public void _InternalAppendCollection( bool takeLock, bool fireEvents, IList newItems )
		{
			this._InternalAppendCollectionImpl( takeLock, fireEvents, newItems );
		}

		/// <summary>
		/// (Internal) Appends one or more items to an Array.
		/// Use public version (AppendCollection) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'AppendCollection'</param>
		/// <param name="newItems"></param>
		protected void _InternalAppendCollectionImpl( bool takeLock, bool fireEvents, IList newItems )
		{
			// can't be bothered creating a second set of functions that don't return the array - reuse existing functions
			int actualIndexThrowAwayVar;

			// -1 becomes int.MaxValue and then Count inside the Impl, so the items are appended.
			// The actualIndex result is dropped.
			this._InternalInsertCollectionBeforeImpl( takeLock, fireEvents, newItems, -1, out actualIndexThrowAwayVar );
		}

		/// <summary>
		/// Removes one or more items from an Array starting at a given position.
		/// </summary>
		/// <param name="firstIndex"></param>
		/// <param name="length"></param>
		/// <param name="oldItems"></param>
		/// <remarks>
		/// Both helper and issue triggers are fired
		/// </remarks>
		public void RemoveCollection( int firstIndex, int length, out IAomArray oldItems )
		{
			// RemoveCollection removes a contiguous run of length elements starting at firstIndex
			// and returns them in a view array.
			this._InternalRemoveCollection( true, true, firstIndex, length, out oldItems );
		}

		/// <summary>
		/// Removes one or more items from an Array starting at a given position.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'RemoveCollection'</param>
		/// <param name="firstIndex"></param>
		/// <param name="length"></param>
		/// <param name="oldItems"></param>
		public void _InternalRemoveCollection( bool takeLock, bool fireEvents, int firstIndex, int length, out IAomArray oldItems )
		{
			this._InternalRemoveCollectionImpl( takeLock, fireEvents, firstIndex, length, out oldItems );
		}

		/// <summary>
		/// (Internal) Removes one or more items from an Array starting at a given position.
		/// Use public version (RemoveCollection) if in doubt.
		/// </summary>
		/// <param name="takeLock"></param>
		/// <param name="fireEvents">PropagateNotification Context 'RemoveCollection'</param>
		/// <param name="firstIndex"></param>
		/// <param name="length"></param>
		/// <param name="oldItems"></param>
		public void _InternalRemoveCollectionImpl( bool takeLock, bool fireEvents, int firstIndex, int length, out IAomArray oldItems )
		{
			// Only the upper bounds are checked here. firstIndex must name an element, and
			// firstIndex + length must not pass Count: with 4 elements, first 2 and length 2 is
			// accepted, length 3 is not. Length 0 passes and removes nothing, though both events
			// still fire.
			if( firstIndex >= this.m_collection.Count  )
			{
				throw new ArgumentOutOfRangeException( "firstIndex", "The first index you have specified is out of range. ");
			}

			if( firstIndex + length > this.m_collection.Count )
			{
				throw new ArgumentOutOfRangeException( "firstIndex", "You have specified too many elements to remove starting at the first index. ");
			}

			object[] args = new object[1];
			args[0] = true;
			// The same reflection as in RemoveMultiple, giving a view array that can list the
			// elements without changing their ownership.
			oldItems = GetType().InvokeMember( "ManufactureInstance", BindingFlags.InvokeMethod, null, null, args ) as AomArray<T>;

			// store oldItems for function return value, we don't unsubscribe in event handlers here 'cos we really remove em.
			int i;
			for( i = firstIndex; i < firstIndex + length; i++ )
			{
				oldItems.Add( this.m_collection[i] );
			}

			// oldItems is passed as an IList, which this type implements.
			RemoveCollectionArgs eventArgs = new RemoveCollectionArgs( this, "", fireEvents, firstIndex, oldItems as IList);
			if (fireEvents)
			{
				this.OnChanging( this, eventArgs );
			}

			// firstIndex is used on every pass, because each removal shifts the next element down
			// into that slot. First 1, length 2 on [A,B,C,D] removes B and then C, both at 1,
			// leaving [A,D] and sending ItemDeleted(1) twice.
			for( i = firstIndex; i < firstIndex + length; i++ )
			{
				this.UnsubscribeFromElement( this.m_collection[firstIndex], true );
				this.m_collection.RemoveAt( firstIndex );

				if (fireEvents && m_bindingListHandler != null)
				{
					this.m_bindingListHandler( this, new ListChangedEventArgs(ListChangedType.ItemDeleted, firstIndex) );
				}
			}

			// The binding notices were sent during the loop, so only the Changed event and Commit
			// run in the transaction.
			Manager transactionManager = this.TransactionManager;
			try
			{
				if (transactionManager != null)
				{
					transactionManager.BeginTransaction();
				}
				if (fireEvents)
				{
					eventArgs.Type = Action.OnAfterRemoveCollection;
					this.OnChanged( this, eventArgs );
				}
				if (transactionManager != null)
				{
					transactionManager.Commit();
				}
			}
			catch (Exception ex)
			{
				if (transactionManager != null)
				{
					transactionManager.Rollback();
				}
				throw ex;
			}
		}

		protected void SubscribeToElement( AomObjectBase theObject )
		{
			// Takes ownership of an element for an owning array. It rejects null or an
			// already-owned object, hooks the element's Changing and InternalValidating events to
			// the handlers below so its changes bubble through this array, sets Owner and passes
			// on this array's transaction manager. The single inserts call it right after putting
			// the element in the list, InsertMultiple and InsertCollectionBefore just before.
			if (this.IsViewArray == true)
			{
				// View collections can only be populated.
				return;
			}

			if (theObject == null)
			{
				throw new ArgumentNullException( "newObject" );
			}

			if( theObject.IsOwned == true )
			{
				throw new AomObjectAlreadyOwnedException();
			}

			theObject.Changing += new onChangeDelegate(OnGenericBeforeEvent);
			theObject.InternalValidating += new onChangeDelegate(OnInternalValidatingEvent);
			theObject.Owner = this;
			theObject.PropagateTransactionManager( this.m_transactionManager );
		}

		protected void UnsubscribeFromElement( AomObjectBase theObject, bool bFreeOwnership  )
		{
			// Undoes SubscribeToElement. Removing a freshly created onChangeDelegate works because
			// delegate removal matches on target and method, not on the delegate instance.
			if (this.IsViewArray == true)
			{
				// View collections can only be populated.
				return;
			}

			if (theObject == null)
			{
				throw new ArgumentNullException( "newObject" );
			}

			theObject.Changing -= new onChangeDelegate(OnGenericBeforeEvent);
			theObject.InternalValidating -= new onChangeDelegate(OnInternalValidatingEvent);

			// With bFreeOwnership true, the element also loses its Owner and transaction manager.
			// Every caller in this class passes true.
			if( bFreeOwnership == true )
			{
				theObject.Owner = null;
				theObject.PropagateTransactionManager( null );
			}
		}

		protected void UnsubscribeFromAllElements()
		{
			// It walks the current list, so callers must run it before emptying the list, as Clear
			// does.
			if( this.IsViewArray == true )
			{
				// View collections can only be populated.
				return;
			}

			IEnumerator loopVar = this.m_collection.GetEnumerator();
			while( loopVar.MoveNext() )
			{
				this.UnsubscribeFromElement( (AomObjectBase) loopVar.Current, true );
			}
		}

		#region AOM object distribution

		protected override void OnGenericBeforeEvent( AomObjectBase sender, AomEventArgsBase eventArgs )
		{
			// Handles an element's Changing event. Unless the args say not to propagate, it
			// rewrites the path and sender to this array's view and raises this array's own
			// Changing event, so listeners on the array hear of changes made inside its elements.
			if (eventArgs.Propagate == false)
			{
				// This event should not be propagated up the tree.
				return;
			}
			// Adjust the context based upon this object's position within the array of I belong to
			int actualIndex;

			DetermineObjectContext( eventArgs, out actualIndex );
			this.OnChanging( this, eventArgs );
		}

		protected override void OnInternalValidatingEvent(AomObjectBase sender, AomEventArgsBase eventArgs)
		{
			// The after-side counterpart: an element's InternalValidating event is raised again as
			// this array's Changed event.
			if (eventArgs.Propagate == false)
			{
				// This event should not be propagated up the tree.
				return;
			}
			// Adjust the context based upon this object's position within the array of I belong to
			int actualIndex;
			DetermineObjectContext( eventArgs, out actualIndex );
			this.OnChanged( this, eventArgs );
			// Only property changes get a row notice, sent at the element's index as worked out by
			// DetermineObjectContext.
			if (
				(this.m_bindingListHandler != null) &&
				(eventArgs.Type == Action.OnAfterPropertyChanged )
				)
			{
				this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.ItemChanged, actualIndex ));
			}
		}

		//used by derived classes mainly, to provide context specific information to the OnBeforeEvent listeners for this array only.
		protected virtual void DetermineObjectContext( AomObjectBase sender, string suffix, out string newPath, out int actualIndex )
		{
			// Builds the path segment for a sender. A named child object found in m_objectNameMap
			// keeps its registered name; otherwise an element gets 'Item(n)' from its list
			// position. A non-empty suffix is joined with a dot, so element 2 with suffix 'Name'
			// gives 'Item(2).Name'. actualIndex stays 0 unless the sender is an element.
			string newContext = "";
			bool found = false;						// assume failure

			actualIndex = 0;
			found = this.m_objectNameMap.TryGetValue( sender, out newContext );

			if (found == false)
			{
				//It wasn't a primitive that we are keeping like wmFlags, so now
				//let's try for one of the elements (items) in the collection
				int elementIndex = this.m_collection.IndexOf( (T) sender );
				if( elementIndex == -1 )
				{
					newContext = "(UNKNOWN)";
				}
				else
				{
					actualIndex = elementIndex;
					newContext = "Item(" + Convert.ToString( elementIndex ) + ")";
				}
			}

			if (suffix.Length > 0)
			{
				newContext = newContext + "." + suffix;
			}

			// return new path
			newPath = newContext;
		}

		protected virtual void DetermineObjectContext( AomEventArgsBase eventArgs, out int actualIndex )
		{
			// The incoming Path becomes the suffix under this array's segment, and Sender is
			// replaced by this array, so each level up the tree adds its own segment in front.
			actualIndex = 0;

			// Calculate our sender id
			string newContext;
			string oldContext = eventArgs.Path;
			this.DetermineObjectContext( eventArgs.Sender, oldContext, out newContext, out actualIndex );
			eventArgs.Path  = newContext;

			// replace old object with array (since the information about the original
			// sender is going stale after it hits the array
			eventArgs.Sender  = this;
		}

		#endregion AOM object distribution

		public void Populate( IEnumerable theCollection )
		{
			// A null collection returns before Clear, so the existing elements stay. Otherwise the
			// array is cleared with events, and each T is appended through Add, each with its own
			// events and Reset. Items that are not a T, and nulls, are skipped.
			if (theCollection == null)
			{
				// Nothing added to the array.
				return;
			}

			// Clear the array
			this.Clear();

			// Instantiate and populate a new user-friendly aom object
			IEnumerator enumerator = theCollection.GetEnumerator();
			while (enumerator.MoveNext())
			{
				T theAomObject = enumerator.Current as T;
				if (theAomObject != null)
				{
					this.Add( theAomObject );
				}
			}
		}

		public override bool IsNull()
		{
			// The array counts as null only when the base object counts as null and it has no
			// elements. A single element makes it non-null.
			if (base.IsNull() == false)
			{
				return false;
			}
			if (this.m_collection.Count > 0)
			{
				return false;
			}
			return true;
		}

		protected override void SubscribeToChildObject(string theName, AomObjectBase theObject)
		{
			// View arrays keep no named child subscriptions either, matching the element-level
			// skips above.
			if( this.IsViewArray == true )
			{
				// View collections can only be populated.
				return;
			}
			base.SubscribeToChildObject( theName, theObject );
		}

		protected override void UnsubscribeFromAllChildObjects()
		{
			if( this.IsViewArray == true )
			{
				// View collections can only be populated.
				return;
			}
			base.UnsubscribeFromAllChildObjects();
		}

		protected override void UnsubscribeFromChildObject(string theObjectName)
		{
			if( this.IsViewArray == true )
			{
				// View collections can only be populated.
				return;
			}
			base.UnsubscribeFromChildObject( theObjectName );
		}



		public override void PropagateTransactionManager(Manager theManager)
		{
			// Swaps the transaction manager for this array and everything beneath it. The array
			// unregisters from the old manager and registers with the new one, so null leaves it
			// unregistered; then the same manager goes to every named child object and every
			// element.
			if (this.m_transactionManager != null)
			{
				this.m_transactionManager.Unregister( this );
			}

			this.m_transactionManager = theManager;
			if (this.m_transactionManager != null)
			{
				this.m_transactionManager.Register( this );
			}
			// Note that only the children that need it are told about the transaction manager.
			AomObjectBase thisChild;
			foreach( KeyValuePair<string, object> element in this.m_objects )
			{
				thisChild = element.Value as AomObjectBase;
				thisChild.PropagateTransactionManager( theManager );
			}

			// Note that only the children that need it are told about the transaction manager
			foreach (T thisElement in this.m_collection)
			{
				thisElement.PropagateTransactionManager( theManager );
			}
		}
		#endregion

        /// <summary>
        /// (private) not for general use
        /// </summary>
        protected List<T> Collection
        {
            get { return m_collection; }
            // Replaces the backing list directly. No subscription, ownership, event or binding
            // notice goes with the swap.
            set { m_collection = value; }
        }

		/// <summary>
		/// Returns the position of the element in the array, or -1 if it is not found.
		/// </summary>
		/// <param name="theObject"></param>
		public int IndexOf( T theObject )
		{
			// Uses List.IndexOf, so matching follows T's Equals, which is reference identity
			// unless T overrides it.
			return m_collection.IndexOf( theObject );
		}

		/// <summary>
		/// (internal) call 'NotifyUIListeners' to send changed event for bindings to update.
		/// </summary>
		/// <param name="index"></param>
		public void NotifyUIListeners( int index )
		{
			// Lets code outside the list operations tell bound controls that the row at index
			// changed. index must name an existing element, and nothing is sent when no binder is
			// attached.
			if (index < 0 || index >= m_collection.Count)
			{
				throw new ArgumentOutOfRangeException( "index" );
			}

			// ListChanged may not be called by derived classes
			if (m_bindingListHandler != null)
			{
				this.m_bindingListHandler( this, new ListChangedEventArgs( ListChangedType.ItemChanged, index ));
			}
		}
		#region IList

		int IList.Add( object value )
		{
			// Add always appends, so the new element's index is Count - 1. A value that is not a T
			// becomes null and is rejected by the insert code with ArgumentNullException.
			this.Add( value as T );

			// return index of added elements
			return (m_collection.Count - 1);
		}

		void IList.Clear()
		{
			this.Clear();
		}

		bool IList.Contains( object value )
		{
			// A value that is not a T is looked up as null.
			return m_collection.Contains( value as T );
		}

		int IList.IndexOf( object value )
		{
			return m_collection.IndexOf(value as T);
		}

		void IList.Insert( int index, object value )
		{
			// This goes through InsertBefore, so a negative or too-large index appends instead of
			// throwing.
			InsertBefore( value as T, index );
		}

		bool IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}

		bool IList.IsReadOnly
		{
			get
			{
				return false;
			}
		}

		void IList.Remove( object value )
		{
			// Values not in the list, or not of type T, are ignored without an exception.
			int index = m_collection.IndexOf( value as T );

			// return if item not found
			if (index == -1) return;

			Remove( index );
		}

		void IList.RemoveAt( int index )
		{
			// An out-of-range index throws ArgumentOutOfRangeException from Remove.
			Remove( index );
		}

		object IList.this[ int index ]
		{
			get
			{
				return GetAt( index );
			}
			set
			{
				SetAt( index, value as T );
			}
		}

		#endregion

		#region ICollection

		void ICollection.CopyTo( Array array, int index )
		{
			// A destination array that is not a T[] becomes null through the cast, and List.CopyTo
			// then throws ArgumentNullException.
			m_collection.CopyTo( array as T[], index );
		}

		int ICollection.Count
		{
			get
			{
                return m_collection.Count ;
			}
		}

		bool ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}


		object ICollection.SyncRoot
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		#endregion

		#region IBindingList

		void IBindingList.AddIndex( PropertyDescriptor property )
		{
			throw new Exception( "The method or operation is not implemented." );
		}

        public delegate object AomOnAddNewDelegate(AomObjectBase sender, AddNewArgs e);
		/// <summary>
		/// When a handler is attached, it supplies every new row for AddNew and takes precedence
		/// over BoundMap and the reflection factory.
		/// </summary>
		public event AomOnAddNewDelegate OnAddNew;

		//returns new element / derived class instance
		object IBindingList.AddNew()
		{
			int actualIndex;

            // There are three ways to create a row, tried in order: the OnAddNew handler,
            // BoundMap, and T's ManufactureInstance. All three append, which is what CancelNew
            // relies on when it drops the last element.
            if (OnAddNew != null)
            {
                // The handler's result is cast with as, so a result that is not a T reaches Add as
                // null and is rejected with ArgumentNullException.
                T newObject = OnAddNew(this, new AddNewArgs()) as T;
                Add(newObject);
                return m_pendingNew = newObject;
            }

			if (this.BoundMap != null)
			{
				//If an overload was provided, use it
				IAomMap boundMap = this.BoundMap;
				if (boundMap != null)
				{
					T newObject = (boundMap.New(false)) as T;
					// New(false) on the map supplies the object, and inserting at -1 appends it
					// with the usual events and ownership.
					this.InsertBefore(newObject, -1);
					return m_pendingNew = newObject;
				}
			}

			// Falls back to T's ManufactureInstance through New, again appending at -1.
			return m_pendingNew = this.New( -1, out actualIndex );
		}

		//read / write (call base functions)
		bool IBindingList.AllowEdit
		{
			get
			{
				return true;
			}
		}

		//read / write (call base functions)
		bool IBindingList.AllowNew
		{
			get
			{
				return true;
			}
		}

		//read / write (call base functions)
		bool IBindingList.AllowRemove
		{
			get
			{
				return true;
			}
		}

		//sorting not supported
		void IBindingList.ApplySort( PropertyDescriptor property, ListSortDirection direction )
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		//searching not supported
		int IBindingList.Find( PropertyDescriptor property, object key )
		{
			throw new Exception( "The method or operation is not implemented." );
		}

	 	//property read only (sorting not supported)
	 	bool IBindingList.IsSorted
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		//event that will be raised for each change to the collection
		event ListChangedEventHandler IBindingList.ListChanged
		{
			add
			{
				// Bound controls subscribe here, and their handlers land in m_bindingListHandler,
				// which the mutating methods invoke directly.
				this.m_bindingListHandler += value;
			}
			remove
			{
				this.m_bindingListHandler -= value;
			}
		}

		void IBindingList.RemoveIndex( PropertyDescriptor property )
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		void IBindingList.RemoveSort()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

	 	//property read only (sorting not supported)
		ListSortDirection IBindingList.SortDirection
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		//property read only (sorting not supported)
		PropertyDescriptor IBindingList.SortProperty
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

	 	//property read only (must be true, ListChanged is supported)
		bool IBindingList.SupportsChangeNotification
		{
			get
			{
				// True because the mutations report through m_bindingListHandler whenever
				// fireEvents is set.
				return true;
			}
		}

		//property read only (searching not supported)
		bool IBindingList.SupportsSearching
		{
			get
			{
				return false;
			}
		}

		//property read only (sorting not supported)
		bool IBindingList.SupportsSorting
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region ICancelAddNew

		void ICancelAddNew.CancelNew( int itemIndex )
		{
			// remove last item if it is the row AddNew appended; a cancelled edit of an existing row leaves the array alone
			if (this.m_collection.Count > 0 && this.m_collection[m_collection.Count-1] == m_pendingNew)
			{
				// Every AddNew route appends, so the pending row is the last element; itemIndex is
				// not consulted. Removal goes through Remove, so the events and the release of
				// ownership run as usual.
				this.Remove(m_collection.Count-1);
			}
			m_pendingNew = null;
		}

		void ICancelAddNew.EndNew( int itemIndex )
		{
			// the row returned from AddNew is kept from now on
			m_pendingNew = null;
		}

		#endregion ICancelAddNew

		#region IAomArray

		IAomMap IAomArray.BoundMap
		{
			get
			{
				// Gives IAomArray users the same map that AddNew consults.
				return this.BoundMap;
			}
		}

		void IAomArray.Add( object newObject, out int actualIndex )
		{
			// The IAomArray members are untyped forwards to the typed methods. Each object
			// argument is cast with as, so a value of the wrong type arrives as null and the typed
			// method rejects it.
			this.Add( newObject as T, out actualIndex );
		}

		void IAomArray.Add( object newObject )
		{
			this.Add( newObject as T );
		}

		void IAomArray.InsertBefore( object newObject, int index, out int actualIndex )
		{
			this.InsertBefore( newObject as T, index, out actualIndex );
		}

		void IAomArray.InsertBefore( object newObject, int index )
		{
			this.InsertBefore( newObject as T, index );
		}

		void IAomArray.InsertAfter( object newObject, int index, out int actualIndex )
		{
			this.InsertAfter( newObject as T, index, out actualIndex );
		}

		void IAomArray.InsertAfter( object newObject, int index )
		{
			this.InsertAfter( newObject as T, index );
		}

		object IAomArray.Remove( int index )
		{
            // Hands back the removed element, typed as object for the untyped interface.
            return this.Remove(index);
		}

		void IAomArray.Swap( int firstIndex, int secondIndex )
		{
			this.Swap( firstIndex, secondIndex );
		}

		void IAomArray.Clear()
		{
			this.Clear();
		}

		object IAomArray.New()
		{
			// Like the typed New(), this returns a new T without inserting it.
			return this.New();
		}

		object IAomArray.New( int index )
		{
			return this.New( index );
		}

		object IAomArray.New( int index, out int actualIndex )
		{
			return this.New( index, out actualIndex );
		}

		int IAomArray.Count
		{
			get
			{
				return this.Count;
			}
		}

		object IAomArray.GetAt( int index )
		{
			return this.GetAt( index );
		}

		object IAomArray.SetAt( int index, object newObject )
		{
			// Returns the replaced element, which no longer has an owner.
			return this.SetAt( index, newObject as T );
		}

		void IAomArray.Reorder( string indices, int targetIndex )
		{
			// Reorder and Unreorder are inverses when given the same indices and target, so an
			// undo can reverse one with the other.
			this.Reorder( indices, targetIndex );
		}

		void IAomArray.Unreorder( string indices, int targetIndex )
		{
			this.Unreorder( indices, targetIndex );
		}

		void IAomArray.RemoveMultiple( string indices, out IAomArray oldItems )
		{
			this.RemoveMultiple( indices, out oldItems );
		}

		void IAomArray.RemoveMultiple( string indices )
		{
			this.RemoveMultiple( indices);
		}

		void IAomArray.InsertMultiple( string indices, IList newItems )
		{
			this.InsertMultiple( indices, newItems );
		}

		void IAomArray.InsertCollectionBefore( IList newItems, int index, out int actualIndex )
		{
			this.InsertCollectionBefore( newItems, index, out actualIndex );
		}

		void IAomArray.InsertCollectionBefore( IList newItems, int index )
		{
			this.InsertCollectionBefore( newItems, index );
		}

		void IAomArray.InsertCollectionAfter( IList newItems, int index )
		{
			this.InsertCollectionAfter( newItems, index );
		}

		void IAomArray.AppendCollection( IList newItems )
		{
			this.AppendCollection( newItems );
		}

		void IAomArray.RemoveCollection( int firstIndex, int length, out IAomArray oldItems )
		{
			// oldItems comes back as a view array, so its elements stay free of ownership.
			this.RemoveCollection( firstIndex, length, out oldItems );
		}

		bool IAomArray.IsNull
		{
			get
			{
				return this.IsNull();
			}
		}

		//read / write (call base functions)
		bool IAomArray.IsViewArray
		{
			get
			{
				return this.IsViewArray;
			}
		}

		void IAomArray.NotifyUIListeners( int index )
		{
			this.NotifyUIListeners( index );
		}


		object IAomArray.InternalRemove( bool takeLock, bool fireEvents, int index )
		{
			// This is the only IAomArray member that exposes fireEvents. With false, it removes
			// the element and releases its ownership inside a transaction, but raises no Changing,
			// Changed or binding notice.
			return this._InternalRemove( takeLock, fireEvents, index );
		}

		#endregion
	}
}
