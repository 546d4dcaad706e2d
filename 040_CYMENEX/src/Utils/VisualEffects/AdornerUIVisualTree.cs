/*
 * Root visual node that builds a child node per adorner element, tracks hot, pressed and selected
 * state, and paints the whole tree. An AdornerUINavigation mirrors the added and removed elements
 * and decides which element is selected. SelectedNode is then resolved from it through
 * FindSelectableNode, and bar item link nodes add a second level of selection among their links. A
 * lock counter from ISupportBatchUpdate defers invalidation, sorting and state checks, while Paint
 * sorts and revalidates before drawing. Changes of SelectedNode are reported to the owner manager.
 */
using CYMENEX.Utils.Base;
using CYMENEX.Utils.Data;
using CYMENEX.Utils.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace CYMENEX.Utils.VisualEffects {
	class AdornerUIVisualTree : ContainerVisualNode, IAdornerUIVisualTree, ISupportBatchUpdate {
		int lockUpdateCore;
		IAdornerUIManagerInternal ownerManagerCore;
		object noneNodeElement;
		AdornerUIHitInfo hotInfoCore;
		AdornerUIHitInfo pressedInfoCore;
		AdornerElementVisualNode selectedNodeCore;
		AdornerUINavigation navigation;
		public AdornerUIVisualTree(IAdornerUIManagerInternal ownerManager) : base(null, null) {
			lockUpdateCore = 0;
			ownerManagerCore = ownerManager;
			noneNodeElement = new object();
			// Navigation must exist before Clear, which clears it and resets selection through it.
			navigation = CreateNavigation();
			Clear();
		}
		public bool SelectElement(IAdornerElementInternal element) {
			if(navigation == null) return false;
			if(navigation.SelectElement(element)) return SetSelectedNode();
			ResetSelectedNode();
			return false;
		}
		public void Paint(AdornerUILayerInfoArgs e) {
			var paintArgs = new AdornerElementInfoArgs(e);
			// Sorting here catches elements added while updates were locked, since OnElementAdded
			// skips the sort then.
			navigation.Sort();
			UpdateStateInfo();
			UpdateSelectedNode();
			OnPaint(paintArgs);
			e.Regions.AddRange(paintArgs.Regions);
		}
		public void Clear() {
			var nodes = Nodes.ToArray();
			NodesStorage.Clear();
			navigation.Clear();
			foreach(var i in nodes) i.Dispose();
			ResetPressedInfo();
			ResetHotInfo();
			// With navigation now empty, ResetSelectedNode finds no element and SelectedNode ends
			// up null.
			ResetSelectedNode();
		}
		public void SelectNextElement() { SelectNext(); }
		public void SelectPrevElement() { SelectNext(true); }
		void SelectNext(bool back = false) {
			// Moving within the current bar item link node comes first. Only when it runs past its
			// first or last link does navigation move on to another element.
			if(SelectNextBarItem(SelectedNode, back)) return;
			AdornerElementVisualNode selectNode = null;
			try {
				var startElement = navigation.SelectedElement;
				if(startElement == null) return;
				var prevElement = default(IAdornerElementInternal);
				// The start element is tried last: with A,B,C and A selected, Next visits B, C,
				// then A, and the loop stops once A has been checked. With one element Next does
				// not move, so only that element is checked. If nothing qualifies, the finally
				// block sets SelectedNode to null, as it also does when no element is selected at
				// all.
				while(startElement != prevElement) {
					prevElement = back ? navigation.Back() : navigation.Next();
					AdornerElementVisualNode newNode = FindSelectableNode(prevElement);
					// A link node is taken only if it can move its own link selection in the same
					// direction; otherwise the search goes on.
					if(newNode is BarItemLinkVisualNode && !SelectNextBarItemCore((BarItemLinkVisualNode)newNode, back)) continue;
					if(newNode == null) continue;
					selectNode = newNode;
					return;
				}
			}
			finally {
				SelectedNode = selectNode;
			}
		}
		bool SelectNextBarItem(IAdornerUIVisualNode node, bool back = false) {
			if(node == null) return false;
			var barItemLinkNode = node as BarItemLinkVisualNode;
			return SelectNextBarItemCore(barItemLinkNode, back);
		}
		bool SelectNextBarItemCore(BarItemLinkVisualNode itemNode, bool back = false) {
			if(itemNode == null) return false;
			if(!back) return itemNode.SelectNextObject();
			return itemNode.SelectPrevObject();
		}
		public AdornerUIHitInfo PressedInfo {
			get { return pressedInfoCore; }
			set {
				if(pressedInfoCore == value) return;
				if(value == null) value = AdornerUIHitInfo.Empty;
				pressedInfoCore = value;
				OnPressedInfoChanged();
				Invalidate();
			}
		}
		protected void OnPressedInfoChanged() {
			if(PressedInfo.IsEmpty) return;
			var resultNode = PressedInfo.Node;
			if(resultNode == null) return;
			var resultElement = resultNode.Element as IAdornerElementInternal;
			// A press changes selection only when the pressed node is the selectable node of its
			// element and navigation knows that element. A pressed link node also takes the
			// pressed link as its selected element.
			if(FindSelectableNode(resultElement) != resultNode) return;
			if(!navigation.SelectElement(resultElement)) return;
			if(resultNode is BarItemLinkVisualNode) ((BarItemLinkVisualNode)resultNode).SelectedElement = PressedInfo.ElementInternal;
			SelectedNode = resultNode;
		}
		public AdornerUIHitInfo HotInfo {
			get { return hotInfoCore; }
			set {
				if(HotInfo == value) return;
				if(value == null) value = AdornerUIHitInfo.Empty;
				hotInfoCore = value;
				Invalidate();
			}
		}
		AdornerElementVisualNode SelectedNode {
			get { return selectedNodeCore; }
			set {
				if(SelectedNode == value) return;
				selectedNodeCore = value;
				ownerManagerCore.OnSelectedElementChanged();
			}
		}
		protected override bool Visible { get { return true; } }
		protected override IAdornerUIVisualTree VisualTreeCore { get { return this; } }
		protected override void SubscribeElement() {
		}
		protected override void UnsubscribeElement() {
		}
		protected override void DefUpdateAdornerUI(AdornerUIUpdateActions action) {
		}
		protected override void CheckNode() {
		}
		protected virtual AdornerUINavigation CreateNavigation() {
			return new AdornerUINavigation();
		}
		protected override bool AddElementCore(IAdornerElementInternal element) {
			bool result = base.AddElementCore(element);
			if(result) OnElementAdded(element);
			return result;
		}
		protected virtual void OnElementAdded(IAdornerElementInternal element) {
			navigation.AddElement(element);
			if(!IsUpdateLocked)
				navigation.Sort();
			UpdateStateInfo();
			UpdateSelectedNode();
		}
		protected override bool RemoveElementCore(IAdornerElementInternal element) {
			bool result = base.RemoveElementCore(element);
			if(result) OnElementRemoved(element);
			return result;
		}
		protected virtual void OnElementRemoved(IAdornerElementInternal element) {
			navigation.RemoveElement(element);
			UpdateStateInfo();
			UpdateSelectedNode();
		}
		protected override IAdornerUIVisualNode CreateAdornerUIVisualNode(IAdornerElementInternal element) {
			// The first matching check wins, so an element that matches several of them gets the
			// earliest node type. Anything unmatched gets a NoneVisualNode sharing the single
			// noneNodeElement.
			var adornerRibbon = GetActualElement<ISupportAdornerUIRibbon>(element);
			if(adornerRibbon != null) return new RibbonVisualNode(adornerRibbon, this);
			var adornerBarManager = GetActualElement<ISupportAdornerUIBarManager>(element);
			if(adornerBarManager != null) return new BarMangerVisualNode(adornerBarManager, this);
			var adornerOwner = GetActualElement<ISupportAdornerUIManager>(element);
			if(adornerOwner != null) return new OwnerVisualNode(adornerOwner, this);
			var controlElement = GetActualElement<Control>(element);
			if(controlElement != null) return new ControlVisualNode(controlElement, this);
			return new NoneVisualNode(noneNodeElement, this);
		}
		protected override object GetActualElementCore(IAdornerElementInternal element) {
			// Bar items and plain adorner elements are keyed by their Owner; a null result maps to
			// the noneNodeElement sentinel.
			return NewGetActualElementCore(element) ?? noneNodeElement;
		}
		object NewGetActualElementCore(IAdornerElementInternal element) {
			if(element.TargetElement is ISupportAdornerElementBarItem) return ((ISupportAdornerElementBarItem)element.TargetElement).Owner;
			if(element.TargetElement is ISupportAdornerElement) return ((ISupportAdornerElement)element.TargetElement).Owner;
			return element.TargetElement;
		}
		protected override void OnDispose() {
			Clear();
			base.OnDispose();
			ownerManagerCore = null;
		}
		IAdornerUIManagerInternal IAdornerUIVisualTree.Manager { get { return ownerManagerCore; } }
		ObjectState IAdornerUIVisualTree.CalcObjectState(IAdornerElementInternal element) {
			ObjectState result = ObjectState.Normal;
			if(element == null) return result;
			// Flags combine: an element that is both selected and under the mouse gets Selected |
			// Hot. For a link node, the selected element is the chosen link rather than the node's
			// own element.
			if(GetSelectedElement(true) == element) result |= ObjectState.Selected;
			if(HotInfo.ElementInternal == element) result |= ObjectState.Hot;
			if(PressedInfo.ElementInternal == element) result |= ObjectState.Pressed;
			return result;
		}
		protected void ResetHotInfo() {
			hotInfoCore = AdornerUIHitInfo.Empty;
		}
		protected void ResetPressedInfo() {
			pressedInfoCore = AdornerUIHitInfo.Empty;
		}
		protected bool SetSelectedNode() {
			AdornerElementVisualNode node = FindSelectableNode(navigation.SelectedElement);
			if(node == null) return false;
			if(node is BarItemLinkVisualNode && !SelectNextBarItemCore((BarItemLinkVisualNode)node)) return false;
			SelectedNode = node;
			return true;
		}
		protected void ResetSelectedNode() {
			if(selectedNodeCore is BarItemLinkVisualNode) ((BarItemLinkVisualNode)selectedNodeCore).ResetSelectedObject();
			selectedNodeCore = null;
			navigation.Reset();
			// Selection restarts from index 0; if the first element has no selectable node,
			// SelectNextElement searches onward.
			if(SetSelectedNode()) return;
			SelectNextElement();
		}
		protected void UpdateStateInfo() {
            if (IsUpdateLocked) return;
            if (!CheckStateInfo(hotInfoCore)) ResetHotInfo();
            if (!CheckStateInfo(pressedInfoCore)) ResetPressedInfo();
        }
		protected void UpdateSelectedNode() {
            if (IsUpdateLocked) return;
            AdornerElementVisualNode node = FindSelectableNode(navigation.SelectedElement);
            if (node == null) {
                ResetSelectedNode();
                return;
            }
            if (SelectedNode == node) return;
            if (node is BarItemLinkVisualNode) {
                BarItemLinkVisualNode barItemNode = (BarItemLinkVisualNode)node;
                // A link node that has no chosen link yet gets its first link selected before it
                // becomes SelectedNode.
                if (barItemNode.SelectedElement == null) SelectNextBarItemCore(barItemNode, false);
            }
            SelectedNode = node;
        }
		AdornerElementVisualNode FindSelectableNode(IAdornerElementInternal element) {
			if(element == null) return null;
			var resultNode = FindDeepNodeCore(element);
			var result = resultNode as AdornerElementVisualNode;
			if(result == null || !result.CanSelected) return null;
			var linkResult = resultNode as BarItemLinkVisualNode;
			// CheckSelectedObject refreshes the link cache and fails when there are no links or
			// the chosen link has disappeared.
			if(linkResult != null && !linkResult.CheckSelectedObject()) return null;
			return result;
		}
		bool CheckStateInfo(AdornerUIHitInfo hitInfo) {
			// Hit info without a node counts as valid; otherwise it stays valid only while its
			// node's element can still be found in the tree.
			if(hitInfo == null || hitInfo.Node == null) return true;
			return FindDeepNodeCore(hitInfo.Node.AdornerElement) != null;
		}
		internal IAdornerElementInternal GetSelectedElement(bool actualElement = true) {
			if(SelectedNode == null) return null;
			if(actualElement) {
				var barItemLink = SelectedNode as BarItemLinkVisualNode;
				if(barItemLink != null) return barItemLink.SelectedElement;
			}
			return navigation.SelectedElement;
		}
		#region ISupportBatchUpdate
		public void Invalidate() {
			if(IsUpdateLocked) return;
			ownerManagerCore.Invalidate();
		}
		public void Update() {
			if(IsUpdateLocked) return;
			ownerManagerCore.Update();
		}
		public bool IsUpdateLocked { get { return lockUpdateCore > 0; } }
		public void BeginUpdate() {
			lockUpdateCore++;
		}
		public void EndUpdate() {
			// A call without a matching BeginUpdate is ignored. Only the call that brings the
			// counter to zero invalidates, so Begin, Begin, End leaves the tree locked.
			if(lockUpdateCore == 0) return;
			if(--lockUpdateCore == 0)
				Invalidate();
		}
		public void CancelUpdate() {
			// Drops every nesting level at once without invalidating.
			lockUpdateCore = 0;
		}
		#endregion
	}
}
