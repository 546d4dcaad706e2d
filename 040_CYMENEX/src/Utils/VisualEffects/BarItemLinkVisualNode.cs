/*
 * Draws, hit-tests and selects the individual links of a bar item, using one cloned adorner
 * element per visible link. The clones live in linksCache, keyed by each link's OwnerLink. The
 * cache is rebuilt from the parent BarItemVisualNode before painting and whenever the selection is
 * checked, reusing clones whose link survived and disposing the rest. The chosen link is held as
 * its key, so releasing that entry also clears the choice.
 */
using CYMENEX.Utils.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace CYMENEX.Utils.VisualEffects {
	// Element: BarItemLink
	class BarItemLinkVisualNode : AdornerElementVisualNode {
		Dictionary<object, IAdornerElementInternal> linksCache;
		object selectedObject;
		public BarItemLinkVisualNode(IAdornerElementInternal element, IAdornerUIVisualNode parentNode) : base(element, parentNode) {
			linksCache = new Dictionary<object, IAdornerElementInternal>();
		}
		public IAdornerElementInternal SelectedElement {
			get { return ConvertToElement(selectedObject); }
			set {
				if(SelectedElement == value) return;
				selectedObject = ConvertToObject(value);
				VisualTreeCore.Invalidate();
			}
		}
		bool SelectNext(bool back = false) {
			if(linksCache == null || linksCache.Count <= 0 || !CanSelected) return false;
			// Steps one link forward or back from the chosen one, starting at the first link (or
			// the last when going back) if none is chosen. Stepping past either end clears the
			// choice and returns false, which lets the tree move on: with 3 links and the third
			// chosen, forward gives index 3 and fails. A key that is not found gives IndexOf -1,
			// so forward lands on the first link and back fails.
			int selectedIndex = back ? linksCache.Count - 1 : 0;
			var linksArray = new object[linksCache.Count];
			linksCache.Keys.CopyTo(linksArray, 0);
			var selectedLinkObject = selectedObject;
			selectedObject = null;
			if(selectedLinkObject != null) {
				selectedIndex = Array.IndexOf(linksArray, selectedLinkObject);
				selectedIndex += back ? -1 : 1;
			}
			if(selectedIndex < 0 || selectedIndex >= linksCache.Count) return false;
			selectedObject = linksArray[selectedIndex];
			return true;
		}
		internal void ResetSelectedObject() { selectedObject = null; }
		public bool SelectNextObject() { return SelectNext(false); }
		public bool SelectPrevObject() { return SelectNext(true); }
		public bool CheckSelectedObject() {
			var object2Check = selectedObject;
			UpdateLinksCache();
			// A choice that the rebuild cleared shows up as a mismatch, because ReleaseLinksCache
			// nulls selectedObject when its key is among the released entries.
			return linksCache != null && linksCache.Count > 0 && selectedObject == object2Check;
		}
		BarItemVisualNode BarItemNode { get { return ParentNode as BarItemVisualNode; } }
		protected override AdornerUIHitInfo CalcHitInfoCore(Point hitPoint) {
			if(linksCache == null || !AdornerElement.ActualVisible) return AdornerUIHitInfo.Empty;
			foreach(var element in linksCache.Values) {
				if(element.HitTest(hitPoint)) {
					var resultViewInfo = element.ViewInfo.CalcHitInfo(hitPoint);
					// The hit info is pointed at this node, which the tree's press handling
					// compares against the selectable node for the element.
					resultViewInfo.Node = this;
					return resultViewInfo;
				}
			}
			return AdornerUIHitInfo.Empty;
		}
		protected override void OnPaint(AdornerElementInfoArgs e) {
			if(!AdornerElement.ActualVisible || linksCache == null || IsDisposing) return;
			UpdateLinksCache();
			foreach(var linkElement in linksCache.Values) {
				SetState(linkElement);
				e.Load(linkElement.TargetElement);
				DrawAdornerElement(e, linkElement);
				e.Release();
				ResetState(linkElement);
			}
		}
		protected virtual void DrawAdornerElement(AdornerElementInfoArgs e, IAdornerElementInternal element) {
			if(!element.Visible || element.ViewInfo == null) return;
			element.ViewInfo.SetDirty();
			if(!CheckTargetBounds(e.TargetBounds)) return;
			element.ViewInfo.EnsureProperties();
			element.ViewInfo.CombineAppearance();
			element.ViewInfo.Calc(e.Cache, e.TargetBounds, e.GetClipBounds(TrimByParent));
			var rect = element.ViewInfo.Bounds;
			// Links with empty bounds or lying outside the client area are neither drawn nor added
			// to the regions.
			if(rect.IsEmpty) return;
			if(Rectangle.Intersect(e.ClientBounds, rect).IsEmpty) return;
			ObjectPainter.DrawObject(e.Cache, element.Painter, element.ViewInfo);
			e.Regions.AddRange(element.ViewInfo.CalcRegions());
		}
		protected override void OnDispose() {
			ReleaseLinksCache();
			selectedObject = null;
			base.OnDispose();
		}
		void UpdateLinksCache() {
			if(BarItemNode == null) {
				ReleaseLinksCache();
				return;
			}
			var links = BarItemNode.GetItemLinks();
			if(links == null || linksCache == null) return;
			var newLinksCache = new Dictionary<object, IAdornerElementInternal>();
			VisualTreeCore.Manager.BeginUpdate();
			foreach(var iLink in links) {
				// Links that are hidden or have no Owner or OwnerLink get no element.
				if(!iLink.IsVisible || iLink.Owner == null || iLink.OwnerLink == null) continue;
				IAdornerElementInternal currentElement;
				linksCache.TryGetValue(iLink.OwnerLink, out currentElement);
				if(currentElement == null) {
					currentElement = ((ICloneable)AdornerElement).Clone() as IAdornerElementInternal;
					currentElement.EnsureParentProperties(AdornerElement.Properties != null ? AdornerElement.Properties.ParentProperties : null);
						currentElement.SetAdornerUIManager(VisualTreeCore.Manager);
						currentElement.TargetElement = iLink;
					}
				else {
					// Reused entries are taken out of the old cache, so only stale ones remain for
					// ReleaseLinksCache to dispose below.
					linksCache.Remove(iLink.OwnerLink);
					currentElement.Assign(AdornerElement);
					currentElement.TargetElement = iLink;
				}
				newLinksCache.Add(iLink.OwnerLink, currentElement);
			}
			// The rebuild is wrapped in BeginUpdate and then CancelUpdate on the manager, not
			// EndUpdate.
			VisualTreeCore.Manager.CancelUpdate();
			ReleaseLinksCache();
			linksCache = newLinksCache;
		}
		void ReleaseLinksCache() {
			if(linksCache == null) return;
			foreach(var i in linksCache) {
				if(i.Key == selectedObject) selectedObject = null;
				i.Value.Dispose();
			}
			linksCache.Clear();
		}
		IAdornerElementInternal ConvertToElement(object key) {
			if(linksCache == null || key == null) return null;
			IAdornerElementInternal result;
			linksCache.TryGetValue(key, out result);
			return result;
		}
		object ConvertToObject(IAdornerElementInternal element) {
			if(element == null) return null;
			var link = element.TargetElement as ISupportAdornerElementBarItemLink;
			if(link == null) return null;
			return link.OwnerLink;
		}
	}
}
