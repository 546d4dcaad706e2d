/*
 * Hands out one MatchCalculationInfo per pair of value vector and match order until the next
 * Clear, and keeps a CacheHistory per pair that survives Clear. A request moves the pair's history
 * to the current version, returns the existing info or creates a new one, and records a call on
 * the history. Only a newly created info is flagged for caching, and only when the history's
 * AverageCalls exceeds 1. Clear drops every info and removes histories that are GenerationsLimit
 * or more versions behind. Neither method takes a lock; only the dictionaries are concurrent, and
 * actualCachesCount is a plain field.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region MatchCalculationKey
	/// <summary>
	/// Two keys are equal only when their vectors are equal by the vector's own Equals and their
	/// orders match, so one vector used with two orders gets two separate infos.
	/// </summary>
	public struct MatchCalculationKey : IEquatable<MatchCalculationKey> {
		readonly IVariantValueVector values;
		readonly MatchOrder matchType;
		public MatchCalculationKey(IVariantValueVector values, MatchOrder matchType) {
			this.values = values;
			this.matchType = matchType;
		}
		public bool Equals(MatchCalculationKey other) {
			return values.Equals(other.values) && matchType == other.matchType;
		}
		public override bool Equals(object obj) {
			if(!(obj is MatchCalculationKey)) return false;
			return Equals((MatchCalculationKey)obj);
		}
		public override int GetHashCode() {
			// The hash combines the vector's hash with the order's integer value, matching what
			// Equals compares.
			return HashCodeHelper.Calculate(values.GetHashCode(), (int)matchType);
		}
	}
	#endregion
	#region MatchCalculationInfoCollection
	public class MatchCalculationInfoCollection {
		readonly DocumentModel documentModel;
		readonly ConcurrentDictionary<MatchCalculationKey, MatchCalculationInfo> calculatedCachesMatch;
		readonly ConcurrentDictionary<MatchCalculationKey, CacheHistory> cachesHistory;
		int actualCachesCount;
		/// <summary>
		/// AverageCalls must be strictly greater than this value for a new info to be flagged.
		/// </summary>
		readonly int needCachingByHistory = 1;
		public MatchCalculationInfoCollection(DocumentModel documentModel) {
			this.documentModel = documentModel;
			this.actualCachesCount = 0;
			this.calculatedCachesMatch = new ConcurrentDictionary<MatchCalculationKey, MatchCalculationInfo>();
			this.cachesHistory = new ConcurrentDictionary<MatchCalculationKey, CacheHistory>();
		}
		#region Properties
		public bool IsEmpty { get { return this.calculatedCachesMatch.IsEmpty; } }
		internal ConcurrentDictionary<MatchCalculationKey, MatchCalculationInfo> CalculatedCachesMatch { get { return calculatedCachesMatch; } }
		#endregion
		#region TryGetMatchCalculationInfo
		public MatchCalculationInfo GetMatchCalculationInfo(IVariantValueVector values, MatchOrder matchType, int version) {
			MatchCalculationKey key = new MatchCalculationKey(values, matchType);
			CacheHistory cacheHistory;
			bool needCaching = false;
			MatchCalculationInfo matchCalculationInfo = null;
			if(cachesHistory.TryGetValue(key, out cacheHistory)) {
				if(cacheHistory.Version != version)
					cacheHistory.UpdateGeneration(version);
			}
			else {
				cacheHistory = new CacheHistory(version);
				cachesHistory.TryAdd(key, cacheHistory);
			}
			// The decision reads the average before this request's call is counted.
			if(cachesHistory[key].AverageCalls > needCachingByHistory)
				needCaching = true;
			// An info that already exists is returned without a change to its NeedCache flag; only
			// a newly created info can be flagged below.
			if(calculatedCachesMatch.TryGetValue(key, out matchCalculationInfo)) {
				cacheHistory = cachesHistory[key];
				if(cacheHistory.Version != version)
					cacheHistory.UpdateGeneration(version);
				cacheHistory.AddCall();
				return matchCalculationInfo;
			}
			matchCalculationInfo = new MatchCalculationInfo(values, documentModel.DataContext);
			calculatedCachesMatch.TryAdd(key, matchCalculationInfo);
			// Counts infos created since the last Clear; Clear compares this with the history
			// count.
			actualCachesCount++;
			cacheHistory.AddCall();
			if(needCaching)
				matchCalculationInfo.NeedCache = needCaching;
			return matchCalculationInfo;
		}
		#endregion
		public void Clear(int version) {
			// The scan runs only when there are more histories than infos created since the last
			// Clear, meaning some known key was not requested in this pass.
			if(cachesHistory.Count - actualCachesCount > 0) {
				List<MatchCalculationKey> keysToRemove = new List<MatchCalculationKey>();
				CacheHistory cacheHistory;
				foreach(var key in cachesHistory.Keys)
					if(version - cachesHistory[key].Version >= CacheHistory.GenerationsLimit)
						keysToRemove.Add(key);
				// Keys are removed after enumeration ends, so the dictionary is not changed while
				// its keys are enumerated.
				foreach(var key in keysToRemove)
					cachesHistory.TryRemove(key, out cacheHistory);
			}
			actualCachesCount = 0;
			calculatedCachesMatch.Clear();
		}
	}
	#endregion
}
