/*
 * Static helpers that dispose what a caller's variable holds and then null that variable through
 * ref, so repeating the call does nothing. The Lazy and ValueCache overloads dispose only a value
 * already created, so the factory never runs just to be disposed. The dictionary helpers empty the
 * dictionary before disposing its values. The debugger attributes make the debugger step over
 * these helpers.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Utils {
    public static class DisposeHelper {
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerHidden]
        public static void Dispose<T>(ref T @object) where T : class, IDisposable {
            if(@object != null)
                @object.Dispose();
            // Runs even when the variable was already null, so the caller's field always ends up
            // null.
            @object = null;
        }

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerHidden]
        public static void Dispose<T>(ref Lazy<T> lazyObject) where T : class, IDisposable {
            // Checking IsValueCreated first keeps Value from running the factory.
            if(lazyObject != null && lazyObject.IsValueCreated)
                lazyObject.Value.Dispose();
            lazyObject = null;
        }

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerHidden]
        public static void Dispose<T>(ref ValueCache<T> valueCache) where T : class, IDisposable {
            if(valueCache != null && valueCache.IsValueCreated)
                valueCache.Value.Dispose();
            valueCache = null;
        }

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerHidden]
        public static void DisposeItemsAndClear<TKey, TValue>(ref IDictionary<TKey, TValue> dictionary) where TValue : IDisposable {
            CleanUp(dictionary);
            // The dictionary object itself is disposed only if its runtime type implements
            // IDisposable.
            DisposeObjectIfPossible(dictionary);
            dictionary = null;
        }

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerHidden]
        public static void CleanUp<TKey, TValue>(IDictionary<TKey, TValue> dictionary) where TValue : IDisposable {
            if(dictionary != null && dictionary.Count > 0) {
                // Values are copied to an array and the dictionary is cleared before any Dispose
                // runs. A value whose Dispose touches the dictionary finds it empty and cannot
                // disturb this loop.
                TValue[] values = new TValue[dictionary.Count];
                dictionary.Values.CopyTo(values, 0);
                dictionary.Clear();
                Array.ForEach(values, (x) => DisposeObjectIfPossible(x));
            }
        }
        static void DisposeObjectIfPossible(object @object) {
            // Null values and non-disposable objects fall out through the as cast and are skipped.
            IDisposable disposable = @object as IDisposable;
            if(disposable != null)
                disposable.Dispose();
        }
    }
}
