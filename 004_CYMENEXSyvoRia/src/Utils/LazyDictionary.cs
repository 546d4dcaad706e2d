/*
 * Builds a dictionary on the first read of Value with the supplied initializer, using a check, a
 * lock and a second check. Concurrent first readers therefore run it once as long as it returns
 * non-null, and later reads skip the lock.
 */
namespace CYMENEX.SyvoRia.Utils {
	using System;
	using System.Collections.Generic;

	class LazyDictionary<T, U> {
		private readonly object sync = new object();
		private readonly Func<Dictionary<T, U>> initializer;
		private Dictionary<T, U> value;

		public LazyDictionary(Func<Dictionary<T, U>> initializer) {
			this.initializer = initializer;
		}
		public Dictionary<T, U> Value {
			get {
				if (value == null) {
					lock (sync) {
						if (value == null)
							value = initializer.Invoke();
					}
				}
				return value;
			}
		}
	}
}
