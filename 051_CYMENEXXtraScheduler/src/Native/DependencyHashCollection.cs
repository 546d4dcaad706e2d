/*
 * Indexes appointment dependencies in two levels: an outer key maps to an inner dictionary from a
 * second id to an AppointmentDependency. The three-argument Add creates the inner dictionary on
 * first use, and Remove(key, relevantId) drops the outer key once its inner dictionary is empty,
 * so pairs added and removed through these two calls leave no empty entries behind. IsExists and
 * GetDependenciesById give false or an empty result for null or unknown ids instead of failing.
 */
namespace CYMENEX.XtraScheduler.Native {
	#region AppointmentIdHashCollection
	using System.Collections.Generic;
	public class AppointmentIdHashCollection : Dictionary<object, RelevantDependenciesHashCollection> {
		public AppointmentIdHashCollection() {
		}
	}
	#endregion
	#region RelevantDependenciesHashCollection
	public class RelevantDependenciesHashCollection : Dictionary<object, AppointmentDependency> {
		public RelevantDependenciesHashCollection() {
		}
	}
	#endregion
	#region DependencyHashCollection
	public class DependencyHashCollection {
		AppointmentIdHashCollection idHash;
		public int Count { get { return idHash.Count; } }
		protected internal Dictionary<object, RelevantDependenciesHashCollection>.KeyCollection Keys { get { return idHash.Keys; } }
		protected internal RelevantDependenciesHashCollection this[object key] {
			get { return idHash[key]; }
			set { idHash[key] = value; }
		}
		public DependencyHashCollection() {
			idHash = new AppointmentIdHashCollection();
		}
		/// <summary>
		/// Inner dictionaries are emptied before the outer one, so an inner dictionary a caller
		/// still holds from the indexer is cleared as well.
		/// </summary>
		public void Clear() {
			foreach (RelevantDependenciesHashCollection relevantDependenciesCollection in idHash.Values)
				relevantDependenciesCollection.Clear();
			idHash.Clear();
		}
		public bool ContainsKey(object key) {
			return idHash.ContainsKey(key);
		}
		public void Add(object key, RelevantDependenciesHashCollection value) {
			idHash.Add(key, value);
		}
		/// <summary>
		/// When the key and id pair already exists, the new value is dropped silently, so the first
		/// dependency stored for a pair wins.
		/// </summary>
		public void Add(object key, object relevantId, AppointmentDependency value) {
			if (!idHash.ContainsKey(key)) {
				RelevantDependenciesHashCollection dependenciesCollection = new RelevantDependenciesHashCollection();
				dependenciesCollection.Add(relevantId, value);
				Add(key, dependenciesCollection);
			}
			else {
				RelevantDependenciesHashCollection dependenciesCollection = idHash[key];
				if (!dependenciesCollection.ContainsKey(relevantId))
					dependenciesCollection.Add(relevantId, value);
			}
		}
		public void Remove(object key) {
			idHash.Remove(key);
		}
		public void Remove(object key, object relevantId) {
			// The null checks come first because Dictionary lookups throw on a null key.
			if ((key != null) && idHash.ContainsKey(key)) {
				RelevantDependenciesHashCollection dependencies = idHash[key];
				if ((relevantId != null) && dependencies.ContainsKey(relevantId)) {
					dependencies.Remove(relevantId);
					if (dependencies.Count == 0)
						Remove(key);
				}
			}
		}
		/// <summary>
		/// Builds a new collection on each call, so changes to the result do not touch the index.
		/// </summary>
		protected internal virtual AppointmentDependencyBaseCollection GetDependenciesById(object id) {
			AppointmentDependencyBaseCollection result = new AppointmentDependencyBaseCollection();
			if (!IsExists(id))
				return result;
			result.AddRange(idHash[id].Values);
			return result;
		}
		protected internal virtual bool IsExists(object keyId, object relevantId) {
			if ((keyId == null) || (relevantId == null))
				return false;
			return (idHash.ContainsKey(keyId) && idHash[keyId].ContainsKey(relevantId));
		}
		protected internal virtual bool IsExists(object id) {
			if (id == null)
				return false;
			return idHash.ContainsKey(id);
		}
	}
	#endregion
}
