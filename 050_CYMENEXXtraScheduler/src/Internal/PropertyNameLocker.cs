/*
 * Prevents reentrant work on a single property of a persistent object. Lock runs the action only
 * when that object's property is not already locked, holds the lock during the call, and releases
 * it in a finally block. Locked names are kept per object. An object's entry is dropped when its
 * last name is released, so HasAnyLocks and IsObjectLocked reflect only locks that are still held.
 */
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.XtraScheduler.Internal {
	class PropertyNameLocker {
		Dictionary<IPersistentObject, HashSet<string>> lockedObjects;
		Dictionary<IPersistentObject, HashSet<string>> LockedObjects {
			// The dictionary is created on first access; reading HasAnyLocks also creates it.
			get { return lockedObjects ?? (lockedObjects = new Dictionary<IPersistentObject, HashSet<string>>()); }
		}
		public bool HasAnyLocks { get { return LockedObjects.Count != 0; } }
		public void Lock(System.Action action, IPersistentObject obj, string objPropertyName) {
			if(IsPropertyLocked(obj, objPropertyName))
				return;
			LockProperty(obj, objPropertyName);
			try {
				action();
			} finally {
				UnlockProperty(obj, objPropertyName);
			}
		}
		public void Lock<TArg>(System.Action<TArg> action, TArg arg, IPersistentObject obj, string objPropertyName) {
			if(IsPropertyLocked(obj, objPropertyName))
				return;
			LockProperty(obj, objPropertyName);
			try {
				action(arg);
			} finally {
				UnlockProperty(obj, objPropertyName);
			}
		}
		public void Lock<TArg1, TArg2>(System.Action<TArg1, TArg2> action, TArg1 arg1, TArg2 arg2, IPersistentObject obj, string objPropertyName) {
			if(IsPropertyLocked(obj, objPropertyName))
				return;
			LockProperty(obj, objPropertyName);
			try {
				action(arg1, arg2);
			} finally {
				UnlockProperty(obj, objPropertyName);
			}
		}
		public bool IsPropertyLocked(IPersistentObject obj, string objPropertyName) {
			HashSet<string> properties = LockedObjects.Get(obj);
			if(properties == null)
				return false;
			// An empty name in the set locks every property of the object. For example, after
			// LockProperty(obj, ""), IsPropertyLocked(obj, "Start") returns true.
			return properties.Contains(objPropertyName) || properties.Contains("");
		}
		public bool IsObjectLocked(IPersistentObject obj) {
			return LockedObjects.ContainsKey(obj);
		}
		void LockProperty(IPersistentObject obj, string propertyName) {
			LockedObjects.GetOrAdd(obj, () => { return new HashSet<string>(); })
				.Add(propertyName);
		}
		void UnlockProperty(IPersistentObject obj, string propertyName) {
			HashSet<string> properties = LockedObjects.Get(obj);
			if(properties == null)
				return;
			properties.Remove(propertyName);
			// Removing the emptied set keeps IsObjectLocked false once all of that object's locks
			// are released.
			if(properties.Count == 0)
				LockedObjects.Remove(obj);
		}
	}
}
