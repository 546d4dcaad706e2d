/*
 * Maps a key type to a constructor of a value type, found by reflection from parameter types a
 * subclass supplies, and later invokes it with the given arguments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CYMENEX.IxriVik.Native {
	public abstract class ObjectFactoryBase<TBase, TValue> {
		readonly Dictionary<Type, ConstructorInfo> constructors = new Dictionary<Type, ConstructorInfo>();
		protected abstract Type[] GetConstructorParameters<TKey, T>() where TKey : TBase where T : TValue;
		public void Add<TKey, T>() where TKey : TBase where T : TValue {
			ConstructorInfo info = typeof(T).GetConstructor(GetConstructorParameters<TKey, T>());
			// Dictionary.Add throws if TKey is already registered; Remove it first to replace it.
			constructors.Add(typeof(TKey), info);
		}
		public void Remove<TKey>() where TKey : TBase {
			constructors.Remove(typeof(TKey));
		}
		public bool Contains<TKey>() where TKey : TBase {
			return constructors.ContainsKey(typeof(TKey));
		}
		public void Clear() {
			constructors.Clear();
		}
		/// <summary>
		/// Lookup uses the exact type, so a subtype of a registered key is not found; an
		/// unregistered type yields default(TValue).
		/// </summary>
		protected TValue Get(Type type, params object[] args) {
			ConstructorInfo info;
			if (!constructors.TryGetValue(type, out info))
				return default(TValue);
			return (TValue)info.Invoke(args);
		}
	}
}
