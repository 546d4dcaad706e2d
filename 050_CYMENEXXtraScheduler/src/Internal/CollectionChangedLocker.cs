/*
 * Prevents reentrant handling of collection change kinds. Each Lock overload marks one or more
 * NotifyCollectionChangedAction values as held, runs its delegate, and releases them in a finally
 * block, even if the delegate throws. If any requested kind is already held, the delegate is
 * skipped entirely. Held kinds are plain set members, not counters, so a nested Lock on a held
 * kind does nothing instead of nesting.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CYMENEX.XtraScheduler.Internal {
	class CollectionChangedLocker {
		/// <summary>
		/// Kinds currently held. Only membership is recorded, with no counts.
		/// </summary>
		HashSet<NotifyCollectionChangedAction> lockedActions = new HashSet<NotifyCollectionChangedAction>();
		public void Lock(Action action, NotifyCollectionChangedAction collectionChangedAction) {
			if(IsLocked(collectionChangedAction))
				return;
			LockAction(collectionChangedAction);
			try {
				action();
			} finally {
				UnlockAction(collectionChangedAction);
			}
		}
		/// <summary>
		/// With a params array, one already-held kind is enough to refuse the call; otherwise all
		/// listed kinds are held together. For example, if Add is held, Lock(a, Add, Remove) skips
		/// a and leaves Remove untouched. An empty array holds nothing, so the action always runs.
		/// Duplicate kinds in the array do no harm because the set stores each kind once.
		/// </summary>
		public void Lock(Action action, params NotifyCollectionChangedAction[] collectionChangedActions) {
			if(IsLocked(collectionChangedActions))
				return;
			LockAction(collectionChangedActions);
			try {
				action();
			} finally {
				UnlockAction(collectionChangedActions);
			}
		}
		public void Lock<T>(Action<T> action, T arg, NotifyCollectionChangedAction collectionChangedAction) {
			if(IsLocked(collectionChangedAction))
				return;
			LockAction(collectionChangedAction);
			try {
				action(arg);
			} finally {
				UnlockAction(collectionChangedAction);
			}
		}
		public void Lock<T>(Action<T> action, T arg, params NotifyCollectionChangedAction[] collectionChangedActions) {
			if(IsLocked(collectionChangedActions))
				return;
			LockAction(collectionChangedActions);
			try {
				action(arg);
			} finally {
				UnlockAction(collectionChangedActions);
			}
		}
		public void Lock<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2, NotifyCollectionChangedAction collectionChangedAction) {
			if(IsLocked(collectionChangedAction))
				return;
			LockAction(collectionChangedAction);
			try {
				action(arg1, arg2);
			} finally {
				UnlockAction(collectionChangedAction);
			}
		}
		public void Lock<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2, params NotifyCollectionChangedAction[] collectionChangedActions) {
			if(IsLocked(collectionChangedActions))
				return;
			LockAction(collectionChangedActions);
			try {
				action(arg1, arg2);
			} finally {
				UnlockAction(collectionChangedActions);
			}
		}
		/// <summary>
		/// A skipped call returns default(TResult), such as null or 0, so callers cannot tell a
		/// skip from a real default result.
		/// </summary>
		public TResult Lock<TResult>(Func<TResult> func, NotifyCollectionChangedAction collectionChangedAction) {
			if(IsLocked(collectionChangedAction))
				return default(TResult);
			LockAction(collectionChangedAction);
			try {
				return func();
			} finally {
				UnlockAction(collectionChangedAction);
			}
		}
		public TResult Lock<TResult>(Func<TResult> func, params NotifyCollectionChangedAction[] collectionChangedActions) {
			if(IsLocked(collectionChangedActions))
				return default(TResult);
			LockAction(collectionChangedActions);
			try {
				return func();
			} finally {
				UnlockAction(collectionChangedActions);
			}
		}
		public TResult Lock<T, TResult>(Func<T, TResult> func, T arg, NotifyCollectionChangedAction collectionChangedAction) {
			if(IsLocked(collectionChangedAction))
				return default(TResult);
			LockAction(collectionChangedAction);
			try {
				return func(arg);
			} finally {
				UnlockAction(collectionChangedAction);
			}
		}
		public TResult Lock<T, TResult>(Func<T, TResult> func, T arg, params NotifyCollectionChangedAction[] collectionChangedActions) {
			if(IsLocked(collectionChangedActions))
				return default(TResult);
			LockAction(collectionChangedActions);
			try {
				return func(arg);
			} finally {
				UnlockAction(collectionChangedActions);
			}
		}
		void LockAction(NotifyCollectionChangedAction collectionChangedAction) {
			lockedActions.Add(collectionChangedAction);
		}
		void LockAction(NotifyCollectionChangedAction[] collectionChangedActions) {
			for(int i = 0; i < collectionChangedActions.Length; i++)
				lockedActions.Add(collectionChangedActions[i]);
		}
		void UnlockAction(NotifyCollectionChangedAction collectionChangedAction) {
			// The kind is removed outright, whatever other calls listed it, because nothing is
			// counted.
			lockedActions.Remove(collectionChangedAction);
		}
		void UnlockAction(NotifyCollectionChangedAction[] collectionChangedActions) {
			for(int i = 0; i < collectionChangedActions.Length; i++)
				lockedActions.Remove(collectionChangedActions[i]);
		}
		bool IsLocked(NotifyCollectionChangedAction changedAction) {
			return lockedActions.Contains(changedAction);
		}
		/// <summary>
		/// Any-match test: it returns true on the first held kind and false for an empty array.
		/// </summary>
		bool IsLocked(NotifyCollectionChangedAction[] changedActions) {
			for(int i = 0; i < changedActions.Length; i++)
				if(IsLocked(changedActions[i]))
					return true;
			return false;
		}
	}
}
