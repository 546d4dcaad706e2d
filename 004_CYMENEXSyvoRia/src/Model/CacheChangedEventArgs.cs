/*
 * Carries the pivot cache that changed; a null cache is rejected at construction.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Utils;

	public class CacheChangedEventArgs : EventArgs {
		public CacheChangedEventArgs(PivotCache cache) {
			Guard.ArgumentNotNull(cache, nameof(cache));
			this.Cache = cache;
		}

		public PivotCache Cache { get; }
	}
}
