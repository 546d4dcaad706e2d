/*
 * Defines the event arguments for customizing breadcrumb item contents, and a generic base class
 * that turns IBreadCrumbBehaviorSource calls into protected abstract hooks for a typed owner. The
 * behavior must call SetEvents before derived code uses RaiseCustomItemContents, GetBreadCrumbNode
 * or RaiseCollectionChanged, because those forward straight to the delegates it passes in. The
 * Reloaded, FocusChanged and Updated events flow the other way: derived code raises them through
 * the protected Raise methods. Dispose runs once and clears the owner and the delegates.
 */
using System;
using System.ComponentModel;
namespace CYMENEX.XtraEditors.Behaviors {
    public class CustomItemContentsEventArgs : EventArgs {
        /// <summary>
        /// Lets a single instance be refilled and returned, so the base class can reuse one args
        /// object instead of creating a new one for each item.
        /// </summary>
        internal CustomItemContentsEventArgs Initialize(BreadCrumbNode item, object source) {
            Item = item;
            Source = source;
            return this;
        }
        public CustomItemContentsEventArgs(BreadCrumbNode item, object source) {
            Item = item;
            Source = source;
        }
        public BreadCrumbNode Item { get; private set; }
        public object Source { get; private set; }
    }
    public abstract class BreadCrumbBehaviorSourceBase<T> : IBreadCrumbBehaviorSource {
        T owner;
        Action<CustomItemContentsEventArgs> raiseCustomItemContents;
        Func<object[], bool, BreadCrumbNode> getBreadCrumbNode;
        Func<object[], CollectionChangeAction, BreadCrumbNode> collectionChanged;
        EventHandler reloadedCore;
        EventHandler focusChangedCore;
        EventHandler updatedCore;
        bool isDisposeCore;

        protected abstract void SetProperties(IBreadCrumbBehaviorProperties properties);
        protected abstract void UpdateNodes(BreadCrumbEdit breadCrumb);
        protected abstract void LoadNodes(BreadCrumbEdit breadCrumb);
        protected abstract void DeferredLoadChildNodes(BreadCrumbNode node);
        protected abstract void NewNodeAdding(BreadCrumbNewNodeAddingEventArgs e);
        protected abstract void ValidatePath(BreadCrumbValidatePathEventArgs e, string[] path);
        protected abstract void FocusNodeChanged(BreadCrumbSelectedNodeChangedEventArgs e);
        /// <summary>
        /// A shared args instance that GetCustomItemContentsEventArgs reuses. Each raise overwrites
        /// the Item and Source of the previous one, so a handler that keeps the object will see
        /// later values.
        /// </summary>
        CustomItemContentsEventArgs e = new CustomItemContentsEventArgs(null, null);

        public BreadCrumbBehaviorSourceBase(T owner) {
            this.owner = owner;
        }

        public T Owner { get { return owner; } }
        /// <summary>
        /// This is virtual so that a derived source can return fresh args instead of the shared
        /// instance.
        /// </summary>
        protected virtual CustomItemContentsEventArgs GetCustomItemContentsEventArgs(BreadCrumbNode item, object source) {
            return e.Initialize(item, source);
        }
        protected void RaiseCustomItemContents(CustomItemContentsEventArgs e) {
            raiseCustomItemContents(e);
        }
        protected void RaiseCustomItemContents(BreadCrumbNode item, object source) {
            RaiseCustomItemContents(GetCustomItemContentsEventArgs(item, source));
        }
        void IDisposable.Dispose() {
            // The flag makes repeated Dispose calls do nothing, so OnDisposeCore runs at most
            // once.
            if(isDisposeCore)
                return;
            isDisposeCore = true;
            OnDisposeCore();
        }
        /// <summary>
        /// An override that skips the base call keeps the owner and the delegates alive. The event
        /// handler fields are not cleared here.
        /// </summary>
        protected virtual void OnDisposeCore() {
            owner = default(T);
            getBreadCrumbNode = null;
            raiseCustomItemContents = null;
            collectionChanged = null;
        }
        #region IBreadCrumbBehaviorSource Members
        void IBreadCrumbBehaviorSource.SetProperties(IBreadCrumbBehaviorProperties properties) {
            SetProperties(properties);
        }
        void IBreadCrumbBehaviorSource.SetEvents(Action<CustomItemContentsEventArgs> raiseCustomItemContents,
            Func<object[], bool, BreadCrumbNode> getBreadCrumbNode, Func<object[], CollectionChangeAction, BreadCrumbNode> collectionChanged) {
            this.raiseCustomItemContents = raiseCustomItemContents;
            this.getBreadCrumbNode = getBreadCrumbNode;
            this.collectionChanged = collectionChanged;
        }
        void IBreadCrumbBehaviorSource.UpdateNodes(BreadCrumbEdit breadCrumb) {
            UpdateNodes(breadCrumb);
        }
        void IBreadCrumbBehaviorSource.LoadNodes(BreadCrumbEdit breadCrumb) {
            LoadNodes(breadCrumb);
        }
        void IBreadCrumbBehaviorSource.DeferredLoadChildNodes(BreadCrumbNode node) {
            DeferredLoadChildNodes(node);
        }
        void IBreadCrumbBehaviorSource.NewNodeAdding(BreadCrumbNewNodeAddingEventArgs e) {
            NewNodeAdding(e);
        }
        void IBreadCrumbBehaviorSource.ValidatePath(object sender, BreadCrumbValidatePathEventArgs e) {
            // Splits the typed path on the edit's PathSeparator before passing it on. The sender
            // must be the BreadCrumbEdit, or the cast throws.
            ValidatePath(e, BreadCrumbNode.Split(e.Path, ((BreadCrumbEdit)sender).Properties.PathSeparator));
        }
        void IBreadCrumbBehaviorSource.FocusNodeChanged(BreadCrumbSelectedNodeChangedEventArgs e) {
            FocusNodeChanged(e);
        }
        event EventHandler IBreadCrumbBehaviorSource.Reloaded {
            add { reloadedCore += value; }
            remove { reloadedCore -= value; }
        }
        event EventHandler IBreadCrumbBehaviorSource.FocusChanged {
            add { focusChangedCore += value; }
            remove { focusChangedCore -= value; }
        }
        event EventHandler IBreadCrumbBehaviorSource.Updated {
            add { updatedCore += value; }
            remove { updatedCore -= value; }
        }
        #endregion
        protected void RaiseUpdated() {
            if(updatedCore != null)
                updatedCore(this, EventArgs.Empty);
        }
        protected void RaiseFocusChanged(BreadCrumbNode node) {
            // The node, not this source, is passed as the sender, so FocusChanged handlers get the
            // focused node from the sender argument.
            if(focusChangedCore != null)
                focusChangedCore(node, EventArgs.Empty);
        }
        protected void RaiseReloaded() {
            if(reloadedCore != null)
                reloadedCore(this, EventArgs.Empty);
        }
        /// <summary>
        /// Returns whatever node the behavior's collectionChanged delegate gives back for this path
        /// and action.
        /// </summary>
        protected BreadCrumbNode RaiseCollectionChanged(object[] path, CollectionChangeAction action) {
            return collectionChanged(path, action);
        }
        protected BreadCrumbNode GetBreadCrumbNode(object[] path, bool forceNodePopulate) {
            return getBreadCrumbNode(path, forceNodePopulate);
        }
    }
}
