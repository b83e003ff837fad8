/*
 * Event types, mostly in before/after pairs, followed by single events for resume, teardown, ready
 * state and path queries. Values are numbered from zero in declaration order, with Undefined first
 * and End last, so inserting a member shifts every later value.
 */
using System;

namespace ValroTro.Aom.Events
{
	public enum Action
	{
		//
		// Map to IAomEvents.eventType
		//
		Undefined,
		OnBeforePropertyChanged,
		OnAfterPropertyChanged,
		OnBeforeInsert,
		OnAfterInsert,
		OnBeforeRemove,
		OnAfterRemove,
		OnBeforePutItem,
		OnAfterPutItem,
		OnBeforeSwap,
		OnAfterSwap,
		OnBeforeClear,
		OnAfterClear,
		OnBeforeRemoveMultiple,
		OnAfterRemoveMultiple,
		OnBeforeInsertMultiple,
		OnAfterInsertMultiple,
		OnBeforeReorder,
		OnAfterReorder,
		OnBeforeUnreorder,
		OnAfterUnreorder,
		OnBeforeInsertCollection,
		OnAfterInsertCollection,
		OnBeforeRemoveCollection,
		OnAfterRemoveCollection,
		OnBeforeReset,
		OnAfterReset,
		OnBeforeInvokeMethod,
		OnAfterInvokeMethod,
		OnBeforeParseXml,
		OnAfterParseXml,
		OnAfterResumeUpdate,
		OnTearDown,
		OnReadyStateChanged,
		OnQueryPath,
		End,
		// Names that generated property setters and method invokers give their after-events; they
		// take the values of the events the transaction manager records, and shift nothing above.
		New = OnAfterPropertyChanged, Set = OnAfterPropertyChanged, Change = OnAfterPropertyChanged, Changed = OnAfterPropertyChanged,
		Modified = OnAfterPropertyChanged, Modify = OnAfterPropertyChanged, Update = OnAfterPropertyChanged, UpdateModify = OnAfterPropertyChanged,
		Write = OnAfterPropertyChanged, ChangeWithPermissionsReQuery = OnAfterPropertyChanged, Invoke = OnAfterInvokeMethod
	}
}
