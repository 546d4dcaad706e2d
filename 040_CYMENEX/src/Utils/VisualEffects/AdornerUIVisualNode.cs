/*
 * Defines the nodes of an adorner visual tree. Owner and ribbon container nodes choose a child
 * node type for each element they receive. Target nodes group the elements attached to one target,
 * and leaf nodes paint and hit-test a single adorner element. Painting, hit testing and lookup
 * walk down through each node's child dictionary, while a node detaches itself through its
 * parent's RemoveNode. Nodes subscribe to their element when constructed and unsubscribe on
 * Dispose. When an element's parent or region changes, its node is torn down and the element is
 * handed back to the tree or the target node to be placed again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.Utils.VisualEffects {
    public static class AdornerUICallAssistant {
        /// <summary>
        /// Does nothing when either the owner or its UpdateAdornerUI delegate is null, so callers
        /// need no null checks of their own.
        /// </summary>
        public static void Call(IUpdateAdornerUI owner, AdornerUIUpdateActions action) {
            if(owner == null || owner.UpdateAdornerUI == null) return;
            owner.UpdateAdornerUI(action);
        }
    }
    /// <summary>
    /// Base node holding a parent link, the decorated element and child nodes keyed by the object
    /// each child represents. Public entry points reject null input and any work once disposal has
    /// started, then defer to the protected Core members.
    /// </summary>
    abstract class AdornerUIVisualNode : IAdornerUIVisualNode, IDisposable {
        Dictionary<object, IAdornerUIVisualNode> nodesStorageCore;
        IAdornerUIVisualNode parentNodeCore;
        object elementCore;
        /// <summary>
        /// Set once by Dispose and never cleared; it makes Dispose run only once and makes
        /// AddElement, RemoveElement and RemoveNode return early afterwards.
        /// </summary>
        bool isDisposing;
        public AdornerUIVisualNode(object element, IAdornerUIVisualNode parentNode) {
            this.nodesStorageCore = new Dictionary<object, IAdornerUIVisualNode>();
            this.elementCore = element;
            this.parentNodeCore = parentNode;
            // SubscribeElement is virtual and runs inside the base constructor, before any derived
            // constructor body, so an override must not depend on fields a derived constructor
            // sets (TargetVisualNodeEx's header storage is still null at this point).
            SubscribeElement();
        }
        #region IVisualNode
        public IEnumerable<IAdornerUIVisualNode> Nodes { get { return nodesStorageCore.Values; } }
        public IAdornerUIVisualNode ParentNode { get { return parentNodeCore; } }
        public object Element { get { return elementCore; } }
        /// <summary>
        /// Returns false for a null element or a disposing node; otherwise the result comes from
        /// AddElementCore, which is false unless a subclass accepts the element.
        /// </summary>
        public bool AddElement(IAdornerElementInternal element) {
            if(element == null || IsDisposing) return false;
            return AddElementCore(element);
        }
        public bool RemoveElement(IAdornerElementInternal element) {
            if(element == null || IsDisposing) return false;
            return RemoveElementCore(element);
        }
        void IAdornerUIVisualNode.RemoveNode(IAdornerUIVisualNode node) {
            if(node == null || IsDisposing) return;
            RemoveNodeCore(node);
        }
        IAdornerUIVisualTree IAdornerUIVisualNode.VisualTree { get { return VisualTreeCore; } }
        protected abstract IAdornerUIVisualNode FindDeepNodeCore(IAdornerElementInternal element);
        IEnumerable<IAdornerElementInternal> IAdornerUIVisualNode.GetAdornerElements() {
            return GetAdornerElementsCore();
        }
        void IAdornerUIVisualNode.Paint(AdornerElementInfoArgs e) {
            OnPaint(e);
        }
        public AdornerUIHitInfo CalcHitInfo(Point hitPoint) {
            return CalcHitInfoCore(hitPoint);
        }
        IAdornerUIVisualNode IAdornerUIVisualNode.FindDeepNode(IAdornerElementInternal element) {
            return FindDeepNodeCore(element);
        }
        #endregion
        /// <summary>
        /// Collects this node's elements, detaches this node from its parent and adds each element
        /// to the tree again so the tree places it anew. The batch sits between BeginUpdate and
        /// EndUpdate, with EndUpdate in finally so it also runs on the early return or an
        /// exception.
        /// </summary>
        protected virtual void MoveElements() {
            // The tree is read before detaching because VisualTreeCore goes through ParentNode,
            // and OnDispose sets the parent to null.
            IAdornerUIVisualTree visualTree = VisualTreeCore;
            visualTree.BeginUpdate();
            try {
                // Collected before RemoveNode, since detaching can dispose nodes and clear their
                // storage (TargetVisualNodeEx.RemoveNodeCore disposes the node it removes).
                IEnumerable<IAdornerElementInternal> elements = GetAdornerElementsCore();
                ParentNode.RemoveNode(this);
                if(elements == null) return;
                foreach(var element in elements) {
                    visualTree.AddElement(element);
                }
            } finally {
                visualTree.EndUpdate();
            }
        }
        #region helpers
        protected Dictionary<object, IAdornerUIVisualNode> NodesStorage { get { return nodesStorageCore; } }
        protected abstract void SubscribeElement();
        protected abstract void UnsubscribeElement();
        protected virtual bool AddElementCore(IAdornerElementInternal element) { return false; }
        protected virtual bool RemoveElementCore(IAdornerElementInternal element) { return false; }
        protected virtual void RemoveNodeCore(IAdornerUIVisualNode node) { }
        protected abstract IEnumerable<IAdornerElementInternal> GetAdornerElementsCore();
        protected abstract void OnPaint(AdornerElementInfoArgs e);
        protected abstract AdornerUIHitInfo CalcHitInfoCore(Point hitPoint);
        /// <summary>
        /// Resolves the tree by walking up the parent chain; a node with no parent, including a
        /// disposed one, yields null.
        /// </summary>
        protected virtual IAdornerUIVisualTree VisualTreeCore {
            get {
                if(ParentNode == null) return null;
                return ParentNode.VisualTree;
            }
        }
        #endregion
        /// <summary>
        /// The flag is set before OnDispose runs, so a second call, or a re-entrant call during
        /// disposal, does nothing.
        /// </summary>
        public void Dispose() {
            if(!isDisposing) {
                isDisposing = true;
                OnDispose();
            }
        }
        /// <summary>
        /// Unsubscribes first so element events no longer reach this node while its children are
        /// torn down; afterwards Element and ParentNode return null.
        /// </summary>
        protected virtual void OnDispose() {
            UnsubscribeElement();
            foreach(var node in Nodes)
                node.Dispose();
            nodesStorageCore.Clear();
            parentNodeCore = null;
            elementCore = null;
        }
        protected bool IsDisposing { get { return isDisposing; } }
    }
    /// <summary>
    /// Leaf node for a single adorner element; painting and hit testing go through the element's
    /// ViewInfo and Painter.
    /// </summary>
    class AdornerElementVisualNode : AdornerUIVisualNode {
        public AdornerElementVisualNode(IAdornerElementInternal element, IAdornerUIVisualNode parentNode) : base(element, parentNode) {
        }
        public IAdornerElementInternal AdornerElement { get { return Element as IAdornerElementInternal; } }
        public virtual bool CanSelected { get { return CanSelectedCore; } }
        protected virtual bool CanSelectedCore {
            get {
                // Selectable only while the node is live, the element exists, and the element is
                // both Selectable and ActualVisible.
                return !IsDisposing && AdornerElement != null && AdornerElement.Selectable && AdornerElement.ActualVisible;
            }
        }
        /// <summary>
        /// Yields a one-item array with the element, or an empty list once the element is gone, for
        /// example after Dispose.
        /// </summary>
        protected override IEnumerable<IAdornerElementInternal> GetAdornerElementsCore() {
            if(AdornerElement == null) return new List<IAdornerElementInternal>();
            var res = new IAdornerElementInternal[] { AdornerElement };
            return res;
        }
        protected override void SubscribeElement() {
            if(AdornerElement == null) return;
            AdornerElement.PropertyChanged += OnPropertyChanged;
        }
        /// <summary>
        /// A Parent change re-homes the element through MoveElements; a Region change asks the
        /// parent, which must then be a ComponentVisualNode for the cast to succeed, to place the
        /// node again through MoveRegion. The two checks are separate ifs.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, AdornerPropertyChangedEventArgs e) {
            if(e.Action == NotifyAdornerChanged.Parent)
                MoveElements();
            if(e.Action == NotifyAdornerChanged.Region) 
                ((ComponentVisualNode)ParentNode).MoveRegion(this);
        }
        protected override void UnsubscribeElement() {
            if(AdornerElement == null) return;
            AdornerElement.PropertyChanged -= OnPropertyChanged;
        }
        /// <summary>
        /// Rectangle.IsEmpty is true only when position and size are all zero, so the size test is
        /// still needed: bounds (10, 10, 0, 5) are not empty yet fail here because the width is 0.
        /// </summary>
        protected bool CheckTargetBounds(Rectangle bounds) {
            if(bounds.IsEmpty) return false;
            return bounds.Width > 0 && bounds.Height > 0;
        }
        /// <summary>
        /// Marks the view info dirty and gives up on an invisible element, a missing view info or
        /// degenerate target bounds. It then sets the state, recalculates appearance and layout for
        /// the target and clip bounds, and skips results that are empty or outside the client area.
        /// Finally it draws under the clip, collects regions, and restores the clip and the state.
        /// </summary>
        protected override void OnPaint(AdornerElementInfoArgs e) {
            if(!AdornerElement.ActualVisible || AdornerElement.ViewInfo == null) return;
            // SetDirty runs before the bounds check, so the view info is marked for recalculation
            // even when nothing is drawn in this pass.
            AdornerElement.ViewInfo.SetDirty();
            if(!CheckTargetBounds(e.TargetBounds)) return;
            // The state comes from the tree so the painter draws the element in its current state;
            // ResetState at the end puts it back to Normal.
            SetState(AdornerElement);
            AdornerElement.ViewInfo.EnsureProperties();
            AdornerElement.ViewInfo.CombineAppearance();
            AdornerElement.ViewInfo.Calc(e.Cache, e.TargetBounds, e.GetClipBounds(TrimByParent));
            Rectangle viewInfoBounds = AdornerElement.ViewInfo.Bounds;
            if(viewInfoBounds.IsEmpty) return;
            if(!e.ClientBounds.IntersectsWith(viewInfoBounds)) return;
            // When SetClipState refuses, nothing is drawn and RestoreClipRelease is not called, so
            // the clip is restored only when it was set here.
            if(!e.SetClipState(TrimByParent)) return;
            Drawing.ObjectPainter.DrawObject(e.Cache, AdornerElement.Painter, AdornerElement.ViewInfo);
            // Regions from the drawn view info are added to the shared args, so they build up
            // across every node painted with the same args.
            e.Regions.AddRange(AdornerElement.ViewInfo.CalcRegions());
            e.RestoreClipRelease();
            ResetState(AdornerElement);
        }
        protected virtual void SetState(IAdornerElementInternal element) {
            if(VisualTreeCore == null) return;
            element.ViewInfo.State = VisualTreeCore.CalcObjectState(element);
        }
        protected virtual void ResetState(IAdornerElementInternal element) {
            element.ViewInfo.State = Drawing.ObjectState.Normal;
        }
        protected virtual bool TrimByParent { get { return AdornerElement.TrimByParent; } }
        /// <summary>
        /// A hidden element never hits; on a hit, the view info's own hit info is returned with
        /// this node attached so the caller learns which node was hit.
        /// </summary>
        protected override AdornerUIHitInfo CalcHitInfoCore(Point hitPoint) {
            if(!AdornerElement.ActualVisible) return AdornerUIHitInfo.Empty;
            if(AdornerElement.HitTest(hitPoint)) {
                AdornerUIHitInfo res = AdornerElement.ViewInfo.CalcHitInfo(hitPoint);
                res.Node = this;
                return res;
            }
            return AdornerUIHitInfo.Empty;
        }
        /// <summary>
        /// Reference comparison: this leaf answers only for its own element instance.
        /// </summary>
        protected override IAdornerUIVisualNode FindDeepNodeCore(IAdornerElementInternal element) {
            if(AdornerElement != element) return null;
            return this;
        }
    }
    /// <summary>
    /// Tracks a WinForms control: handle creation and destruction request an Invalidate of the
    /// adorner UI, and disposal of the control triggers ComponentDispose.
    /// </summary>
    class ControlVisualNode : ComponentVisualNode {
        public ControlVisualNode(Control element, IAdornerUIVisualNode parentNode) : base(element, parentNode) {
        }
        protected Control Control { get { return Element as Control; } }
        protected override void SubscribeElement() {
            if(Control == null) return;
            Control.Disposed += OnControlDisposed;
            Control.HandleCreated += OnControlHandleCreated;
            Control.HandleDestroyed += OnControlHandleDestroyed;
        }
        void OnControlHandleDestroyed(object sender, EventArgs e) {
            UpdateAdornerUI(AdornerUIUpdateActions.Invalidate);
        }
        void OnControlHandleCreated(object sender, EventArgs e) {
            UpdateAdornerUI(AdornerUIUpdateActions.Invalidate);
        }
        void OnControlDisposed(object sender, EventArgs e) {
            ComponentDispose();
        }
        /// <summary>
        /// Overridden with an empty body, so this node adds no default reaction to update requests.
        /// </summary>
        protected override void DefUpdateAdornerUI(AdornerUIUpdateActions action) {
        }
        protected override void UnsubscribeElement() {
            if(Control == null) return;
            Control.Disposed -= OnControlDisposed;
            Control.HandleCreated -= OnControlHandleCreated;
            Control.HandleDestroyed -= OnControlHandleDestroyed;
        }
        /// <summary>
        /// A control without a window handle counts as hidden even when its Visible flag is true.
        /// </summary>
        protected override bool Visible {
            get {
                if(Control == null || !Control.IsHandleCreated) return false;
                return Control.Visible;
            }
        }
    }
    class TargetVisualNode : ComponentVisualNode {
        public TargetVisualNode(ISupportAdornerElement element, IAdornerUIVisualNode parentNode) : base(element, parentNode) {
        }
        protected ISupportAdornerElement Target { get { return Element as ISupportAdornerElement; } }
        protected override bool Visible { get { return Target.IsVisible; } }
    }
    /// <summary>
    /// Target node with a header region: header elements go to a separate header storage and all
    /// others to the inherited storage. Painting, hit testing, lookup, removal and disposal each
    /// cover both storages.
    /// </summary>
    class TargetVisualNodeEx : ComponentVisualNode {
        Dictionary<object, IAdornerUIVisualNode> headerNodesStorageCore;
        public TargetVisualNodeEx(ISupportAdornerElementEx element, IAdornerUIVisualNode parentNode) : base(element, parentNode) {
            this.headerNodesStorageCore = new Dictionary<object, IAdornerUIVisualNode>();
        }
        ISupportAdornerElementEx TargetElement { get { return Element as ISupportAdornerElementEx; } }
        /// <summary>
        /// Always true; the real checks are made per region, with TargetElement.IsVisible for the
        /// body and GetVisible(Header) for the header.
        /// </summary>
        protected override bool Visible { get { return true; } }
        public IEnumerable<IAdornerUIVisualNode> HeaderNodes { get { return headerNodesStorageCore.Values; } }
        protected internal Dictionary<object, IAdornerUIVisualNode> HeaderNodesStorage { get { return headerNodesStorageCore; } }
        /// <summary>
        /// Called when an element's region changes. The node is dropped from whichever storage
        /// holds it and disposed. The element is then added again so AddElementCore files it by its
        /// new region, and the tree repaints.
        /// </summary>
        protected internal override void MoveRegion(AdornerElementVisualNode node) {
            // Read before Dispose, which sets the node's element to null.
            IAdornerElementInternal adornerElement = node.AdornerElement;
            //remove all links
            if(!NodesStorage.Remove(node.Element))
                HeaderNodesStorage.Remove(node.Element);
            node.Dispose();
            AddElementCore(adornerElement);
            VisualTreeCore.Invalidate();
        }
        protected override IEnumerable<IAdornerElementInternal> GetAdornerElementsCore() {
            // Relies on the inherited implementation returning a List, which is extended here with
            // the header nodes' elements.
            var res = ((List<IAdornerElementInternal>)base.GetAdornerElementsCore());
            foreach(var node in HeaderNodes) {
                res.AddRange(node.GetAdornerElements());
            }
            return res;
        }
        /// <summary>
        /// Header nodes are looked up by the removed node's element; a match is removed and
        /// disposed, and CheckNode then detaches this target node if both storages are empty. Other
        /// nodes go to the inherited handling.
        /// </summary>
        protected override void RemoveNodeCore(IAdornerUIVisualNode node) {
            IAdornerUIVisualNode containerNode;
            HeaderNodesStorage.TryGetValue(node.Element, out containerNode);
            if(containerNode != null) {
                HeaderNodesStorage.Remove(containerNode.Element);
                containerNode.Dispose();
                CheckNode();
                return;
            }
            base.RemoveNodeCore(node);
        }
        protected override void CheckNode() {
            if(NodesStorage.Count > 0 || HeaderNodesStorage.Count > 0) return;
            ParentNode.RemoveNode(this);
        }
        /// <summary>
        /// Maps the element to its key with GetActualElement and looks in the body storage first,
        /// then the header storage. Returns null at once when both are empty or the element has no
        /// key.
        /// </summary>
        protected override IAdornerUIVisualNode FindNode(IAdornerElementInternal element) {
            if(NodesStorage.Count == 0 && HeaderNodesStorage.Count == 0) return null;
            var actualElement = GetActualElement(element);
            if(actualElement == null) return null;
            IAdornerUIVisualNode resultNode;
            NodesStorage.TryGetValue(actualElement, out resultNode);
            if(resultNode == null)
                HeaderNodesStorage.TryGetValue(actualElement, out resultNode);
            return resultNode;
        }
        /// <summary>
        /// A header element gets a node only if none exists yet for its key, so a duplicate returns
        /// false instead of reaching Dictionary.Add. The new node is stored under its own Element;
        /// other regions use the inherited handling.
        /// </summary>
        protected override bool AddElementCore(IAdornerElementInternal element) {
            if(element.TargetElementRegion == TargetElementRegion.Header) {
                IAdornerUIVisualNode node = FindNode(element);
                if(node != null) return false;
                node = CreateAdornerUIVisualNode(element);
                HeaderNodesStorage.Add(node.Element, node);
                return true;
            }
            return base.AddElementCore(element);
        }
        /// <summary>
        /// Children are tested last to first, the reverse of the order OnPaint walks the header
        /// nodes, so the node drawn on top answers first. Body nodes are tested before header
        /// nodes, each part only while its region is visible, and the first non-empty result wins.
        /// </summary>
        protected override AdornerUIHitInfo CalcHitInfoCore(Point hitPoint) {
            if(TargetElement.IsVisible) {
                foreach(var node in ((IEnumerable<IAdornerUIVisualNode>)Nodes).Reverse()) {
                    var res = node.CalcHitInfo(hitPoint);
                    if(!res.IsEmpty)
                        return res;
                }
            }
            if(TargetElement.GetVisible(TargetElementRegion.Header)) {
                foreach(var node in headerNodesStorageCore.Values.Reverse()) {
                    var res = node.CalcHitInfo(hitPoint);
                    if(!res.IsEmpty)
                        return res;
                }
            }
            return AdornerUIHitInfo.Empty;
        }
        /// <summary>
        /// Returns null when the element's region is hidden; otherwise it finds the direct child
        /// for the element and lets that child search further down.
        /// </summary>
        protected override IAdornerUIVisualNode FindDeepNodeCore(IAdornerElementInternal element) {
            if(!TargetElement.GetVisible(element.TargetElementRegion)) return null;
            var resultNode = this.FindNode(element);
            if(resultNode == null) return null;
            return resultNode.FindDeepNode(element);
        }
        /// <summary>
        /// Body and header are painted independently by their own visibility; header nodes run
        /// between e.Load with the header bounds and e.Release, so they paint against the header
        /// area.
        /// </summary>
        protected override void OnPaint(AdornerElementInfoArgs e) {
            if(TargetElement.IsVisible)
                base.OnPaint(e);
            if(TargetElement.GetVisible(TargetElementRegion.Header)) {
                e.Load(TargetElement, TargetElement.GetBounds(TargetElementRegion.Header));
                foreach(var node in HeaderNodes) {
                    node.Paint(e);
                }
                e.Release();
            }
        }
        /// <summary>
        /// The base disposes the body nodes first; the header nodes are disposed here afterwards.
        /// </summary>
        protected override void OnDispose() {
            base.OnDispose();
            foreach(var node in HeaderNodes)
                node.Dispose();
            headerNodesStorageCore.Clear();
        }
    }
    /// <summary>
    /// Container for an adorner manager owner: it chooses a child node type for each element and
    /// paints its children only while the owner is visible.
    /// </summary>
    class OwnerVisualNode : ContainerVisualNode {
        public OwnerVisualNode(ISupportAdornerUIManager element, IAdornerUIVisualNode parentNode) : base(element, parentNode) {
        }
        protected ISupportAdornerUIManager Owner { get { return Element as ISupportAdornerUIManager; } }
        /// <summary>
        /// The Ex check comes first because an ISupportAdornerElementEx target also passes the
        /// plain target check and would otherwise get a TargetVisualNode without header handling.
        /// When the key is the element itself, the element gets its own leaf node.
        /// </summary>
        protected override IAdornerUIVisualNode CreateAdornerUIVisualNode(IAdornerElementInternal element) {
            var targetElement = GetActualElement<ISupportAdornerElement>(element);
            if(targetElement is ISupportAdornerElementEx)
                return new TargetVisualNodeEx((ISupportAdornerElementEx)targetElement, this);
            if(targetElement != null)
                return new TargetVisualNode(targetElement, this);
            var ownerElement = GetActualElement<IAdornerElementInternal>(element);
            if(ownerElement != null)
                return new AdornerElementVisualNode(ownerElement, this);
            return base.CreateAdornerUIVisualNode(element);
        }
        /// <summary>
        /// An element whose target is this owner's own control is keyed by the element itself, so
        /// it gets its own leaf node. Any other element is keyed by its target, so two elements on
        /// the same button resolve to the same key.
        /// </summary>
        protected override object GetActualElementCore(IAdornerElementInternal element) {
            if(element.TargetElement is Control && element.TargetElement == Element)
                return element;
            return element.TargetElement;
        }
        /// <summary>
        /// When the owner goes away, its elements are re-added to the tree through MoveElements.
        /// </summary>
        protected override void DisposeAction() {
            MoveElements();
        }
        protected override bool Visible { get { return Owner.IsVisible; } }
        protected override void OnPaint(AdornerElementInfoArgs e) {
            if(!Visible) return;
            foreach(var node in Nodes)
                DrawNode(e, node);
        }
        /// <summary>
        /// Leaf nodes are painted between e.Load(Element) and e.Release, so the owner is loaded as
        /// their paint context; other node types are painted directly.
        /// </summary>
        protected virtual void DrawNode(AdornerElementInfoArgs e, IAdornerUIVisualNode node) {
            if(node is AdornerElementVisualNode) {
                e.Load(Element);
                node.Paint(e);
                e.Release();
                return;
            }
            node.Paint(e);
        }
    }
    /// <summary>
    /// Paints its children between SaveVisibleLinks and ResetVisibleLinks so the saved links
    /// bracket the whole pass.
    /// </summary>
    class BarMangerVisualNode : BarMangerVisualNodeBase {
        public BarMangerVisualNode(ISupportAdornerUIBarManager element, IAdornerUIVisualNode parentNode) : base(element, parentNode) {
        }
        ISupportAdornerUIBarManager BarManager { get { return Element as ISupportAdornerUIBarManager; } }
        /// <summary>
        /// Falls back to an empty list so callers can enumerate without a null check.
        /// </summary>
        protected override IEnumerable<ISupportAdornerElementBarItemLink> GetVisibleLinks() {
            var res = BarManager.VisibleLinks;
            if(res == null) return new List<ISupportAdornerElementBarItemLink>();
            return res;
        }
        protected override void OnPaint(AdornerElementInfoArgs e) {
            if(BarManager == null || !Visible) return;
            SaveVisibleLinks();
            foreach(var node in Nodes) {
                node.Paint(e);
            }
            ResetVisibleLinks();
        }
    }
    /// <summary>
    /// Ribbon container: it has no Ex branch when creating children, so every target gets a plain
    /// TargetVisualNode.
    /// </summary>
    class RibbonVisualNode : BarMangerVisualNodeBase {
        public RibbonVisualNode(ISupportAdornerUIRibbon element, IAdornerUIVisualNode parentNode) : base(element, parentNode) {
        }
        protected ISupportAdornerUIRibbon Ribbon { get { return Element as ISupportAdornerUIRibbon; } }
        protected override IAdornerUIVisualNode CreateAdornerUIVisualNode(IAdornerElementInternal element) {
            var targetElement = GetActualElement<ISupportAdornerElement>(element);
            if(targetElement != null) return new TargetVisualNode(targetElement, this);
            var visualElement = GetActualElement<IAdornerElementInternal>(element);
            if(visualElement != null) return new AdornerElementVisualNode(element, this);
            return base.CreateAdornerUIVisualNode(element);
        }
        /// <summary>
        /// Elements on a control are keyed by themselves and get their own leaf nodes; others use
        /// the inherited mapping.
        /// </summary>
        protected override object GetActualElementCore(IAdornerElementInternal element) {
            if(element.TargetElement is Control) return element;
            return base.GetActualElementCore(element);
        }
        /// <summary>
        /// Elements targeting the ribbon get their target cleared first. The node then detaches
        /// from its parent, and elements not targeting the ribbon are added to the tree again, all
        /// within one BeginUpdate/EndUpdate batch.
        /// </summary>
        protected override void DisposeAction() {
            IAdornerUIVisualTree visualTree = VisualTreeCore;
            visualTree.BeginUpdate();
            try {
                IEnumerable<IAdornerElementInternal> elements = GetAdornerElementsCore();
                if(elements == null) return;
                var removedElements = elements.Where(x => x.TargetElement == Ribbon);
                if(removedElements != null)
                    foreach(var element in removedElements)
                        element.TargetElement = null;
                if(ParentNode != null)
                    ParentNode.RemoveNode(this);
                var updatedElements = elements.Where(x => x.TargetElement != Ribbon);
                foreach(var element in updatedElements) {
                    visualTree.AddElement(element);
                }
            } finally {
                visualTree.EndUpdate();
            }
        }
        protected override void OnPaint(AdornerElementInfoArgs e) {
            if(!Visible) return;
            SaveVisibleLinks();
            foreach(var node in Nodes)
                DrawNode(e, node);
            ResetVisibleLinks();
        }
        /// <summary>
        /// Mirrors the owner node's drawing, but leaf nodes get the ribbon loaded as their paint
        /// context.
        /// </summary>
        protected virtual void DrawNode(AdornerElementInfoArgs e, IAdornerUIVisualNode node) {
            if(node is AdornerElementVisualNode) {
                e.Load(Ribbon);
                node.Paint(e);
                e.Release();
            } else
                node.Paint(e);
        }
        protected override IEnumerable<ISupportAdornerElementBarItemLink> GetVisibleLinks() {
            var res = Ribbon.Links;
            if(res == null) return new List<ISupportAdornerElementBarItemLink>();
            return res;
        }
        /// <summary>
        /// A missing ribbon counts as hidden.
        /// </summary>
        protected override bool Visible {
            get {
                return Ribbon != null && Ribbon.IsVisible;
            }
        }
    }
}
