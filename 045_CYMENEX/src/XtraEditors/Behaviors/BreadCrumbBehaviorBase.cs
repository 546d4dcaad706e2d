/*
 * Ties a bread-crumb edit to a behavior source so that each side mirrors the other. Attaching
 * subscribes to the source's focus, reload and update events and hooks the edit's node events. It
 * then gives the source three callbacks (raise custom item contents, find a node by path, apply a
 * collection change), passes it the properties and has it load the nodes. A path is an array of
 * Tag objects matched from the root level downward. The focusChanging counter mutes reloads and
 * nested focus handling while the source reacts to a selection made in the edit.
 */
using System;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Behaviors {
	#region BreadCrumb
	public abstract class BreadCrumbBehaviorBase<TBreadCrumbBehaviorSource, TBreadCrumbBehaviorProperties> : Utils.Behaviors.BehaviorWithEvents<TBreadCrumbBehaviorSource>, IBreadCrumbBehavior
		where TBreadCrumbBehaviorSource : class, IBreadCrumbBehaviorSource
		where TBreadCrumbBehaviorProperties : class, IBreadCrumbBehaviorProperties {
		/// <summary>
		/// Nonzero only while the source's FocusNodeChanged runs. OnFocusNodeChanged and
		/// OnSourceReloadedChanged return early while it is set.
		/// </summary>
		int focusChanging;
		/// <summary>
		/// The edit whose events are currently hooked, or null. DetachBreadCrumb uses it to unhook,
		/// and the path lookups read its node tree.
		/// </summary>
		BreadCrumbEdit breadCrumbCore;
		/// <summary>
		/// Until attach, OnPropertyChanged and OnSourceUpdated do nothing beyond the base handling.
		/// </summary>
		bool isAttached;
		public BreadCrumbBehaviorBase(Type dragDropBehaviorSourceType) : base(dragDropBehaviorSourceType) { } 
		/// <summary>
		/// Handlers are stored on Properties.Events, not on the behavior, so subscribing needs
		/// Events to be non-null.
		/// </summary>
		[Description("")]
		public event CustomItemContentsEventHandler CustomItemContents { add { Properties.Events.CustomItemContents += value; } remove { Properties.Events.CustomItemContents -= value; } }			  
		[Browsable(false)]
		public TBreadCrumbBehaviorProperties Properties { get { return base.Properties as TBreadCrumbBehaviorProperties; } }
		protected override void AttachBehaviorSource(TBreadCrumbBehaviorSource source) {
			isAttached = true;
			BehaviorSource.FocusChanged += new EventHandler(OnSourceFocusChanged);
			BehaviorSource.Reloaded += new EventHandler(OnSourceReloadedChanged);			
			BehaviorSource.Updated += new EventHandler(OnSourceUpdated);
			// The edit is hooked last, so the source events are already wired when the nodes first
			// load.
			AttachBreadCrumb(Properties.BreadCrumbControl);
		}		
		protected override void DetachBehaviorSource(TBreadCrumbBehaviorSource source) {
			// Removing a newly created delegate works because delegates compare equal when their
			// target and method match.
			BehaviorSource.FocusChanged -= new EventHandler(OnSourceFocusChanged);
			BehaviorSource.Reloaded -= new EventHandler(OnSourceReloadedChanged);
			BehaviorSource.Updated -= new EventHandler(OnSourceUpdated);
			DetachBreadCrumb();
			isAttached = false;
		}
		protected void DetachBreadCrumb() {
			// Does nothing when no edit is hooked. This lets OnPropertyChanged detach before it
			// reattaches, even on the first assignment of a control.
			if(breadCrumbCore == null) return;
			breadCrumbCore.Properties.NewNodeAdding -= new BreadCrumbNewNodeAddingEventHandler(OnNewNodeAdding);
			breadCrumbCore.Properties.ValidatePath -= new BreadCrumbValidatePathEventHandler(OnValidatePath);
			breadCrumbCore.SelectedNodeChanged -= new BreadCrumbSelectedNodeChangedEventHandler(OnFocusNodeChanged);
			breadCrumbCore.Properties.QueryChildNodes -= new BreadCrumbQueryChildNodesEventHandler(OnQueryChildNodes);
			breadCrumbCore = null;
		}
		protected void AttachBreadCrumb(BreadCrumbEdit breadCrumb) {
			if(breadCrumb == null) return;
			breadCrumb.Properties.NewNodeAdding += new BreadCrumbNewNodeAddingEventHandler(OnNewNodeAdding);
			breadCrumb.Properties.ValidatePath += new BreadCrumbValidatePathEventHandler(OnValidatePath);
			breadCrumb.SelectedNodeChanged += new BreadCrumbSelectedNodeChangedEventHandler(OnFocusNodeChanged);
			breadCrumb.Properties.QueryChildNodes += new BreadCrumbQueryChildNodesEventHandler(OnQueryChildNodes);
			// Set before the source receives the callbacks, because GetBreadCrumbNode and
			// CollectionChanged read breadCrumbCore.
			breadCrumbCore = breadCrumb;
			BehaviorSource.SetEvents(RaiseCustomItemContents, GetBreadCrumbNode, CollectionChanged);
			BehaviorSource.SetProperties(Properties);
			BehaviorSource.LoadNodes(breadCrumb);
		}
		protected override void OnPropertyChanged(string propertyName) {
			base.OnPropertyChanged(propertyName);
			if(!isAttached) return;
			BehaviorSource.SetProperties(Properties);
			// A change of member name re-applies the mapping to the existing nodes instead of
			// reloading them.
			if(propertyName == "DisplayMember" || propertyName == "ValueMember") BehaviorSource.UpdateNodes(breadCrumbCore);
			// The old edit is unhooked and the new one is hooked and loaded. A null new control
			// leaves no edit attached.
			if(propertyName == "BreadCrumbControl") {
				DetachBreadCrumb();
				AttachBreadCrumb(Properties.BreadCrumbControl);
			}
		}
		void OnSourceUpdated(object sender, EventArgs e) {
			if(!isAttached) return;
			BehaviorSource.UpdateNodes(breadCrumbCore);
		}
		void OnSourceReloadedChanged(object sender, EventArgs e) {
			// A reload is skipped while the source handles a selection from the edit, so the tree
			// holding that selection is not rebuilt mid-handling.
			if(focusChanging > 0 || breadCrumbCore == null) return;
			BehaviorSource.LoadNodes(breadCrumbCore);
		}
		void OnSourceFocusChanged(object sender, EventArgs e) {
			if(breadCrumbCore == null) return;
			// The sender is taken as the node to select. A sender that is not a node clears the
			// selection, because the cast gives null.
			breadCrumbCore.SelectedNode = sender as BreadCrumbNode;
		}
		void OnValidatePath(object sender, BreadCrumbValidatePathEventArgs e) {
			BehaviorSource.ValidatePath(sender, e);
		}
		void OnNewNodeAdding(object sender, BreadCrumbNewNodeAddingEventArgs e) {
			BehaviorSource.NewNodeAdding(e);
		}
		void OnFocusNodeChanged(object sender, BreadCrumbSelectedNodeChangedEventArgs e) {
			if(focusChanging > 0) return;
			focusChanging++;
			BehaviorSource.FocusNodeChanged(e);
			focusChanging--;
		}
		/// <summary>
		/// For path {a, b}, the walk finds the root node tagged a, then its child tagged b. A null
		/// or empty path, or any unmatched step, gives null. With forceNodePopulate false, an
		/// intermediate on-demand node that is not yet populated also gives null. With it true, the
		/// node is populated first.
		/// </summary>
		BreadCrumbNode GetBreadCrumbNode(object[] path, bool forceNodePopulate) {
			if(path == null || path.Length == 0) return null;
			BreadCrumbNode node = GetBreadCrumbNode(breadCrumbCore.Properties.Nodes, path[0]);
			for(int i = 1; i < path.Length; i++) {
				if(node == null) return node;
				if(forceNodePopulate) node.EnsureRaiseNodePopulate();
				else if(!node.populatedOnDemand && node.PopulateOnDemand) return null;
				node = GetBreadCrumbNode(node.ChildNodes, path[i]);
			}
			return node;
		}
		BreadCrumbNode GetBreadCrumbNode(BreadCrumbNodeCollection collection, object _obj) {
			for(int i = 0; i < collection.Count; i++) {
				BreadCrumbNode node = collection[i];
				// Tags compare by reference, so a value-type key matches only when the same boxed
				// instance is passed.
				if(node.Tag == _obj) return node;
			}
			return null;
		}
		/// <summary>
		/// Add appends a new, empty, on-demand node to the collection the path names and returns it
		/// so the source can fill it. Remove drops the node at the path from its parent or from the
		/// root. Clear empties the root when the path is empty, or else the children of the node at
		/// the path.
		/// </summary>
		BreadCrumbNode CollectionChanged(object[] path, CollectionChangeAction action) {
			switch(action) {
				case CollectionChangeAction.Add: {
					BreadCrumbNodeCollection collection = GetBreadCrumbNodeCollection(path);
					if(collection == null) return null;
					BreadCrumbNode node = new BreadCrumbNode();
					// Marked on-demand so that its children come later through QueryChildNodes and
					// DeferredLoadChildNodes.
					node.PopulateOnDemand = true;
					collection.BeginUpdate();
					collection.Add(node);
					collection.EndUpdate(false);
					return node;
				}
				case CollectionChangeAction.Remove: {
						BreadCrumbNode node = GetBreadCrumbNode(path, false);
						if(node != null) {
							if(node.Parent != null) node.Parent.ChildNodes.Remove(node);
							else breadCrumbCore.Properties.Nodes.Remove(node);
						}
						return null;
					}
				case CollectionChangeAction.Clear:
					if(path.Length == 0) breadCrumbCore.Properties.Nodes.Clear();
					else {
						BreadCrumbNode node = GetBreadCrumbNode(path, false);
						if(node != null) node.ChildNodes.Clear();
					}
					return null;
			}
			return null;
		}
		/// <summary>
		/// The path names a parent chain: {a} gives the children of root node a, and an empty path
		/// gives the root collection. A null result, from an unmatched step or an unpopulated
		/// on-demand node, makes Add create nothing.
		/// </summary>
		BreadCrumbNodeCollection GetBreadCrumbNodeCollection(object[] path) {
			if(path == null || path.Length == 0) return breadCrumbCore.Properties.Nodes;
			BreadCrumbNodeCollection collection = breadCrumbCore.Properties.Nodes;
			for(int i = 0; i < path.Length; i++) {
				if(collection == null) return collection;
				collection = GetBreadCrumbNodeCollection(collection, path[i]);
			}
			return collection;			
		}
		BreadCrumbNodeCollection GetBreadCrumbNodeCollection(BreadCrumbNodeCollection collection, object _obj) {
			for(int i = 0; i < collection.Count; i++) {
				BreadCrumbNode node = collection[i];
				if(node.Tag == _obj) {
					if(node.PopulateOnDemand && !node.populatedOnDemand) return null;
					return node.ChildNodes;
				}
			}
			return null;
		}
		void RaiseCustomItemContents(CustomItemContentsEventArgs e) {
			Properties.Events.RaiseCustomItemContents(e);
		}
		/// <summary>
		/// The edit's request for a node's children goes to the source's deferred loading.
		/// </summary>
		void OnQueryChildNodes(object sender, BreadCrumbQueryChildNodesEventArgs e) {
			BehaviorSource.DeferredLoadChildNodes(e.Node);
		}
		IBreadCrumbBehaviorProperties IBreadCrumbBehavior.Properties {
			get { return Properties; }
		}
	}
	#endregion
}
