/*
 * Keeps a collection of resource categories in step with the scheduler storage and reports
 * resource changes through a handler. Changes to the categories or to their content call the
 * handler with a resource change. This is skipped while the collection is updating or while the
 * locker is held. When the storage finishes loading resources, each category reloads its resources
 * from the storage under that locker, which is what ApplyChangesCore checks with DoIfNotLocked.
 * The methods keyed by group id do nothing, or return null, when no category matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Internal {
	class ResourceAddedToCategoryEventArgs : EventArgs {
		public ResourceAddedToCategoryEventArgs(Resource resource) {
			this.Resource = resource;
		}

		public Resource Resource { get; }
	}

	class ResourceCategoryController {
		private ISchedulerStorage dataStorage;


		public ResourceCategoryController(Action<SchedulerControlChangeType> applyChangeHandler) {
			ApplyChangeHandler = applyChangeHandler;
			ResourceCategories = new ResourceCategoryCollection();
			ResourceCategories.ContentChanged += OnResourceCategoriesChanged;
			ResourceCategories.CollectionChanged += OnResourceCategoriesCollectionChanged;
		}
		public ResourceCategoryCollection ResourceCategories { get; private set; }

		public ISchedulerStorage DataStorage {
			get { return dataStorage; }
			// Moves the load subscription from the old storage to the new one. Assigning the same
			// storage again returns early, so the handler is never attached twice.
			set {
				if(value == dataStorage)
					return;
				UnsubscribeResourceStorageEvents(dataStorage);
				dataStorage = value;
				SubscribeResourceStorageEvents(dataStorage);
			}
		}
		SchedulerLocker ApplyChangesLocker { get; set; } = new SchedulerLocker();
		Action<SchedulerControlChangeType> ApplyChangeHandler { get; }

		public void SetActiveResource(object groupId, Resource resource) {
			ResourceCategory category = GetResourceCategoryById(groupId);
			if(category != null)
				category.SelectedResource = resource;
		}
		/// <summary>
		/// Returns the category's selected resource after the removal, or null when the category is
		/// missing or is now empty.
		/// </summary>
		public Resource RemoveResource(object groupId, Resource resource) {
			ResourceCategory category = GetResourceCategoryById(groupId);
			if(category == null)
				return null;
			category.RemoveIfExists(resource);
			if(category.Resources.Count == 0)
				return null;
			return category.SelectedResource;
		}
		public void RemoveCategoryIfEmpty(object groupId) {
			ResourceCategory category = GetResourceCategoryById(groupId);
			if(category == null || category.Resources.Count > 0)
				return;
			ResourceCategories.Remove(category);
		}
		public Resource AddResource(object groupId, Resource resource) {
			ResourceCategory category = GetResourceCategoryById(groupId);
			if(category == null)
				return null;
			category.Resources.Add(resource);
			return category.SelectedResource;
		}
		public ResourceCategory GetResourceCategoryById(object groupId) {
			// Ids are compared with object ==, which is reference equality, so groupId must be the
			// same object the category holds as its Id.
			return ResourceCategories.FirstOrDefault(x => x.Id == groupId);
		}
		public ResourceCategory GetResourceCategoryByResource(Resource resource) {
			// Matches resources with MatchIds rather than by reference and returns the first
			// category that contains the resource; a null resource gives null.
			return resource == null ? null : ResourceCategories.FirstOrDefault(c => c.Resources.Any(x => x.MatchIds(resource)));
		}
		private void OnResourceCategoriesCollectionChanged(object sender, Utils.CollectionChangedEventArgs<ResourceCategory> e) {
			ApplyChangesCore();
		}

		private void UnsubscribeResourceStorageEvents(ISchedulerStorage storage) {
			if(storage == null)
				return;
			storage.ResourceCollectionLoaded -= OnResourceCollectionLoaded;
		}

		private void SubscribeResourceStorageEvents(ISchedulerStorage storage) {
			if(storage == null)
				return;
			storage.ResourceCollectionLoaded += OnResourceCollectionLoaded;
		}

		private void OnResourceCollectionLoaded(object sender, EventArgs e) {
			using(ApplyChangesLocker.Lock()) {
				RefreshResourceCategories();
			}
		}

		private void RefreshResourceCategories() {
			ApplyChangesLocker.DoLockedAction(() => {
				ResourceCategories.ForEach(category => {
					category.ReloadResources(DataStorage.Resources);
				});
			});
		}

		void OnResourceCategoriesChanged(object sender, EventArgs e) {
			ApplyChangesCore();
		}
		void ApplyChangesCore() {
			// Skipped during a batch update of the collection, and suppressed by the locker while
			// resources reload.
			if(ResourceCategories.IsUpdating)
				return;
			ApplyChangesLocker.DoIfNotLocked(() => {
				ApplyChangeHandler?.Invoke(SchedulerControlChangeType.Resource);
			});
		}
	}


	/// <summary>
	/// Two categories are equal when their Ids match with object ==, and two nulls are equal.
	/// </summary>
	class ResourceCategoryEqualityComparerById : IEqualityComparer<ResourceCategory> {
		public bool Equals(ResourceCategory x, ResourceCategory y) {
			if(x == null && y == null)
				return true;
			if(x == null || y == null)
				return false;
			return x.Id == y.Id;
		}
		public int GetHashCode(ResourceCategory obj) {
			return obj.Id.GetHashCode();
		}
	}
}
