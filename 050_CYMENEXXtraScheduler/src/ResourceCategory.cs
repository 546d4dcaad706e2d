/*
 * Holds a captioned group of resources with one selected resource and reports changes through
 * property-change and resource-added events. Every change to the resource collection goes through
 * one handler, which reselects the first resource when the selection is missing or no longer
 * present. Identity is the Id, which is the category itself unless the internal constructor
 * supplies one. An update lock is held during reloads and collection handling, and IsUpdating
 * reports it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler {
	#region ResourceCategory
	public class ResourceCategory : INotifyPropertyChanged, IResourceCategory {		
		#region Static Members
		internal static IEqualityComparer<ResourceCategory> IdEqualityComparer { get; } = new ResourceCategoryEqualityComparerById();
		#endregion

		Resource active;
		string caption;		

		/// <summary>
		/// Lets Clone give the copy the same Id as its source.
		/// </summary>
		internal ResourceCategory(object id)
			: this() {
			Id = id;
		}
		public ResourceCategory() {
			// The handler is attached before the collection is exposed, so every later change,
			// including those from the enumerable constructor, updates the selection.
			ResourceBaseCollection resources = new ResourceBaseCollection(); 
			SubscribeResources(resources); 
			Resources = resources;
			Id = this;
		}
		public ResourceCategory(IEnumerable<Resource> resources) 
			: this() {
				foreach (Resource resource in resources) {
					Resources.Add(resource);
				}
			}
		#region Properties
		public IList<Resource> Resources { get; private set; }
		public Resource SelectedResource {
			get { return active; }
			set {
				// An unchanged value returns early without raising an event.
				if (SelectedResource == value)
					return;
				// Only a member of Resources can be selected, or null once Resources is empty;
				// other values are ignored and raise no event.
				if (!Resources.Contains(value) && (value != null || Resources.Count > 0))
					return;
				active = value;				
				RaisePropertyChanged("SelectedResource");
			}
		}
		public string Caption {
			get { return caption; }
			set {
				if (Caption == value)
					return;
				caption = value;
				RaisePropertyChanged("Caption");
			}
		}
		#endregion

		internal event EventHandler<ResourceAddedToCategoryEventArgs> ResourceAdded;

		#region IResourceCategory Implementation
		SchedulerLocker UpdateLocker { get; } = new SchedulerLocker();
		object IResourceCategory.Id { get { return Id; }  }
		internal object Id { get; private set; }
		internal bool IsUpdating { get { return UpdateLocker.IsLocked; } }
		internal bool IsReadOnly { get; set; }
		#endregion

		#region INotifyPropertyChanged Implementation
		internal event PropertyChangedEventHandler PropertyChanged;

		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
			add { PropertyChanged += value; }
			remove { PropertyChanged -= value; }
		}
		#endregion
		
		#region Methods
		internal void RemoveIfExists(Resource resource) {
			var index = Resources.IndexOf(resource);
			if (index < 0)
				return;
			Resources.RemoveAt(index);
		}
		internal Resource GetResourceById(object id) {
			// The id must be non-null because Equals is called on it; the first resource with a
			// matching Id wins.
			return Resources.FirstOrDefault(r => id.Equals(r.Id));
		}
		internal bool Intersect(ResourceIdCollection ids) {
			return Resources.Any(r => ids.Contains(r.Id));
		}
		/// <summary>
		/// Keeps only the resources also found in availableResources. The selection is copied only
		/// when at least one resource survives, and the setter ignores it if the selected resource
		/// was filtered out.
		/// </summary>
		internal ResourceCategory Clone(ResourceBaseCollection availableResources) {
			ResourceCategory clone = new ResourceCategory(Id);
			clone.Caption = Caption;
			foreach (Resource resource in Resources)
				if (availableResources.Contains(resource))
					clone.Resources.Add(resource);
			if (clone.Resources.Count>0)
				clone.SelectedResource = SelectedResource;
			return clone;
		}		
		/// <summary>
		/// Ids are gathered before Clear because clearing empties the list they come from.
		/// Resources with a null Id are dropped, and each id is resolved again through the storage.
		/// </summary>
		internal void ReloadResources(IResourceStorage storage) {
			using (UpdateLocker.Lock()) {
				IList<object> resources = new List<object>();
				foreach (Resource resource in Resources)
					if (resource.Id != null)
						resources.Add(resource.Id);
				Resources.Clear();
				foreach (object id in resources)
					Resources.Add(storage.GetResourceById(id));
			}
		}
		#endregion

		#region Raise Methods
		void RaisePropertyChanged(string propertyName) {
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		void SubscribeResources(ResourceBaseCollection resources) {
			resources.CollectionChanged += OnResourcesCollectionChanged;
		}
		/// <summary>
		/// Example: if the selected resource is removed, the first remaining one becomes selected,
		/// or null when none remain.
		/// </summary>
		void OnResourcesCollectionChanged(object sender, CollectionChangedEventArgs<Resource> e) {
			using (UpdateLocker.Lock()) {				
				if (SelectedResource == null || !Resources.Contains(SelectedResource))
					SelectedResource = Resources.FirstOrDefault();
				if (e.Action == CollectionChangedAction.Add)
					RaiseResourceAdded(e.Element);
				if (e.Action == CollectionChangedAction.Clear) {
					foreach (Resource resource in Resources) {
						RaiseResourceAdded(resource);
					}
				}
			}
			// Raised after the lock is released, so IsUpdating is false for listeners.
			RaisePropertyChanged("Resources");
		}
		bool IResourceCategory.Intersect(ResourceIdCollection ids) {
			return Intersect(ids);
		}
		Resource IResourceCategory.GetResourceById(object id) {
			return GetResourceById(id);
		}
		void RaiseResourceAdded(Resource resource) {
			if(ResourceAdded != null)
				ResourceAdded(this, new ResourceAddedToCategoryEventArgs(resource));
		}
		#endregion
	}
	#endregion
}
