/*
 * Holds resource categories and removes resources from one category when they appear in another.
 * Inserting a category, or adding a resource to a member category, removes that resource from the
 * other categories and then removes any category left empty. Each inserted category is subscribed
 * to ResourceAdded and, if it implements INotifyPropertyChanged, to PropertyChanged; it is
 * unsubscribed on removal or clear. Property changes are forwarded as ContentChanged. UpdateLocker
 * marks work done as part of an update and is exposed through IsUpdating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler {
    public class ResourceCategoryCollection : SchedulerCollectionBase<ResourceCategory> {
        /// <summary>
        /// Held during the uniqueness pass on insert, or while a category that is itself updating
        /// triggers work, so IsUpdating reports true for that span.
        /// </summary>
        SchedulerLocker UpdateLocker { get; } = new SchedulerLocker();

        internal ResourceCategoryCollection()
            : base(CYMENEX.Utils.DXCollectionUniquenessProviderType.ByAction) {
        }
        internal bool IsUpdating {
            get { return UpdateLocker.IsLocked; }
        }
        protected override bool IsIndexCacheEnabled {
            get {
                return false;
            }
        }
        #region ContentChanged
        internal event EventHandler ContentChanged;
        #endregion
        protected override bool OnRemove(int index, ResourceCategory value) {
            UnsubscribeGroup(value);
            return base.OnRemove(index, value); 
        }
        protected override bool OnInsert(int index, ResourceCategory value) { 
            // An empty category returns false here without touching other categories or being
            // subscribed.
            if (value.Resources.Count == 0)
                return false;

            // The whole pass runs under the lock, so IsUpdating stays true while other categories
            // lose resources and empty ones are removed.
            using (this.UpdateLocker.Lock()) {
                foreach (Resource resource in value.Resources)
                    this.EnsureResourceUniqueForAllGroups(value, resource);  
            }

            SubscribeGroup(value);
            return base.OnInsert(index, value); 
        }
        protected override bool OnClear() {
            ForEach(x => UnsubscribeGroup(x));
            return base.OnClear();
        }
        void SubscribeGroup(ResourceCategory category) {
            category.ResourceAdded += OnGroupResourceAdded;
            INotifyPropertyChanged notifyObject = category as INotifyPropertyChanged;
            if (notifyObject != null)
                notifyObject.PropertyChanged += OnResourceCategoryPropertyChanged;
        }
        void OnResourceCategoryPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Nothing is forwarded while IsUpdateLocked is true.
            if (IsUpdateLocked)
                return;
            // If the sender is in the middle of its own update, the collection lock is held while
            // listeners run, so they see IsUpdating as true.
            SchedulerLocker locker = ((ResourceCategory)sender).IsUpdating ? UpdateLocker.Lock() : null;
            try {
                this.ContentChanged(this, e);
            }
            finally {
                locker?.Unlock();
            }
        }
        void UnsubscribeGroup(ResourceCategory category) {
            category.ResourceAdded -= OnGroupResourceAdded;
            INotifyPropertyChanged notifyObject = category as INotifyPropertyChanged;
            if (notifyObject != null)
                notifyObject.PropertyChanged -= OnResourceCategoryPropertyChanged;
        }
        #region events
        void OnGroupResourceAdded(object sender, ResourceAddedToCategoryEventArgs e) {
            EnsureResourceUniqueForAllGroups((ResourceCategory)sender, e.Resource);
        }
        #endregion
        void EnsureResourceUniqueForAllGroups(ResourceCategory senderGroup, Resource newResource) {
            SchedulerLocker locker = senderGroup.IsUpdating ? UpdateLocker.Lock() : null;
            try {
                // Emptied categories are collected and removed after the loop, because removing
                // them inside the foreach would change the collection being enumerated.
                List<ResourceCategory> emptyList = new List<ResourceCategory>();
                foreach (ResourceCategory category in this) {
                    // The category that gained the resource keeps it.
                    if (senderGroup == category)
                        continue;
                    category.RemoveIfExists(newResource);
                    if (category.Resources.Count == 0)
                        emptyList.Add(category);
                }

                emptyList.ForEach(x => Remove(x));
            }
            finally {
                locker?.Unlock();
            }
        }
    }
}
