/*
 * Extension methods on Dictionary that return a default or fallback on a missing key instead of
 * throwing, plus get-or-add and set. Each public method has an overload taking threadSafe. When it
 * is true, the work runs under a lock on the dictionary object itself, which only serializes this
 * call with other code that locks the same instance. The public overloads forward to the private
 * Core methods, which do the TryGetValue and indexer work.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.XtraScheduler.Internal {
    static class DictionaryExt {
        /// <summary>
        /// The ready-made value is built by the caller even when the key already exists; the Func
        /// overload builds it only on a miss.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue newValue) {
            return GetOrAdd<TKey, TValue>(dictionary, key, newValue, false);
        }
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue newValue, bool threadSafe) {
            if (!threadSafe)
                return GetOrAddCore<TKey, TValue>(dictionary, key, newValue);
            // The dictionary instance is the lock's monitor, so any other code locking the same
            // dictionary is serialized with this call.
            lock (dictionary)
                return GetOrAddCore<TKey, TValue>(dictionary, key, newValue);
        }
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> newValueDelegate) {
            return GetOrAdd<TKey, TValue>(dictionary, key, newValueDelegate, false);
        }
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> newValueDelegate, bool threadSafe) {
            if (!threadSafe)
                return GetOrAddCore<TKey, TValue>(dictionary, key, newValueDelegate);
            lock (dictionary)
                return GetOrAddCore<TKey, TValue>(dictionary, key, newValueDelegate);
        }
        public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) {
            return Get<TKey, TValue>(dictionary, key, false);
        }
        public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, bool threadSafe) {
            // A null dictionary or null key gives default(TValue) instead of an exception; for an
            // int value that is 0, which looks the same as a stored 0.
            if (dictionary == null || key == null)
                return default(TValue);
            if (!threadSafe)
                return GetCore<TKey, TValue>(dictionary, key);
            lock (dictionary)
                return GetCore<TKey, TValue>(dictionary, key);
        }
        public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue fallbackValue) {
            return Get<TKey, TValue>(dictionary, key, fallbackValue, false);
        }
        public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue fallbackValue, bool threadSafe) {
            if (dictionary == null || key == null)
                return fallbackValue;
            if (!threadSafe)
                return GetFallbackCore<TKey, TValue>(dictionary, key, fallbackValue);
            lock (dictionary)
                return GetFallbackCore<TKey, TValue>(dictionary, key, fallbackValue);
        }
        public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> getFallbackValueDelegate) {
            return Get<TKey, TValue>(dictionary, key, getFallbackValueDelegate, false);
        }
        public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> getFallbackValueDelegate, bool threadSafe) {
            // The fallback delegate runs on a null dictionary or key as well as on a missing key,
            // and its result is returned without being stored.
            if (dictionary == null || key == null)
                return getFallbackValueDelegate();
            if (!threadSafe)
                return GetFallbackCore<TKey, TValue>(dictionary, key, getFallbackValueDelegate);
            lock (dictionary)
                return GetFallbackCore<TKey, TValue>(dictionary, key, getFallbackValueDelegate);
        }
        public static void Set<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value) {
            Set<TKey, TValue>(dictionary, key, value, false);
        }
        public static void Set<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value, bool threadSafe) {
            // A null dictionary makes Set do nothing; otherwise SetCore's indexer assignment
            // overwrites any existing entry for the key.
            if (dictionary == null)
                return;
            if (!threadSafe) {
                SetCore<TKey, TValue>(dictionary, key, value);
                return;
            }
            lock (dictionary)
                SetCore<TKey, TValue>(dictionary, key, value);
        }
        #region Core
        static TValue GetOrAddCore<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue notFoundValue) {
            TValue value;
            if (!dictionary.TryGetValue(key, out value)) {
                // On a miss the supplied value is stored and returned; on a hit it is discarded
                // and the stored value wins.
                dictionary[key] = notFoundValue;
                return notFoundValue;
            }
            return value;
        }
        static TValue GetOrAddCore<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> notFoundValueDelegate) {
            TValue value;
            if (!dictionary.TryGetValue(key, out value)) {
                // The delegate runs only on a miss, and when threadSafe is true it runs while the
                // dictionary lock is held.
                TValue notFoundValue = notFoundValueDelegate();
                dictionary[key] = notFoundValue;
                return notFoundValue;
            }
            return value;
        }
        /// <summary>
        /// GetCore and both GetFallbackCore overloads never write to the dictionary; a miss only
        /// changes what is returned.
        /// </summary>
        static TValue GetCore<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) {
            TValue value;
            if (!dictionary.TryGetValue(key, out value)) {
                value = default(TValue);
            }
            return value;
        }
        static TValue GetFallbackCore<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue fallbackValue) {
            TValue value;
            if (!dictionary.TryGetValue(key, out value)) {
                value = fallbackValue;
            }
            return value;
        }
        static TValue GetFallbackCore<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> getFallbackValueDelegate) {
            TValue value;
            if (!dictionary.TryGetValue(key, out value)) {
                value = getFallbackValueDelegate();
            }
            return value;
        }
        static void SetCore<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value) {
            dictionary[key] = value;
        }
        #endregion
    }
}
