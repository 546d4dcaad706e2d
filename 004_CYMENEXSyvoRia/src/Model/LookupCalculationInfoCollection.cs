/*
 * Hands out one LookupCalculationInfo per value vector until the next Clear, and keeps a
 * CacheHistory per vector that survives Clear. A request updates the vector's history to the
 * current version, creates the info if needed, records the call, and flags the info for caching
 * once the history's AverageCalls exceeds 1. Both public methods run under one lock, so the
 * history updates, info creation and the counter stay consistent with each other. Clear drops
 * every info and trims histories that have fallen GenerationsLimit or more versions behind.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region LookupCalculationInfoCollection
	public class LookupCalculationInfoCollection {
		readonly DocumentModel documentModel;
		readonly ConcurrentDictionary<IVariantValueVector, LookupCalculationInfo> calculatedCachesLookup;
		readonly ConcurrentDictionary<IVariantValueVector, CacheHistory> cachesHistory;
		/// <summary>
		/// AverageCalls must be strictly greater than this value for an info to be flagged.
		/// </summary>
		readonly int worthBuildingCriterea = 1;
		readonly object sync = new object();
		/// <summary>
		/// Number of infos created since the last Clear; Clear compares it with the history count
		/// to decide whether a pruning scan is needed.
		/// </summary>
		int actualCachesCount;
		public LookupCalculationInfoCollection(DocumentModel documentModel) {
			this.documentModel = documentModel;
			this.actualCachesCount = 0;
			this.calculatedCachesLookup = new ConcurrentDictionary<IVariantValueVector, LookupCalculationInfo>();
			this.cachesHistory = new ConcurrentDictionary<IVariantValueVector, CacheHistory>();
		}
		#region Properties
		public bool IsEmpty { get { return this.calculatedCachesLookup.IsEmpty; } }
		internal ConcurrentDictionary<IVariantValueVector, LookupCalculationInfo> CalculatedCachesLookup { get { return calculatedCachesLookup; } }
		#endregion
		#region TryGetLookupCalculationInfo
		public LookupCalculationInfo GetLookupCalculationInfo(IVariantValueVector values, int version) {
			lock(sync) {
				LookupCalculationInfo lookupCalculationInfo;
				bool needCaching = false;
				CacheHistory cacheHistory;
				if(!cachesHistory.TryGetValue(values, out cacheHistory)) {
					cacheHistory = new CacheHistory(version);
					cachesHistory.TryAdd(values, cacheHistory);
				} else {
					// A history from an older version is moved to the current generation before
					// its average is read.
					if(cacheHistory.Version != version)
						cacheHistory.UpdateGeneration(version);
				}
				// The decision reads the average before this request's call is added below.
				if(cacheHistory.AverageCalls > worthBuildingCriterea)
					needCaching = true;
				if(!calculatedCachesLookup.TryGetValue(values, out lookupCalculationInfo)) {
					lookupCalculationInfo = new LookupCalculationInfo(values, documentModel.DataContext);
					calculatedCachesLookup.TryAdd(values, lookupCalculationInfo);
					actualCachesCount++;
				}
				cacheHistory.AddCall();
				// This method only ever raises the flag; it never lowers it.
				if (needCaching)
					lookupCalculationInfo.NeedCaching = needCaching;
				return lookupCalculationInfo;
			}
		}
		#endregion
		public void Clear(int version) {
			lock(sync) {
				// The scan runs only when there are more histories than infos created since the
				// last Clear, meaning at least one known vector was not requested in this pass.
				if(cachesHistory.Count - actualCachesCount > 0) {
					List<IVariantValueVector> keysToRemove = new List<IVariantValueVector>();
					CacheHistory cacheHistory;
					foreach(var key in cachesHistory.Keys)
						if(version - cachesHistory[key].Version >= CacheHistory.GenerationsLimit)
							keysToRemove.Add(key);
					// Keys are gathered first and removed afterwards, so the dictionary is not
					// changed while its keys are enumerated.
					foreach(var key in keysToRemove)
						cachesHistory.TryRemove(key, out cacheHistory);
				}
				actualCachesCount = 0;
				calculatedCachesLookup.Clear();
			}
		}
	}
	#endregion
}
