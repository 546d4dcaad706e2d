/*
 * Represents a gradient's stops as an array of indexes into a GradientStopInfoCache, not as the
 * stop infos themselves. The static factories never change an existing collection. Adding a stop
 * stores its info in the cache and appends the returned index to a new array. Removing a stop
 * copies every index except one into a new array. Reading a stop needs the same cache the indexes
 * came from. Cross-document clones add each stop to the target cache again, with its color index
 * converted.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
    #region GradientStopInfoIndexCollection
	public class GradientStopInfoIndexCollection : IGradientStopCollection {
		/// <summary>
		/// Cache indexes in stop order; nothing in this class writes to the array after
		/// construction, and Clone() shares it with the copy.
		/// </summary>
		readonly int[] stopInfoIndexes;
		static readonly IGradientStopCollection empty = EmptyGradientStopInfoCollection.Instance;
		public static IGradientStopCollection Empty { get { return empty; } }
		/// <summary>
		/// An empty list yields the shared empty instance instead of a zero-length array; otherwise
		/// the list is copied, so later changes to it don't reach the collection.
		/// </summary>
		public static IGradientStopCollection Create(List<int> stopInfoIndexes) {
			if (stopInfoIndexes.Count == 0)
				return EmptyGradientStopInfoCollection.Instance;
			else
				return new GradientStopInfoIndexCollection(stopInfoIndexes.ToArray());
		}
		/// <summary>
		/// AddItem returns the cache index of the stored info, and that index becomes the only
		/// stop.
		/// </summary>
		public static IGradientStopCollection Create(GradientStopInfoCache cache, GradientStopInfo info) {
			int infoIndex = cache.AddItem(info);
			return new GradientStopInfoIndexCollection(new int[] { infoIndex });
		}
		/// <summary>
		/// Builds a new collection: old [4, 7] plus an info stored at 9 gives [4, 7, 9]. An empty
		/// old collection goes through Create, so GetInfoIndex is never called on the empty
		/// instance, where it throws.
		/// </summary>
		public static IGradientStopCollection GetNewCollectionWithAddedInfo(IGradientStopCollection oldCollection, GradientStopInfoCache cache, GradientStopInfo info) {
			int count = oldCollection.Count;
			if (count == 0)
				return Create(cache, info);
			int[] newStopInfoIndexes = new int[count + 1];
			for (int i = 0; i < count; i++)
				newStopInfoIndexes[i] = oldCollection.GetInfoIndex(i);
			newStopInfoIndexes[count] = cache.AddItem(info);
			return new GradientStopInfoIndexCollection(newStopInfoIndexes);
		}
		/// <summary>
		/// Copies the indexes before and after the removed position into an array one shorter: [4,
		/// 7, 9] without index 1 gives [4, 9]. Removing from a one-stop collection returns Empty
		/// whatever index is passed.
		/// </summary>
		public static IGradientStopCollection GetNewCollectionWithRemoveAt(IGradientStopCollection oldCollection, int index) {
			int count = oldCollection.Count;
			if (count == 1)
				return GradientStopInfoIndexCollection.Empty;
			int[] newStopInfoIndexes = new int[count - 1];
			for (int i = 0; i < index; i++)
				newStopInfoIndexes[i] = oldCollection.GetInfoIndex(i);
			for (int i = index + 1; i < count; i++)
				newStopInfoIndexes[i - 1] = oldCollection.GetInfoIndex(i);
			return new GradientStopInfoIndexCollection(newStopInfoIndexes);
		}
		public GradientStopInfoIndexCollection(int[] stopInfoIndexes) {
			// The array is kept as passed, not copied.
			Guard.ArgumentNotNull(stopInfoIndexes, "stopInfoIndexes");
			this.stopInfoIndexes = stopInfoIndexes;
		}
		public int Count { get { return stopInfoIndexes.Length; } }
		public int GetInfoIndex(int index) {
			return stopInfoIndexes[index];
		}
		public GradientStopInfo GetInfo(GradientStopInfoCache cache, int index) {
			// The cache must be the one the indexes were added to; another cache returns unrelated
			// infos.
			return cache[stopInfoIndexes[index]];
		}
		public IGradientStopCollection Clone() {
			return new GradientStopInfoIndexCollection(stopInfoIndexes);
		}
		/// <summary>
		/// Keeps each stop's position and translates its color index from the source color cache to
		/// the target one, so the returned indexes refer only to the target caches.
		/// </summary>
		public IGradientStopCollection Clone(DocumentCache targetCache, DocumentCache sourceCache) {
			int count = Count;
			int[] newStopInfoIndexes = new int[count];
			for (int i = 0; i < count; i++) {
				GradientStopInfo sourceInfo = GetInfo(sourceCache.GradientStopInfoCache, i);
				GradientStopInfo targetInfo = new GradientStopInfo();
				targetInfo.Position = sourceInfo.Position;
				targetInfo.ColorIndex = ColorModelInfo.ConvertColorIndex(sourceCache.ColorModelInfoCache, sourceInfo.ColorIndex, targetCache.ColorModelInfoCache);
				newStopInfoIndexes[i] = targetCache.GradientStopInfoCache.AddItem(targetInfo);
			}  
			return new GradientStopInfoIndexCollection(newStopInfoIndexes);
		}
		/// <summary>
		/// Same as the cache overload, but it reads and writes the models' caches and converts
		/// colors with ColorModelInfoHelper.
		/// </summary>
		public IGradientStopCollection Clone(DocumentModel targetModel, DocumentModel sourceModel) {
			int count = Count;
			int[] newStopInfoIndexes = new int[count];
			for (int i = 0; i < count; i++) {
				GradientStopInfo sourceInfo = GetInfo(sourceModel.Cache.GradientStopInfoCache, i);
				GradientStopInfo targetInfo = new GradientStopInfo();
				targetInfo.Position = sourceInfo.Position;
				targetInfo.ColorIndex = ColorModelInfoHelper.ConvertColorIndex(sourceInfo.ColorIndex, sourceModel, targetModel);
				newStopInfoIndexes[i] = targetModel.Cache.GradientStopInfoCache.AddItem(targetInfo);
			}
			return new GradientStopInfoIndexCollection(newStopInfoIndexes);
		}
		/// <summary>
		/// Equal only when both have the same indexes in the same order, which is meaningful only
		/// if both use one cache. The empty instance is another type, so it never equals a
		/// zero-length collection of this class.
		/// </summary>
		public override bool Equals(object obj) {
			GradientStopInfoIndexCollection that = obj as GradientStopInfoIndexCollection;
			if (that == null)
				return false;
			int count = that.Count;
			if (Count != count)
				return false;
			for (int i = 0; i < count; i++)
				if (stopInfoIndexes[i] != that.stopInfoIndexes[i])
					return false;
			return true;
		}
		/// <summary>
		/// Count XORed with every index; for [4, 7] that is 2^4=6, then 6^7=1. Order doesn't affect
		/// the hash, so [7, 4] collides, and Equals tells them apart.
		/// </summary>
		public override int GetHashCode() {
			int result = Count;
			for (int i = 0; i < Count; i++)
				result ^= stopInfoIndexes[i];
			return result;
		}
		/// <summary>
		/// Length and order must match. Where two indexes differ, both infos are loaded from the
		/// model's cache and compared by color, so distinct cache entries with matching colors
		/// still count as equal.
		/// </summary>
		public bool EqualsByColor(object obj, DocumentModel documentModel) {
			GradientStopInfoIndexCollection that = obj as GradientStopInfoIndexCollection;
			if (that == null)
				return false;
			int count = that.Count;
			if (Count != count)
				return false;
			for (int i = 0; i < count; i++)
				if (stopInfoIndexes[i] != that.stopInfoIndexes[i]) {
					GradientStopInfo thisInfo = GetInfo(documentModel.Cache.GradientStopInfoCache, i);
					GradientStopInfo thatInfo = that.GetInfo(documentModel.Cache.GradientStopInfoCache, i);
					if (!thisInfo.EqualsByColor(thatInfo, documentModel))
						return false;
				}
			return true;
		}
		/// <summary>
		/// Zero-stop singleton: reading a stop throws InvalidOperationException because there is no
		/// index. Every clone returns the same instance, since there is nothing to copy between
		/// caches.
		/// </summary>
		class EmptyGradientStopInfoCollection : IGradientStopCollection {
			static readonly EmptyGradientStopInfoCollection instance = new EmptyGradientStopInfoCollection();
			internal static EmptyGradientStopInfoCollection Instance { get { return instance; } }
			#region IGradientStopCollection Members
			int IGradientStopCollection.Count { get { return 0; } }
			int IGradientStopCollection.GetInfoIndex(int index) { 
				throw new InvalidOperationException(); 
			}
			GradientStopInfo IGradientStopCollection.GetInfo(GradientStopInfoCache cache, int index) { 
				throw new InvalidOperationException(); 
			}
			IGradientStopCollection IGradientStopCollection.Clone() { 
				return Instance; 
			}
			IGradientStopCollection IGradientStopCollection.Clone(DocumentCache targetCache, DocumentCache sourceCache) { 
				return Instance; 
			}
			IGradientStopCollection IGradientStopCollection.Clone(DocumentModel targetModel, DocumentModel sourceModel) {
				return Instance;
			}
			public override bool Equals(object obj) { 
				return obj is EmptyGradientStopInfoCollection; 
			}
			/// <summary>
			/// Constant hash, which is consistent with Equals treating all empty instances as
			/// equal.
			/// </summary>
			public override int GetHashCode() { 
				return 1; 
			}
			public bool EqualsByColor(object obj, DocumentModel documentModel) {
				return obj is EmptyGradientStopInfoCollection;
			}
			#endregion
		}
	}
	#endregion
}
