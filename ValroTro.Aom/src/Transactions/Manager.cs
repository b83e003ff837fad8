/*
 * Records every change event raised by a bound object tree so that edits can be grouped into
 * transactions, kept in an undo history and reversed in order. Alongside the history it keeps two
 * mirror-image link tables built from the schema's reference map and the named reference
 * resolvers: who refers to an object, and what an object refers to. Initialize binds a root and
 * Resume subscribes to the tree and builds the links. After that every change arrives in
 * OnInternalValidatingEvent, which updates the links, rewrites dependents on key renames and
 * stores the event. Commit and Rollback then run the business-rule handler registered for the most
 * specific path that covers the changed objects.
 */
namespace ValroTro.Aom.Transactions
{
	using System;
	using System.Xml;
	using System.IO;
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using ValroTro.Aom.Generic;
	using ValroTro.Aom.Serialization;
	using ValroTro.Aom.Events;
	using ValroTro.Aom.Schema;
	using ValroTro.Aom.Schema.Structures;
	using ValroTro.Aom.Xml;
	using Action = ValroTro.Aom.Events.Action;
	using AomObject = ValroTro.Aom.Generic.AomObject;

	/// <summary>
	/// Derives from AomObject so that events raised anywhere in the subscribed tree reach the two
	/// overrides below.
	/// </summary>
	public class Manager : AomObject
	{
		#region [ ---------------------- manager EVENTS ? --------------------------]

		
		/// <summary>
		/// Raised with the record about to be committed; for a nested commit this is the inner
		/// record.
		/// </summary>
		public event onTransactionHistoryModificationDelegate Committing;
		public event onTransactionHistoryModificationDelegate Committed;
		public event onTransactionHistoryModificationDelegate RollingBack;
		public event onTransactionHistoryModificationDelegate RolledBack;
		/// <summary>
		/// Raised only when a business check produced no violations; Resume passes a null record
		/// because nothing was committed.
		/// </summary>
		public event onValidatedDelegate				 Validated;
		/// <summary>
		/// Commit treats a true return as fatal and throws AomBusinessRuleViolationException;
		/// Rollback and Resume ignore the returned value.
		/// </summary>
		public event onPerformedBusinessLogicDelegate	 PerformedBusinessLogic;

		#endregion


        #region [ ---------------------- Manager delegates --------------------------]

        public delegate void onValidatingDelegate(
			Manager transactionManager);

		public delegate void onValidatedDelegate(
			Manager transactionManager, string path, string originalPath, Record transaction);

		public delegate void onTransactionHistoryModificationDelegate(
			object sender, Record record);

		/// <summary>
		/// A handler is called with the registered path that matched, not the full path that was
		/// searched, and adds any findings to the violations it is given.
		/// </summary>
		public delegate void onExecuteBusinessLogic(
			Manager transactionManager, string path, BusinessRuleViolations violations);

		public delegate bool onPerformedBusinessLogicDelegate(
			object sender, BusinessRuleViolations violations);

		#endregion


        #region [ ------------------------  PROPERTIES  -------------------------]

        /// <summary>
        /// First segment of every path; RetrieveObjectAtPath skips it and starts at RootObject, and
        /// whole-tree business checks use it as their path.
        /// </summary>
        public string						RootObjectName;

        /// <summary>
        /// Records that are ready to be undone, oldest first; Rollback always takes the last one.
        /// </summary>
        protected Records					m_transactionHistory;
        /// <summary>
        /// Always the top of NestedTransactionStack while a transaction is open and null otherwise,
        /// which is exactly what IsInTransaction tests.
        /// </summary>
        protected Record					CurrentTransaction;
		/// <summary>
		/// BeginTransaction pushes one record per level; only the outermost Commit moves a record
		/// into the history.
		/// </summary>
		protected Stack<Record>				NestedTransactionStack;
        protected Definition				SchemaDefinition;
        /// <summary>
        /// Looked up by the resolver name that a schema reference declares; ResolveReference throws
        /// when a name is missing.
        /// </summary>
        protected ReferenceResolvers		ReferenceResolvers;
        protected OperationalState			m_operationalState;
        /// <summary>
        /// Maps a referenced object to the set of objects that refer to it; only the keys of the
        /// inner dictionary matter.
        /// </summary>
        protected Dictionary<AomObjectBase, Dictionary<AomObjectBase, string>> OneToManyReferences;
        /// <summary>
        /// Inverse of OneToManyReferences: maps a referring object to the objects it points at;
        /// every update has to keep both tables in step.
        /// </summary>
        protected Dictionary<AomObjectBase, Dictionary<AomObjectBase, string>> ManyToOneReferences;
        /// <summary>
        /// Objects added through Register; Validate builds the link tables from this set.
        /// </summary>
        protected ManagedObjects			ObjectBag;
        protected bool						m_isInRollback;
        protected AomObjectBase				m_rootObject;
        /// <summary>
        /// One handler per path; registering a path again replaces the handler that was there.
        /// </summary>
        protected Dictionary<string, onExecuteBusinessLogic> BusinessLogicFunctions;
        /// <summary>
        /// True while dependents are rewritten after a key rename, so that the change events they
        /// raise are not stored as separate undo steps.
        /// </summary>
        protected bool						IsInRenameOperation;

		public AomObjectBase RootObject
		{
			get { return m_rootObject; }
		}

		/// <summary>
		/// Binding a root swaps in that root's schema and then resumes, so a new root starts with
		/// fresh links and an empty history.
		/// </summary>
		protected AomObjectBase _RootObject
		{
			get { return m_rootObject; }
			set
			{
				OperationalState = OperationalState.Initializing;

				m_rootObject = value;

				m_transactionManager = null;

				SchemaDefinition = value.AomSchemaDefinition;

				m_transactionManager = this;

				// Passing false skips the business checks; Resume still subscribes, builds the
				// links and clears the history.
				Resume(false);
			}
		}

		public bool IsInRollback
		{
			get { return m_isInRollback; }
		}

		/// <summary>
		/// Number of records Rollback can still undo; the manager raises a Count change
		/// notification whenever it may have moved.
		/// </summary>
		public int Count
		{
			get { return TransactionHistory.Count; }
		}

		public Records TransactionHistory
		{
			get { return m_transactionHistory; }
		}

		public OperationalState OperationalState
		{
			get { return m_operationalState; }
			set
			{
				m_operationalState = value;
				OnPropertyChanged("OperationalState");
			}
		}

		protected bool IsInTransaction
		{
			get
			{
				if (CurrentTransaction == null) return false;
				return true;
			}
		}

		#endregion


        #region [ ------------------------   METHODS  --------------------------]

		#region [ ---------------------- CONSTRUCTORS --------------------------]
		
		/// <summary>
		/// The root name defaults to "Configuration" until Initialize supplies another one.
		/// </summary>
		public Manager(
			) : base()
		{
            RootObjectName = "Configuration";
            
            // * allocate transaction history
            m_transactionHistory = new Records();
            
            // * set rollback false
            m_isInRollback = false;

            ObjectBag = new ManagedObjects();

            // * create the reference resolvers
            ReferenceResolvers = new ReferenceResolvers();

            // * allocate new references collections
	        OneToManyReferences = new Dictionary<AomObjectBase, Dictionary<AomObjectBase, string>>();
            ManyToOneReferences = new Dictionary<AomObjectBase, Dictionary<AomObjectBase, string>>();

			NestedTransactionStack = new Stack<Record>();

			BusinessLogicFunctions = new Dictionary<string, onExecuteBusinessLogic>();
		}

		#endregion


		#region [ --------------------- MANAGER METHODS --------------------------]

        public void Initialize(
			string rootObjectName, 
			AomObjectBase rootObject,
			ReferenceResolvers referenceResolvers
			)
		{
            // Clears history, links and registered business handlers first, so handlers must be
            // registered after Initialize and not before.
            Uninitialize();

			ReferenceResolvers = referenceResolvers;

			// A null argument is replaced by an empty collection so that later lookups never run
			// against null.
			if (ReferenceResolvers == null)
				ReferenceResolvers = new ReferenceResolvers();

			RootObjectName = rootObjectName;

            // The setter runs Resume(false), which throws if a rollback or a transaction is in
            // progress.
            _RootObject = rootObject;
        
            OperationalState = OperationalState.Ready;
		}

        public void Uninitialize(
			)
		{
            // * unsubscribe to children
            UnsubscribeFromChildObject(RootObjectName);

            // * yes deallocate transaction history
            m_transactionHistory.Clear();
            
            // * yes set rollback false
            m_isInRollback = false;

            ObjectBag.Clear();

            ReferenceResolvers = new ReferenceResolvers();

            // * deallocate references collections
	        OneToManyReferences.Clear();
            ManyToOneReferences.Clear();

			NestedTransactionStack.Clear();

            BusinessLogicFunctions.Clear();
		}

		/// <summary>
		/// Detaches the tree and drops the link tables but keeps ObjectBag and the history; the
		/// three guards make sure nothing half-finished is cut off.
		/// </summary>
		public void Suspend(
			)
		{
			if (m_rootObject == null)
			{
				throw new InvalidOperationException(
					"ERROR: You cannot Suspend the Transaction Manager because there is no bound RootObject");
			}

			if (m_isInRollback)
			{
				throw new InvalidOperationException(
					"ERROR: You cannot Suspend the Transaction Manager because it is in rollback mode. ");
			}

			if (CurrentTransaction != null)
			{
				throw new InvalidOperationException(
					"ERROR: You cannot Suspend the Transaction Manager because you are in the middle of a transaction. ");
			}

			// * stop listening to the hierarchy
			UnsubscribeFromChildObject(RootObjectName);

			// With the manager unset on every object, PurgeDiscardedObjectsFromReferences treats
			// these objects as discarded until Resume sets it again.
			m_rootObject.PropagateTransactionManager(null);

			OneToManyReferences.Clear();
			ManyToOneReferences.Clear();
		}

		/// <summary>
		/// Reverses Suspend and rebuilds every link from ObjectBag, so changes made while suspended
		/// are taken into account.
		/// </summary>
		public void Resume(
			bool bPerformBusinessLogicChecks)
		{
			if (m_rootObject == null)
			{
				throw new InvalidOperationException(
					"ERROR: You cannot Resume the Transaction Manager because there is no bound RootObject");
			}

			if (m_isInRollback)
			{
				throw new InvalidOperationException(
					"ERROR: You cannot Resume the Transaction Manager because it is in rollback mode. ");
			}

			if (CurrentTransaction != null)
			{
				throw new InvalidOperationException(
					"ERROR: You cannot Resume the Transaction Manager because you are in the middle of a transaction. ");
			}

			// * listen to the hierarchy again
			SubscribeToChildObject(RootObjectName, _RootObject);

			// The manager has to be propagated before Validate, because the links are rebuilt only
			// for objects that are bound to it.
			m_rootObject.PropagateTransactionManager(this);

			// In this state OnInternalValidatingEvent returns at once, so objects removed while
			// links are rebuilt are not recorded as user changes.
			OperationalState = OperationalState.Initializing_Validation;

			Validate();

			OperationalState = OperationalState.Ready;

			// Whole-tree checks use RootObjectName, which has a single segment, so only a handler
			// registered under exactly that name can match.
			if (bPerformBusinessLogicChecks)
			{
				BusinessRuleViolations violations = new BusinessRuleViolations();

				PerformBusinessLogicChecks(RootObjectName, violations);

				if (PerformedBusinessLogic != null)
				{
					PerformedBusinessLogic(this, violations);
				}

				if (violations.Count == 0 && Validated != null)
				{
					Validated(this, RootObjectName, RootObjectName, null);
				}
			}

			// Clearing here means nothing done before the suspend can be undone after the resume.
			TransactionHistory.Clear();
		}

		/// <summary>
		/// BuildReferences links every registered object and returns those with a reference that
		/// does not resolve; DeleteDeadReferences removes them and returns whatever pointed at
		/// them, and the loop goes on until a pass returns nothing. For example, a View whose
		/// package cannot be found is returned in the first pass and nullified in its owner, the
		/// objects that referred to that View come back for the next pass, and the loop ends once
		/// no more objects are orphaned.
		/// </summary>
		public void Validate(
			)
		{
			Dictionary<AomObjectBase, string> retry;

			for (retry = BuildReferences(ObjectBag);
				 retry.Count > 0;
				 retry = DeleteDeadReferences(retry))
			{
			}
		}

		/// <summary>
		/// For every object it is given, moves its dependents into the returned set and drops its
		/// entry in OneToManyReferences. It then resolves the object's own references again: if any
		/// of them fails, the owner nullifies the object, and otherwise the object is linked again
		/// in both tables.
		/// </summary>
		public Dictionary<AomObjectBase, string> DeleteDeadReferences(
			Dictionary<AomObjectBase, string> objectsToDelete)
		{
			// Collects the objects that referred to something processed here, for the caller's
			// next pass.
			Dictionary<AomObjectBase, string> orphaned = new Dictionary<AomObjectBase, string>();

			// * work on a copy since the references get modified underneath us
			Dictionary<AomObjectBase, string> toDelete = new Dictionary<AomObjectBase, string>();

			foreach (KeyValuePair<AomObjectBase, string> kvp in objectsToDelete)
			{
				toDelete.Add(kvp.Key, kvp.Value);
			}

			foreach (KeyValuePair<AomObjectBase, string> kvp in toDelete)
			{
				AomObjectBase theObject = kvp.Key;
				AomObjectBase owner = theObject.Owner;

				// * everything that depended on this object is now orphaned
				if (OneToManyReferences.ContainsKey(theObject))
				{
					Dictionary<AomObjectBase, string> dependents;
					OneToManyReferences.TryGetValue(theObject, out dependents);

					foreach (KeyValuePair<AomObjectBase, string> dependent in dependents)
					{
						// A dependent listed under two objects handled in the same pass is kept
						// once.
						orphaned[dependent.Key] = dependent.Value;
					}

					OneToManyReferences.Remove(theObject);
				}

				string s = theObject.AomSchemaClassName;
				// The schema class named by the object decides which attributes are references and
				// which resolver each one uses.
				AomReferenceMap map = SchemaDefinition.GetStaticSchema().Classes[s].References;

				// Objects whose class declares no references have nothing to resolve and nothing
				// to link.
				if (map.Count == 0) continue;

				// Counts failures first so that an object is either linked completely or removed,
				// never linked in part.
				int unresolvedCount = 0;

				foreach (KeyValuePair<string, AomReference> kvp1 in map)
				{
					AomReference reference = kvp1.Value;

					theObject.QueryAttribute(reference.AttributeName);

					AomObjectBase o = ResolveReference(
						reference.ReferenceResolver,
						reference.AttributeName,
						theObject);

					if (o == null) unresolvedCount++;
				}

				// * some or all of the references could not be resolved
				if (unresolvedCount > 0)
				{
					System.Diagnostics.Trace.WriteLine("RemoveRef:  Path = " + theObject.QueryPath());
					// Its dependents are already in the orphaned set, so they are checked in the
					// caller's next pass.
					owner.NullifyObject(theObject);
					continue;
				}

				foreach (KeyValuePair<string, AomReference> kvp1 in map)
				{
					AomReference reference = kvp1.Value;

					theObject.QueryAttribute(reference.AttributeName);

					AomObjectBase parent = ResolveReference(
						reference.ReferenceResolver,
						reference.AttributeName,
						theObject);

					if (parent == null)
					{
						System.Diagnostics.Trace.WriteLine("RemoveRef:  Path = " + theObject.QueryPath());
						owner.NullifyObject(theObject);
						continue;
					}

					System.Diagnostics.Trace.WriteLine("Reference:  Dependent = " + theObject.QueryPath());
					System.Diagnostics.Trace.WriteLine("            Parent    = " + parent.QueryPath());

					Dictionary<AomObjectBase, string> dependents;

					if (!OneToManyReferences.ContainsKey(parent))
					{
						dependents = new Dictionary<AomObjectBase, string>();
					}
					else
					{
						dependents = OneToManyReferences[parent];
					}

					Dictionary<AomObjectBase, string> validRefs;
					Dictionary<AomObjectBase, string> invalidRefs;

					// Drops entries for objects that no longer have a transaction manager before
					// the dependent is added, so the table does not keep objects that have been
					// discarded.
					PurgeDiscardedObjectsFromReferences(dependents, out validRefs, out invalidRefs);
					dependents = validRefs;

					// Checked before adding because an object that is being relinked may already
					// be listed, and Add would throw on a duplicate.
					if (!dependents.ContainsKey(theObject))
					{
						dependents.Add(theObject, "");
					}

					// Written back every time because PurgeDiscardedObjectsFromReferences returns
					// new dictionaries rather than changing the old ones.
					OneToManyReferences[parent] = dependents;

					Dictionary<AomObjectBase, string> parents;

					if (!ManyToOneReferences.TryGetValue(theObject, out parents))
					{
						parents = new Dictionary<AomObjectBase, string>();
					}

					PurgeDiscardedObjectsFromReferences(parents, out validRefs, out invalidRefs);
					parents = validRefs;

					if (!parents.ContainsKey(parent))
					{
						parents.Add(parent, "");
					}

					ManyToOneReferences[theObject] = parents;
				}
			}

			return orphaned;
		}

		/// <summary>
		/// Splits a reference set by whether each object still has a transaction manager; the input
		/// is left as it was and both outputs are new dictionaries.
		/// </summary>
		public void PurgeDiscardedObjectsFromReferences(
			Dictionary<AomObjectBase, string> refs,
			out Dictionary<AomObjectBase, string> ValidReferences,
			out Dictionary<AomObjectBase, string> InvalidReferences)
		{
			ValidReferences = new Dictionary<AomObjectBase, string>();
			InvalidReferences = new Dictionary<AomObjectBase, string>();

			// * objects no longer bound to a transaction manager have been discarded
			foreach (KeyValuePair<AomObjectBase, string> kvp in refs)
			{
				if (kvp.Key.TransactionManager == null)
				{
					InvalidReferences.Add(kvp.Key, kvp.Value);
				}
				else
				{
					ValidReferences.Add(kvp.Key, kvp.Value);
				}
			}
		}

		/// <summary>
		/// Uses the same resolve-then-link rule as DeleteDeadReferences, but an object whose
		/// references do not all resolve is only returned, not removed. Linking sets the entry in
		/// both tables, so an object already listed under the parent it resolves to stays listed once.
		/// </summary>
		public Dictionary<AomObjectBase, string> BuildReferences(
			ManagedObjects objectsToCheckReferencesFor)
		{
			Dictionary<AomObjectBase, string> unresolved = new Dictionary<AomObjectBase, string>();

			foreach (KeyValuePair<AomObjectBase, ManagedObject> kvp in objectsToCheckReferencesFor)
			{
				AomObjectBase theObject = kvp.Key;

				string s = theObject.AomSchemaClassName;
				AomReferenceMap map = SchemaDefinition.GetStaticSchema().Classes[s].References;

				if (map.Count == 0) continue;

				int unresolvedCount = 0;

				foreach (KeyValuePair<string, AomReference> kvp1 in map)
				{
					AomReference reference = kvp1.Value;

					theObject.QueryAttribute(reference.AttributeName);

					AomObjectBase o = ResolveReference(
						reference.ReferenceResolver,
						reference.AttributeName,
						theObject);

					if (o == null) unresolvedCount++;
				}

				// * some or all of the references could not be resolved
				if (unresolvedCount > 0)
				{
					// The value is a placeholder; DeleteDeadReferences reads only the keys.
					unresolved.Add(theObject, "");
					continue;
				}

				foreach (KeyValuePair<string, AomReference> kvp1 in map)
				{
					AomReference reference = kvp1.Value;

					theObject.QueryAttribute(reference.AttributeName);

					AomObjectBase parent = ResolveReference(
						reference.ReferenceResolver,
						reference.AttributeName,
						theObject);

					if (parent == null) continue;

					System.Diagnostics.Trace.WriteLine("Reference:  Dependent = " + theObject.QueryPath());
					System.Diagnostics.Trace.WriteLine("            Parent    = " + parent.QueryPath());

					Dictionary<AomObjectBase, string> dependents;

					if (!OneToManyReferences.ContainsKey(parent))
					{
						dependents = new Dictionary<AomObjectBase, string>();
						// Stored at once so that later references in this loop find the same
						// dictionary; the parents dictionary is stored only after it has been
						// filled.
						OneToManyReferences[parent] = dependents;
					}
					else
					{
						dependents = OneToManyReferences[parent];
					}

					dependents[theObject] = "";

					Dictionary<AomObjectBase, string> parents;

					if (!ManyToOneReferences.TryGetValue(theObject, out parents))
					{
						parents = new Dictionary<AomObjectBase, string>();
					}

					parents[parent] = "";

					ManyToOneReferences[theObject] = parents;
				}
			}

			return unresolved;
		}

		/// <summary>
		/// Does nothing during a rollback, so the edits that replay the undo never open
		/// transactions of their own.
		/// </summary>
		public void BeginTransaction(
			)
		{
			if (IsInRollback) return;

			Record record = new Record();

			NestedTransactionStack.Push(record);

			CurrentTransaction = record;
		}

		/// <summary>
		/// A nested commit merges the inner record into its parent. The outermost commit adds the
		/// record to the history, works out the common scope of its events and runs the business
		/// handler for that scope.
		/// </summary>
		public void Commit(
			)
		{
			if (IsInRollback) return;

			// CurrentTransaction may be null here if Commit is called with no open transaction.
			if (Committing != null)
			{
				Committing(this, CurrentTransaction);
			}

			if (NestedTransactionStack.Count > 1)
			{
				// * merge the nested transaction into its parent
				Record nested = NestedTransactionStack.Pop();

				CurrentTransaction = NestedTransactionStack.Peek();

				// A copy of the stack lists the newest event first, so pushing from the end of the
				// array back to index 0 keeps the order. For example, inner events A then B copy
				// as [B, A]; A is pushed first and then B, so B is again on top of the parent.
				AomEventArgsBase[] nestedEvents = new AomEventArgsBase[nested.Events.Count];
				nested.Events.CopyTo(nestedEvents, 0);

				for (int i = nestedEvents.GetLength(0) - 1; i >= 0; i--)
				{
					CurrentTransaction.Events.Push(nestedEvents[i]);
				}

				// The parent takes the inner record's Tag, so after several nested commits the
				// outer record carries the tag of the last one.
				CurrentTransaction.Tag = nested.Tag;

				if (Committed != null)
				{
					Committed(this, CurrentTransaction);
				}

				// Nested commits neither add to the history nor run business checks; only the
				// outermost commit does.
				return;
			}

			if (CurrentTransaction == null) return;

			TransactionHistory.Add(CurrentTransaction);

			NestedTransactionStack.Pop();

			string patternPath = "";
			string originalScopePath = "";
			string scopePath = "";

			// Starts from the newest event's scope and folds every event's scope through
			// DetermineMostGenericPath, so the result covers all the objects touched by the
			// transaction.
			if (CurrentTransaction != null && CurrentTransaction.Events.Count > 0)
			{
				originalScopePath = CurrentTransaction.Events.Peek().FullOriginalScopePath;
				scopePath = CurrentTransaction.Events.Peek().FullScopePath;

				foreach (AomEventArgsBase args in CurrentTransaction.Events)
				{
					System.Diagnostics.Trace.WriteLine("Full Path: " + args.FullPath);

					originalScopePath = AomPathParser.DetermineMostGenericPath(originalScopePath, args.FullOriginalScopePath);
					scopePath = AomPathParser.DetermineMostGenericPath(scopePath, args.FullScopePath);
				}
			}

			// The pattern form of the path is what PerformBusinessLogicChecks matches against
			// registered paths; with no events it stays empty.
			patternPath = AomPathParser.ConvertToPatternPath(originalScopePath);

			System.Diagnostics.Trace.WriteLine("Most Common Path Pattern: " + patternPath);
			System.Diagnostics.Trace.WriteLine("Most Common Path: " + originalScopePath);

			Record committed = CurrentTransaction;

			if (Committed != null)
			{
				Committed(this, CurrentTransaction);
			}

			// Cleared before the checks run, so if the violation exception propagates the record
			// is already the last one in the history and a following Rollback undoes it.
			CurrentTransaction = null;

			BusinessRuleViolations violations = new BusinessRuleViolations();

			PerformBusinessLogicChecks(patternPath, violations);

			// With a subscriber, that subscriber decides whether the violations are fatal; with
			// none, any violation at all throws.
			if (PerformedBusinessLogic != null)
			{
				if (PerformedBusinessLogic(this, violations))
				{
					throw new AomBusinessRuleViolationException(violations);
				}
			}
			else if (violations.Count > 0)
			{
				throw new AomBusinessRuleViolationException(violations);
			}

			if (violations.Count == 0 && Validated != null)
			{
				Validated(this, scopePath, originalScopePath, committed);
			}
		}

		/// <summary>
		/// Undoes the last record by replaying its events in reverse through reflection on their
		/// source collections, and then runs the business checks for the undone scope without ever
		/// throwing on violations.
		/// </summary>
		public void Rollback(
			)
		{
			// An open transaction is closed and put into the history first, so it is the record
			// that gets undone.
			if (CurrentTransaction != null)
			{
				NestedTransactionStack.Pop();
				TransactionHistory.Add(CurrentTransaction);
				CurrentTransaction = null;
			}

			// With nothing to undo it returns before the rollback flag is set, and no events are
			// raised.
			if (TransactionHistory.Count == 0) return;

			Record record = TransactionHistory[TransactionHistory.Count - 1];
			TransactionHistory.RemoveAt(TransactionHistory.Count - 1);

			// While this flag is set, BeginTransaction and Commit do nothing and
			// OnInternalValidatingEvent does not store the change events raised by the undo. Links
			// are still updated by those events, so references follow the restored state.
			m_isInRollback = true;

			try
			{

			if (RollingBack != null)
			{
				RollingBack(this, record);
			}

			string originalScopePath = "";
			string scopePath = "";

			if (record.Events.Count > 0)
			{
				originalScopePath = record.Events.Peek().FullOriginalScopePath;
				scopePath = record.Events.Peek().FullScopePath;
			}

			// Popping takes the newest event first, so each change is undone in the opposite order
			// to the one in which it was made.
			while (record.Events.Count > 0)
			{
				AomEventArgsBase eventArgs = record.Events.Pop();

				originalScopePath = AomPathParser.DetermineMostGenericPath(eventArgs.FullOriginalScopePath, originalScopePath);
				scopePath = AomPathParser.DetermineMostGenericPath(eventArgs.FullScopePath, scopePath);

				// * undo each event in reverse order
				switch (eventArgs.Type)
				{
					// The last segment of the event path is the property name; the old value is
					// written back through its setter. For example, a path ending in ".Name" sets
					// Name back to OldData.
					case Action.OnAfterPropertyChanged:
					{
						PropertyArgs args = eventArgs as PropertyArgs;

						object[] values = new object[] { args.OldData };

						char[] delims = new [] { '.' };
						string[] parts = args.Path.Split(delims);

						args.Source.GetType().InvokeMember(parts[parts.Length - 1],
							BindingFlags.SetProperty, null, args.Source, values);
						break;
					}

					// For an array, the insert is undone by removing at the recorded index. For a
					// map, a replacement of an item with the same key puts the old item back; any
					// other insert is removed by its key.
					case Action.OnAfterInsert:
					{
						InsertArgs args = eventArgs as InsertArgs;

						IAomArray array = args.Source as IAomArray;
						IAomMap map = args.Source as IAomMap;

						if (array != null)
						{
							IList list = args.Source as IList;
							list.RemoveAt(Convert.ToInt32(args.KeyValue));
						}

						if (map == null) break;

						AomObjectBase oldInsertObject = args.OldData as AomObjectBase;
						AomObjectBase newInsertObject = args.NewData as AomObjectBase;

						if (oldInsertObject != null && newInsertObject != null)
						{
							// * a replacement of a keyed item puts the old item back
							string keyName = map.Key;

							object keyValue1 = oldInsertObject.GetType().InvokeMember(
								keyName, BindingFlags.GetProperty, null, oldInsertObject, null);

							object keyValue2 = newInsertObject.GetType().InvokeMember(
								keyName, BindingFlags.GetProperty, null, newInsertObject, null);

							string s1 = keyValue1.ToString().ToUpper();
							string s2 = keyValue2.ToString().ToUpper();

							// Keys are compared without regard to case, so replacing "Main" with
							// "MAIN" counts as a replacement and the "Main" object is restored.
							if (String.Compare(s1, s2, true) == 0)
							{
								map.Add(oldInsertObject);
								break;
							}
						}

						map.Remove(args.KeyValue);
						break;
					}

					case Action.OnAfterPutItem:
					{
						PutItemArgs args = eventArgs as PutItemArgs;

						object[] values = new object[] { args.Index, args.OldData };

						// Writes the old item back at the same index.
						args.Source.GetType().InvokeMember("SetAt",
							BindingFlags.InvokeMethod, null, args.Source, values);
						break;
					}

					case Action.OnAfterRemove:
					{
						RemoveArgs args = eventArgs as RemoveArgs;

						IAomArray array = args.Source as IAomArray;
						IAomMap map = args.Source as IAomMap;

						// Removed array items go back at their recorded index; removed map items
						// are added again and keyed by their own key.
						if (array != null)
						{
							IList list = args.Source as IList;
							list.Insert(Convert.ToInt32(args.KeyValue), args.OldData);
						}

						if (map != null)
						{
							map.Add(args.OldData);
						}
						break;
					}

					case Action.OnAfterSwap:
					{
						SwapArgs args = eventArgs as SwapArgs;

						object[] values = new object[] { args.FirstIndex, args.SecondIndex };

						// A swap is its own inverse, so swapping the same two indices again
						// restores the order.
						args.Source.GetType().InvokeMember("Swap",
							BindingFlags.InvokeMethod, null, args.Source, values);
						break;
					}

					case Action.OnAfterRemoveMultiple:
					{
						RemoveMultipleArgs args = eventArgs as RemoveMultipleArgs;

						object[] values = new object[] { args.Indices, args.OldItems };

						// The removed items are inserted again at the indices they were taken
						// from.
						args.Source.GetType().InvokeMember("InsertMultiple",
							BindingFlags.InvokeMethod, null, args.Source, values);
						break;
					}

					case Action.OnAfterInsertMultiple:
					{
						InsertMultipleArgs args = eventArgs as InsertMultipleArgs;

						// Removes the inserted items again at the indices they were inserted at.
						object[] values = new object[] { args.Indices, null };

						args.Source.GetType().InvokeMember("RemoveMultiple",
							BindingFlags.InvokeMethod, null, args.Source, values);
						break;
					}

					case Action.OnAfterInsertCollection:
					{
						InsertCollectionArgs args = eventArgs as InsertCollectionArgs;

						// The inserted block is removed again by its start index and the number of
						// items in it.
						object[] values = new object[] { args.Index, args.NewItems.Count, null };

						args.Source.GetType().InvokeMember("RemoveCollection",
							BindingFlags.InvokeMethod, null, args.Source, values);
						break;
					}

					case Action.OnAfterRemoveCollection:
					{
						RemoveCollectionArgs args = eventArgs as RemoveCollectionArgs;

						object[] values = new object[] { args.OldItems, args.FirstIndex };

						// The removed block is inserted again before its original first index.
						args.Source.GetType().InvokeMember("InsertCollectionBefore",
							BindingFlags.InvokeMethod, null, args.Source, values);
						break;
					}

					case Action.OnAfterClear:
					{
						ClearArgs args = (ClearArgs) eventArgs;

						IAomArray array = args.Source as IAomArray;

						// An array gets its old contents appended again; a map gets each old value
						// added back and keyed by that object's own key.
						if (array != null)
						{
							array.AppendCollection(args.OldData as IList);
							break;
						}

						IAomMap map = args.Source as IAomMap;
						IDictionary dict = args.OldData as IDictionary;

						foreach (AomObjectBase o in dict.Values)
						{
							map.Add(o);
						}
						break;
					}

					// Event types without a case here are not undone; their records are still
					// taken off the history.
					default:
					{
						break;
					}
				}

				System.Diagnostics.Trace.WriteLine("Rollback Debugging:");
				// The dump after each step lets the trace show the link tables changing as the
				// undo goes on.
				DebugDump();
			}

			if (NestedTransactionStack.Count > 0)
			{
				CurrentTransaction = NestedTransactionStack.Peek();
			}

			if (RolledBack != null)
			{
				RolledBack(this, record);
			}

			// The checks use the scope of the undone events, and the subscriber's returned value
			// is ignored, so Rollback never throws on violations.
			string patternPath = AomPathParser.ConvertToPatternPath(originalScopePath);

			BusinessRuleViolations violations = new BusinessRuleViolations();

			PerformBusinessLogicChecks(patternPath, violations);

			if (PerformedBusinessLogic != null)
			{
				PerformedBusinessLogic(this, violations);
			}

			if (violations.Count == 0 && Validated != null)
			{
				Validated(this, originalScopePath, scopePath, record);
			}

			// Notifies a change of Count because a record has left the history.
			OnPropertyChanged("Count");
			}
			finally
			{
				m_isInRollback = false;
			}
		}

		/// <summary>
		/// Paths are dot-separated patterns; a handler registered for a path also covers the longer
		/// paths below it that have no handler of their own.
		/// </summary>
		public void RegisterBusinessLogicHandler(
			string path, onExecuteBusinessLogic callback)
		{
			if (BusinessLogicFunctions.ContainsKey(path))
			{
				BusinessLogicFunctions.Remove(path);
			}

			BusinessLogicFunctions.Add(path, callback);
		}

		public void DeregisterBusinessLogicHandler(
			string path)
		{
			if (BusinessLogicFunctions.ContainsKey(path))
			{
				BusinessLogicFunctions.Remove(path);
			}
		}

		public void DeregisterAllBusinessLogicHandlers(
			)
		{
			BusinessLogicFunctions.Clear();
		}

		/// <summary>
		/// Drops trailing segments one at a time and runs only the first handler it finds. For
		/// example, "Configuration.Packages.Views" tries that whole path, then
		/// "Configuration.Packages", then "Configuration"; an empty path splits to one empty
		/// segment, so only "" is tried.
		/// </summary>
		public void PerformBusinessLogicChecks(
			string path, BusinessRuleViolations violations)
		{
			if (BusinessLogicFunctions.Count == 0) return;

			char[] delims = new [] { '.' };
			string[] parts = path.Split(delims);

			// * find the most specific handler walking up the path
			for (int i = 0; i < parts.Length; i++)
			{
				string candidate = String.Join(".", parts, 0, parts.Length - i);

				onExecuteBusinessLogic handler = null;

				if (BusinessLogicFunctions.TryGetValue(candidate, out handler))
				{
					handler(this, candidate, violations);
					return;
				}
			}
		}

		/// <summary>
		/// Registering the same object twice throws; the owner is taken from the object at the time
		/// of registration.
		/// </summary>
		public void Register(
			AomObjectBase theObject)
		{
			ManagedObject managed;

			if (ObjectBag.TryGetValue(theObject, out managed))
			{
				throw new InvalidOperationException(
					"ERROR: You have tried to register an object with the transaction manager twice. ");
			}

			ObjectBag[theObject] = new ManagedObject(theObject, theObject.Owner);

			System.Diagnostics.Trace.WriteLine("Register:   " + theObject.QueryPath());
		}

		/// <summary>
		/// Unregistering an unknown object throws rather than being ignored.
		/// </summary>
		public void Unregister(
			AomObjectBase theObject)
		{
			ManagedObject managed;

			if (!ObjectBag.TryGetValue(theObject, out managed))
			{
				throw new InvalidOperationException(
					"ERROR: You have tried to unregister and object with the Transaction Manager but that object is not registed. ");
			}

			ObjectBag.Remove(theObject);

			System.Diagnostics.Trace.WriteLine("Unregister: " + theObject.QueryPath());
		}

		/// <summary>
		/// Returns the objects that refer to theObject, or null rather than an empty list when none
		/// are recorded.
		/// </summary>
		public IList ReferencingObjects(
			AomObjectBase theObject)
		{
			Dictionary<AomObjectBase, string> refs;

			if (!OneToManyReferences.TryGetValue(theObject, out refs)) return null;

			List<AomObjectBase> list = new List<AomObjectBase>();

			foreach (KeyValuePair<AomObjectBase, string> kvp in refs)
			{
				list.Add(kvp.Key);
			}

			return list;
		}

		/// <summary>
		/// Returns the objects that theObject refers to, or null when it is not recorded as
		/// referring to anything.
		/// </summary>
		public IList ReferencedObjects(
			AomObjectBase theObject)
		{
			Dictionary<AomObjectBase, string> refs;

			if (!ManyToOneReferences.TryGetValue(theObject, out refs)) return null;

			List<AomObjectBase> list = new List<AomObjectBase>();

			foreach (KeyValuePair<AomObjectBase, string> kvp in refs)
			{
				list.Add(kvp.Key);
			}

			return list;
		}

		/// <summary>
		/// Writes the registered objects and both link tables to the trace listeners and changes no
		/// state.
		/// </summary>
		public void DebugDump(
			)
		{
			System.Diagnostics.Trace.WriteLine("Output Dump:");
			System.Diagnostics.Trace.WriteLine("------------");
			System.Diagnostics.Trace.WriteLine("Root Object Name: " + Convert.ToString(RootObjectName));

			foreach (KeyValuePair<AomObjectBase, ManagedObject> kvp in ObjectBag)
			{
				System.Diagnostics.Trace.WriteLine("Path: " + kvp.Key.QueryPath());
			}

			System.Diagnostics.Trace.WriteLine("");
			System.Diagnostics.Trace.WriteLine("One-To-Many References:");
			System.Diagnostics.Trace.WriteLine("-----------------------");

			foreach (KeyValuePair<AomObjectBase, Dictionary<AomObjectBase, string>> kvp in OneToManyReferences)
			{
				System.Diagnostics.Trace.WriteLine("Parent Object: " + kvp.Key.QueryPath());

				foreach (KeyValuePair<AomObjectBase, string> kvp1 in kvp.Value)
				{
					System.Diagnostics.Trace.WriteLine("             : " + kvp1.Key.QueryPath());
				}
			}

			System.Diagnostics.Trace.WriteLine("");
			System.Diagnostics.Trace.WriteLine("Many-To-One References:");
			System.Diagnostics.Trace.WriteLine("-----------------------");

			foreach (KeyValuePair<AomObjectBase, Dictionary<AomObjectBase, string>> kvp in ManyToOneReferences)
			{
				System.Diagnostics.Trace.WriteLine("Child Object : " + kvp.Key.QueryPath());

				foreach (KeyValuePair<AomObjectBase, string> kvp1 in kvp.Value)
				{
					System.Diagnostics.Trace.WriteLine("             : " + kvp1.Key.QueryPath());
				}
			}
		}

		/// <summary>
		/// Looks up the resolver by name, and throws if it has not been set. A resolver that is not
		/// a collection yields null, which callers count as unresolved. For a collection, the map
		/// at the resolver's path is looked up with the source's attribute value; for example, a
		/// View whose package attribute is "foo", with a resolver path of "Configuration.Packages",
		/// resolves to the item keyed "foo" in that map.
		/// </summary>
		public AomObjectBase ResolveReference(
			string wellKnownName, string attributeName, AomObjectBase source)
		{
			ReferenceResolverBase resolver;

			if (!ReferenceResolvers.TryGetValue(wellKnownName, out resolver))
			{
				throw new InvalidOperationException(
					"In the schema you are using the 'referenceresolver' for a resolver that has not been set on the Transaction Manager with AddReferenceResolver. ");
			}

			ReferenceResolverCollection collection = resolver as ReferenceResolverCollection;

			if (collection == null) return null;

			AomObjectBase container = RetrieveObjectAtPath(collection.Path);

			object key = source.QueryAttribute(attributeName);

			IAomMap map = container as IAomMap;

			return map.Item(key);
		}

		/// <summary>
		/// Unknown resolver names throw ArgumentException; otherwise returns the object at the
		/// resolver's path viewed as a map.
		/// </summary>
		public IAomMap GetResolveReferenceCollection(
			string strResolverName)
		{
			ReferenceResolverBase resolver;

			if (!ReferenceResolvers.TryGetValue(strResolverName, out resolver))
			{
				throw new ArgumentException(
					"ERROR: The resolved called '" + strResolverName + "' is not known. ");
			}

			ReferenceResolverCollection collection = resolver as ReferenceResolverCollection;

			AomObjectBase container = RetrieveObjectAtPath(collection.Path);

			return container as IAomMap;
		}

		/// <summary>
		/// The first segment is never looked up, because it stands for the root. For example,
		/// "Configuration.Packages" returns RootObject.QueryObject("Packages"), and a path with one
		/// segment returns the root itself.
		/// </summary>
		public AomObjectBase RetrieveObjectAtPath(
			string path)
		{
			char[] delims = new [] { '.' };
			string[] parts = path.Split(delims);

			// * the first part is the root object itself
			AomObjectBase current = RootObject;

			for (int i = 1; i < parts.Length; i++)
			{
				current = current.QueryObject(parts[i]);
			}

			return current;
		}

		/// <summary>
		/// Clears only the history; an open transaction and the nested stack are left as they are.
		/// </summary>
		public void ResetStack(
			)
		{
			TransactionHistory.Clear();
		}

		public AomObjectBase GetAnyValidReferenceFor(
			string resolverName)
		{
			ReferenceResolverBase resolver = ReferenceResolvers[resolverName];

			if (resolver == null)
			{
				throw new ArgumentException("ERROR: resolverName is not known. ");
			}

			// Only collection resolvers point at a map from which an item can be picked.
			if (resolver.ReferenceResolverType != ReferenceResolverType.Collection)
			{
				throw new InvalidOperationException(
					"ERROR: The only currently supported resolver type is a collection. ");
			}

			ReferenceResolverCollection collection = (ReferenceResolverCollection) resolver;

			IAomMap map = RetrieveObjectAtPath(collection.Path) as IAomMap;

			// An empty map gives null; otherwise the first item of the map's array view is
			// returned.
			if (map.Count == 0) return null;

			IAomArray array = map.ArrayView as IAomArray;

			return array.GetAt(0) as AomObjectBase;
		}

		/// <summary>
		/// Runs the whole-tree checks and returns the violations without raising any event or
		/// throwing.
		/// </summary>
		public BusinessRuleViolations DetermineBusinessRuleViolations(
			)
		{
			BusinessRuleViolations violations = new BusinessRuleViolations();

			PerformBusinessLogicChecks(RootObjectName, violations);

			return violations;
		}

		protected override void OnGenericBeforeEvent(
			AomObjectBase sender, AomEventArgsBase eventArgs)
		{
			// Reset is refused before it happens, because the reset contents of a bound object
			// could not be undone.
			if (eventArgs.Type == ValroTro.Aom.Events.Action.OnBeforeReset)
			{
				throw new InvalidOperationException(
					"ERROR: You cannot call Reset on an object that is bound to a Transaction Manager. "
					);
			}

			if (eventArgs.Type == ValroTro.Aom.Events.Action.OnBeforePropertyChanged)
			{
				PropertyArgs args = (PropertyArgs) eventArgs;
			}

			base.OnGenericBeforeEvent(sender, eventArgs);
		}

		/// <summary>
		/// Receives every change in the subscribed tree. Key renames of referenced objects are
		/// wrapped in their own transaction that also rewrites dependents; other changes update the
		/// link tables and are stored in the open transaction or as a record of their own.
		/// Afterwards the full, original and scope paths that Commit and Rollback use are set on
		/// the event.
		/// </summary>
		protected override void OnInternalValidatingEvent(
			AomObjectBase sender, AomEventArgsBase eventArgs)
		{
			// Path queries only pass through the base class to build the path; nothing is
			// recorded.
			if (eventArgs.Type == Action.OnQueryPath)
			{
				QueryPathArgs queryArgs = eventArgs as QueryPathArgs;
				base.OnInternalValidatingEvent(sender, eventArgs);
				queryArgs.CurrentPath = eventArgs.Path;
				return;
			}


			// Events raised while Resume rebuilds the links are not changes made by a user and are
			// ignored.
			if (OperationalState == OperationalState.Initializing_Validation)
			{
				return;
			}


			System.Diagnostics.Trace.WriteLine("Transaction Manager: Path=" + eventArgs.Path);


			// A property change on an object that others refer to is handled as a rename, because
			// dependents hold its key value.
			bool renameEvent = (!IsInRollback &&
				eventArgs.Type == Action.OnAfterPropertyChanged &&
				OneToManyReferences.ContainsKey(eventArgs.Source));

			// Unlike the condition above, this one also holds during a rollback. Restoring an old
			// key then comes through here and rewrites dependents back, while BeginTransaction and
			// Commit do nothing because rollback is in progress.
			bool renameEvent1 = (eventArgs.Type == Action.OnAfterPropertyChanged &&
				OneToManyReferences.ContainsKey(eventArgs.Source));


			if (renameEvent)
			{
				TransactionManager.BeginTransaction();

                // The rename is stored in its own record, so it becomes a single undo step and its
                // Commit runs the business checks.
                CurrentTransaction.Path = eventArgs.Path;
				CurrentTransaction.Events.Push(eventArgs);
	
				try
				{
					IsInRenameOperation = true;
					
					// * specialised rename code does not require business rule validation
					// * because the constraints on the reference require that
					PropertyRenamePropertyToReferenceObjects(eventArgs);
				}

				finally
				{
					IsInRenameOperation = false;

					TransactionManager.Commit();
				}
			}
			else if (renameEvent1)
			{
				TransactionManager.BeginTransaction();
				try
				{
					IsInRenameOperation = true;

					// * specialised rename code does not require business rule validation
					// * because the constraints on the reference require that
					PropertyRenamePropertyToReferenceObjects(eventArgs);
				}

				finally
				{
					IsInRenameOperation = false;

					// * Nested Record stack contains record
					// * commit is the correct way to store it in the history stack
					TransactionManager.Commit();
				}
			}
			else if (IsInRenameOperation)
			{
				System.Diagnostics.Trace.WriteLine(
					"In Rename Operation - nothing to store");
			}
			else
			{
				// * record the transaction (could parameterize this later for certain types of events)

				Record record;
				// Inside a transaction the event joins the open record; otherwise a new record
				// holds this single change.
				if (IsInTransaction)
				{
					record = CurrentTransaction;
				}
				else
				{
					record = new Record();
				}


				// Links of objects that are leaving are handled before new objects are linked, so
				// a keyed replacement hands its dependents to the new item before that item is
				// resolved.
				bool handledTheDiscardingEvent = HandleDiscardingEvent(eventArgs);

				bool handledTheAddingEvent = HandleAddingEvent(eventArgs);

				record.Path = eventArgs.Path;
				record.Events.Push(eventArgs);

				System.Diagnostics.Trace.WriteLine("OnInternalValidatingEvent: Stack: ");


				// A change to an object that refers to others has to resolve again, or it throws
				// AomBadReferenceException.
				if (!IsInRenameOperation &&
					eventArgs.Type == Action.OnAfterPropertyChanged &&
					ManyToOneReferences.ContainsKey(eventArgs.Source))
				{
					EnsurePropertyChangeIntegrity(eventArgs);
				}


				// * normalness  
				if (m_isInRollback)
				{
					System.Diagnostics.Trace.WriteLine("RollingBack:");
				}
				else if (IsInRenameOperation)
				{
					System.Diagnostics.Trace.WriteLine(
						"In Rename Operation - nothing to store");
				}
				else
				{
					// Events that change contents wholesale cannot be undone one event at a time,
					// so any open transaction is committed and the history is cleared; nothing
					// made before them can be undone.
					switch (eventArgs.Type)
					{
						case Action.OnAfterReset:
						case Action.OnAfterInvokeMethod:
						case Action.OnAfterParseXml:
						case Action.OnAfterResumeUpdate:
							if (IsInTransaction)
							{
								Commit();
							}

							TransactionHistory.Clear();

							System.Diagnostics.Trace.WriteLine(
								"EVENT Not supported no the stack: so clearing the stack\n");
							break;

						case Action.OnAfterReorder:
						case Action.OnAfterUnreorder:
							if (IsInTransaction)
							{
								Commit();
							}

							TransactionHistory.Clear();

							System.Diagnostics.Trace.WriteLine(
								"EVENT will be supported when listivew handles reorder event: so clearing the stack\n");
							break;

						case Action.OnBeforeUnreorder:
						case Action.OnBeforeInvokeMethod:
						case Action.OnBeforeParseXml:
						default:
						{
							// * record it
							System.Diagnostics.Trace.WriteLine("NOT IN ROLLBACK MODE:");
							System.Diagnostics.Trace.WriteLine(eventArgs.Description());
							// A standalone record goes into the history at once; inside a
							// transaction it waits for Commit.
							if (!IsInTransaction)
							{
								TransactionHistory.Add(record);
							}

							break;
						}
					}
				}
			}
            
			OnPropertyChanged("Count");

			base.OnInternalValidatingEvent(sender, eventArgs);

			eventArgs.FullPath = eventArgs.Path;

            // When the changed property is the key of the map that owns the object, the original
            // path names the item by its old key, so that checks and listeners can see which entry
            // was renamed.
            if (eventArgs.Type == Action.OnAfterPropertyChanged)
			{
				AomObjectBase parent = eventArgs.Source;

				if (parent.Owner as IAomMap != null)
				{
					IAomMap map = parent.Owner as IAomMap;
			
					List<string> list;
					AomPathParser.SplitPath(eventArgs.Path, out list);

					if (map.Key == list[list.Count - 1])
					{
						PropertyArgs args = (PropertyArgs) eventArgs;

						// The segment before the property name is replaced by the quoted,
						// XML-encoded old value; for example, an old key of foo turns that segment
						// into "foo".
						list[list.Count-2] = "\"" + 
							ValroTro.Aom.Xml.Helpers.EncodeXMLCompatibleString(Convert.ToString(args.OldData)) + "\"";
			
						eventArgs.FullOriginalPath = AomPathParser.JoinPath(list, ".");
						
						Dictionary<AomObjectBase, string> refs;
						bool bIsOK;
						
						bIsOK = OneToManyReferences.TryGetValue(eventArgs.Source, out refs);

						if (bIsOK)
						{
							// Widens the scope to the most generic path that covers every
							// dependent, so the business checks after the rename also cover the
							// objects that refer to the renamed one.
							string src = eventArgs.FullOriginalPath;

							foreach (KeyValuePair<AomObjectBase, string> kvp in refs)
							{
								src = AomPathParser.DetermineMostGenericPath(kvp.Key.QueryPath(), src);
							}

							eventArgs.FullOriginalScopePath = src;
							
							src = eventArgs.FullPath;

							foreach (KeyValuePair<AomObjectBase, string> kvp in refs)
							{
								src = AomPathParser.DetermineMostGenericPath(kvp.Key.QueryPath(), src);
							}

							eventArgs.FullScopePath = src;
						}
					}
				}
			}

			// Events that are not key renames fall back to their plain path for every path field
			// that is still empty.
			if (eventArgs.FullOriginalPath.Length == 0)
			{
				eventArgs.FullOriginalPath = eventArgs.Path;
			}

			if (eventArgs.FullOriginalScopePath.Length == 0)
			{
				eventArgs.FullOriginalScopePath = eventArgs.FullOriginalPath;
			}

			if (eventArgs.FullScopePath.Length == 0)
			{
				eventArgs.FullScopePath = eventArgs.FullPath;
			}

			System.Diagnostics.Trace.WriteLine("GS:FullPath: " + eventArgs.FullPath);
			System.Diagnostics.Trace.WriteLine("GS:FullOriginalPath: " + eventArgs.FullOriginalPath);
		}

		/// <summary>
		/// Resolves every reference of the changed object again, throwing on the first one that
		/// fails. It then replaces the object's entry in ManyToOneReferences with the new parents
		/// and moves the object from the dependent lists of parents it no longer points at to the
		/// lists of its new parents.
		/// </summary>
		protected void EnsurePropertyChangeIntegrity(
			AomEventArgsBase eventArgs)
		{
			// * if you are setting a map key, then you need to re-establish references
			// * because they rely on these values to work

			PropertyArgs args = (PropertyArgs) eventArgs;

			if (args.NewData as AomObjectBase != null)
			{
				// * if you are overwriting this value with an object you need to build
				// * a Reference to replace it otherwise Validation will fail. Another
				// * attribute must have been modified elsewhere on this object causing
				// * this change to happen, otherwise its not allowed

				return;
			}

			Dictionary<AomObjectBase, string> refs;
			bool bIsOK;
			
			bIsOK = ManyToOneReferences.TryGetValue(args.Source, out refs);

			if (!bIsOK) return;

			// * get the upper class name -- since it must be a oneToMany reference for us to be in this code
			string s = args.Source.AomSchemaClassName;

			AomReferenceMap map = SchemaDefinition.GetStaticSchema().Classes[s].References;

			if (map.Count == 0) return;

			Dictionary<AomObjectBase, string> newrefs = new Dictionary<AomObjectBase, string>();

			foreach (KeyValuePair<string, AomReference> kvp in map)
			{
				AomReference reference = kvp.Value;

				args.Source.QueryAttribute(reference.AttributeName);
				
				AomObjectBase o = ResolveReference(
					reference.ReferenceResolver, 
					reference.AttributeName,
					args.Source);

				if (o == null)
				{
					throw new AomBadReferenceException(args.Path, reference, args.NewData);
				}

				// Here the value is the attribute name that led to this parent, while other code
				// stores an empty string.
				newrefs.Add(o, reference.AttributeName);
			}

			ManyToOneReferences[args.Source] = newrefs;

			// * remove he old references
			foreach (KeyValuePair<AomObjectBase, string> kvp in refs) 
			{
				// * see if there are any in the new references
				if (newrefs.ContainsKey(kvp.Key) == false)
				{
					// * okay remove it from OneToMany chain
					bIsOK = OneToManyReferences.TryGetValue(kvp.Key, out Dictionary<AomObjectBase, string> manyreferences);

					manyreferences.Remove(args.Source);

					if (manyreferences.Count == 0)
					{
						OneToManyReferences.Remove(kvp.Key);
					}

					break;
				}
			}

			foreach (KeyValuePair<AomObjectBase, string> kvp in newrefs) 
			{
				// * see if there are any in the new references
				bIsOK = OneToManyReferences.TryGetValue(kvp.Key, out Dictionary<AomObjectBase, string> manyreferences);

				if (bIsOK == false)
				{
					Dictionary<AomObjectBase, string> dependents = new Dictionary<AomObjectBase, string>();
					dependents.Add(args.Source, "");
					OneToManyReferences[kvp.Key] = dependents;
					return;
				}

				// * add it to the Many Chain if only its not added
				
				if (manyreferences.ContainsKey(args.Source) == false)
				{
					manyreferences.Add(args.Source, "");
					return;
				}
			}
		}

		/// <summary>
		/// Collects the objects that an event takes out of the tree, together with the objects
		/// UnionObjects adds for them. Objects that referred to them are checked again and removed
		/// if they no longer resolve, and the collected objects' own outgoing links are dropped.
		/// Returns false when the event removed nothing.
		/// </summary>
		protected bool HandleDiscardingEvent(
			AomEventArgsBase eventArgs)
		{
			// * Basic Idea is to delete all the objects that are
			// * being removed from the model or being changed 
			// * from existing

			var oldobjects = new List<AomObjectBase>();

			switch(eventArgs.Type)
			{
				case Action.OnAfterPropertyChanged:
				{
					PropertyArgs args = (PropertyArgs) eventArgs;

					AomObjectBase oldObject = args.OldData as AomObjectBase;

					if (oldObject == null) break;

					oldobjects.Add(oldObject);
					break;
				}

				case Action.OnBeforeInsert:
				{
					break;
				}

				case Action.OnAfterInsert:
				{
					// * this is supposed to handle just replacements of keyed items

					InsertArgs args = (InsertArgs) eventArgs;

					AomObjectBase oldInsertObject = args.OldData as AomObjectBase;
					AomObjectBase newInsertObject = args.NewData as AomObjectBase;

					IAomMap map = args.Source as IAomMap;

					// A map insert that replaces an item with the same key is not a removal; the
					// old item's dependents are handed to the new item instead of being deleted.
					if (map != null && oldInsertObject != null && newInsertObject != null)
					{
						// * have an insert to a map so do a match on the key name to see if 
						// * this is a replacement

						string keyName = map.Key;

						object keyValue1 = oldInsertObject.GetType().InvokeMember(
															keyName,
															BindingFlags.GetProperty,
															null,
															oldInsertObject,
															null
															);

						object keyValue2 = newInsertObject.GetType().InvokeMember(
															keyName,
															BindingFlags.GetProperty,
															null,
															newInsertObject,
															null
															);

						string s1 = keyValue1.ToString().ToUpper();
						string s2 = keyValue2.ToString().ToUpper();

						if (String.Compare(s1, s2, true) == 0)
						{
							UpdateReferencesForReplacedKeyedItem(
								oldInsertObject, newInsertObject);

							break;
						}
					}

					if (oldInsertObject == null) break;
					oldobjects.Add(oldInsertObject);
					break;
				}

				case Action.OnAfterPutItem:
				{
					PutItemArgs args = (PutItemArgs) eventArgs;

					// Putting an equal item back removes nothing, so no links are touched.
					if (args.NewData.Equals(args.OldData)) break;

					oldobjects.Add(args.OldData);
					break;
				}

				case Action.OnAfterRemove:
				{
					RemoveArgs args = (RemoveArgs) eventArgs;

					oldobjects.Add(args.OldData as AomObjectBase);

					break;
				}

				case Action.OnAfterRemoveCollection:
				{
					RemoveCollectionArgs args = (RemoveCollectionArgs) eventArgs;
					IList array = args.OldItems;
					if (array != null)
					{
						foreach (var o in array)
						{
							oldobjects.Add(o as AomObjectBase);
						}
					}
					break;
				}

				case Action.OnAfterRemoveMultiple:
				{
					RemoveMultipleArgs args = (RemoveMultipleArgs) eventArgs;
					IList array = args.OldItems;
					if (array != null)
					{
						foreach (var o in array)
						{
							oldobjects.Add(o as AomObjectBase);
						}
					}
					break;
				}

				// * clear events are infrequent so all the contents are discarded
				case Action.OnAfterClear:
				{
					ClearArgs args = (ClearArgs) eventArgs;
					IList list = args.OldData as IList;
					if (list != null)
					{
						for (int i = 0; i < list.Count; i++)
						{
							oldobjects.Add(list[i] as AomObjectBase);
						}
						break;
					}

					// Map contents are kept as a dictionary, whose values are the removed objects.
					IDictionary dict = args.OldData as IDictionary;
					var values = dict.Values;

					foreach (AomObjectBase o in values)
					{
						oldobjects.Add(o);
					}
					break;
				}

				case Action.OnAfterReset:
				case Action.OnAfterParseXml:
				default:
				{
					break;
				}
			}

			if (oldobjects.Count == 0) return false;

			List<AomObjectBase> globalOldObjectsList = new List<AomObjectBase>();
			// UnionObjects fills one shared list for all collected objects, which is then
			// appended, so the later loops cover those objects as well.
			foreach (AomObjectBase ao in oldobjects) 
			{
				ao.UnionObjects(globalOldObjectsList);
			}

			foreach (AomObjectBase ao in globalOldObjectsList)
			{
				oldobjects.Add(ao);
			}

			foreach (AomObjectBase ao in oldobjects)
			{
				// Objects that referred to a discarded object are checked again; those whose
				// references no longer resolve are nullified, and the objects that depended on
				// them are checked in turn.
				if (OneToManyReferences.TryGetValue(ao, out Dictionary<AomObjectBase, string> dependents))
				{
					while (dependents.Count > 0)
					{
						dependents = DeleteDeadReferences(dependents);
						OneToManyReferences.Remove(ao);
					}
				}
			}

			foreach (AomObjectBase ao in oldobjects)
			{
				if (ManyToOneReferences.TryGetValue(ao, out Dictionary<AomObjectBase, string> referencedObjects))
				{
					// Works on a copy because the entry being iterated is the same dictionary as
					// referencedObjectsLeft, which the loop shrinks.
					Dictionary<AomObjectBase, string> referencedObjectsCopy = new Dictionary<AomObjectBase, string>();

					foreach (KeyValuePair<AomObjectBase, string> kvp in referencedObjects)
					{
						referencedObjectsCopy.Add(kvp.Key, kvp.Value);
					}

					foreach (KeyValuePair<AomObjectBase, string> kvp in referencedObjectsCopy)
					{
						AomObjectBase dependentOn = kvp.Key;

						if (OneToManyReferences.TryGetValue(dependentOn, out Dictionary<AomObjectBase, string> dependentsOfReferenced))
						{
							dependentsOfReferenced.Remove(ao);
							// Empty entries are removed from the tables, so a key is present only
							// while it has at least one link.
							if (dependentsOfReferenced.Count == 0) OneToManyReferences.Remove(dependentOn);
						}

						ManyToOneReferences.TryGetValue(ao, out Dictionary<AomObjectBase, string> referencedObjectsLeft);
						referencedObjectsLeft.Remove(dependentOn);
						if (referencedObjectsLeft.Count == 0) ManyToOneReferences.Remove(ao);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Moves every link from the old item to its same-keyed replacement. For example, when
		/// Package "foo" is replaced by a new Package "foo", each View that pointed at the old
		/// object now lists the new one as its parent, and the set of dependents is keyed by the
		/// new object.
		/// </summary>
		public void UpdateReferencesForReplacedKeyedItem(
			AomObjectBase oldInsertObject, 
			AomObjectBase newInsertObject)
		{
			bool bIsOK = OneToManyReferences.TryGetValue(oldInsertObject, out Dictionary<AomObjectBase, string> refs);

			if (!bIsOK) return;

			// * for each of the values change it over

			foreach (KeyValuePair<AomObjectBase, string> kvp in refs)
			{
				bIsOK = ManyToOneReferences.TryGetValue(kvp.Key, out Dictionary<AomObjectBase, string> value);

				value.Remove(oldInsertObject);

				value.Add(newInsertObject, "");
			}

			// * remove all references to the old object
			OneToManyReferences.Remove(oldInsertObject);

			// * and hand them over to the new object
			OneToManyReferences[newInsertObject] = refs;
		}

		/// <summary>
		/// Collects the objects that an event brings into the tree, together with the objects
		/// UnionObjects adds for them, and links them using the same build-then-delete loop as
		/// Validate but limited to these objects. New objects whose references do not resolve are
		/// nullified. Returns false when nothing was added.
		/// </summary>
		protected bool HandleAddingEvent(
			AomEventArgsBase eventArgs)
		{
			// * Basic Idea is to enforce that the correct persistent objects are refenced
			// * and that any objects newly introduced are now sealed off. This algorithm
			// * should also iterate through objects that are added overwriting the old
			// * ones if they do exist so that the ManyReferences are correct

			var objects = new List<AomObjectBase>();

			switch (eventArgs.Type)
			{
				case Action.OnAfterPropertyChanged:
				{
					PropertyArgs args = (PropertyArgs) eventArgs;
										
					AomObjectBase theObject = args.NewData as AomObjectBase;

					if (theObject == null) break;

					// * handle inserting single AomObjectBase
					objects.Add(theObject);
					break;
				}

				case Action.OnBeforeInsert:
				{
					break;
				}

				case Action.OnAfterInsert:
				{ 
					InsertArgs args = (InsertArgs) eventArgs;

					AomObjectBase theObject = args.NewData as AomObjectBase;

					objects.Add(theObject);
					break;
				}

				case Action.OnAfterPutItem:
				{
					PutItemArgs args = (PutItemArgs) eventArgs;

					// * only update it if its actually different object
					if (!args.NewData.Equals(args.OldData))
					{
						objects.Add(args.NewData);
					}

					break;
				}

				case Action.OnAfterInsertCollection:
				{
					InsertCollectionArgs args = (InsertCollectionArgs) eventArgs;
					IList array = args.NewItems;
					if (array != null)
					{
						foreach (var o in array)
						{
							objects.Add(o as AomObjectBase);
						}
					}

					break;
				}

				case Action.OnAfterInsertMultiple:
				{
					InsertMultipleArgs args = (InsertMultipleArgs) eventArgs;
					IList array = args.NewItems;

					if (array != null)
					{
						foreach (var o in array)
						{
							objects.Add(o as AomObjectBase);
						}
					}

					break;
				}

				default:
				{
					break;
				}
			}

			if (objects.Count == 0) return false;


            List<AomObjectBase> globalNewObjectsList = new List<AomObjectBase>();
            foreach (AomObjectBase ao in objects)
            {
			    ao.UnionObjects(globalNewObjectsList);
            }

            foreach (AomObjectBase ao in globalNewObjectsList)
            {
                objects.Add(ao);
            }

            // A temporary set is used so that BuildReferences looks only at the new objects and
            // not at everything in ObjectBag.
            ManagedObjects allManagedObjectsToCheckReferencesFor = new ManagedObjects();

			foreach (AomObjectBase ao in objects)
			{
				allManagedObjectsToCheckReferencesFor.Add(ao, new ManagedObject(ao, ao.Owner));
			}

			Dictionary<AomObjectBase, string> retry1;

			for (retry1 = BuildReferences(allManagedObjectsToCheckReferencesFor);
				 retry1.Count > 0;
				 retry1 = DeleteDeadReferences(retry1))
			{
			}

			return true;
		}

		/// <summary>
		/// Runs only for scalar key changes. Each dependent whose reference no longer resolves has
		/// that reference attribute set to the new key value through reflection, which raises
		/// change events that are not stored because of IsInRenameOperation.
		/// </summary>
		protected void PropertyRenamePropertyToReferenceObjects(
			AomEventArgsBase theEvent)
		{
			PropertyArgs args = (PropertyArgs) theEvent;
			
			// * Condition of this method is that the changed object 
			// * is referered to in the dependent spheres (e.g. all its containing AomObjects)
			// * so the new object that is being inserted in its place
			// * must contain the key fields which it is referenced by
			// * e.g. a Package{name="foo"} and a View{package="foo"};
			// * when package is renamed both package "foo" and
			// * view "foo" must be the replacement!!

			AomObjectBase parent = args.NewData as AomObjectBase;

			if (parent != null)
			{
				return;
			}


			bool BIsOK;
			BIsOK = OneToManyReferences.TryGetValue(theEvent.Source, out Dictionary<AomObjectBase, string> objects);

			if (!BIsOK) return;

			string path = theEvent.Path;

			string s;

			char[] delims = new [] { '.' };
			string[] strings = path.Split(delims);

			if (strings.Length == 0) return;


			foreach (KeyValuePair<AomObjectBase, string> kvp in objects)
			{
				AomObjectBase theObject = kvp.Key;

				s = theObject.AomSchemaClassName;
				AomReferenceMap map = SchemaDefinition.GetStaticSchema().Classes[s].References;

				if (map.Count == 0) continue;


				foreach (KeyValuePair<string, AomReference> kvp1 in map)
				{
					AomReference reference = kvp1.Value;

					// Only references that no longer resolve are rewritten; references to other
					// objects that still resolve are left alone.
					theObject.QueryAttribute(reference.AttributeName);

					AomObjectBase o = ResolveReference(
						reference.ReferenceResolver, 
						reference.AttributeName,
						theObject);

					if (o == null)
					{
						// * we are going to replace the key field (a reference) with this new value
						object[] setargs = new object[] { args.NewData };
						theObject.GetType().InvokeMember(reference.AttributeName,
							BindingFlags.SetProperty, null, theObject, setargs);
					}
				}
			}
		}

		#endregion

		#endregion
    }
}
