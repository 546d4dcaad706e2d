/*
 * Keeps laid-out root elements per interactivity key and routes mouse movement, cursor queries and
 * hit tests to them. DxHtmlPainter fills RootCache when Draw or Measure is given this context, so
 * lookups here find nothing until such a call has run with the same key. A null key means the
 * context itself on both sides. Events go through a context whose raise methods do nothing and
 * which reports no sender or container.
 */
using CYMENEX.Utils.Html.Dom;
using CYMENEX.Utils.Html.Internal;
using CYMENEX.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils.Html {
	public class DxHtmlPainterContext {
		internal IDxHtmlRootElementCache RootCache;
		DxHtmlEmptyContext htmlCtx;
		class DxHtmlEmptyContext : DxHtmlContext {
			protected override object SenderCore { get { return null; } }
			protected override object GetContainerCore() {
				return null;
			}
			protected override void RaiseBlurCore(DxHtmlElementEventArgs e) { }
			protected override void RaiseFocusCore(DxHtmlElementEventArgs e) { }
			protected override void RaiseLoadCore(DxHtmlElementEventArgs e) { }
			protected override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs e) { }
			protected override void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs e) { }
			protected override void RaiseMouseDownCore(DxHtmlElementMouseEventArgs e) { }
			protected override void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs e) { }
			protected override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs e) { }
			protected override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs e) { }
			protected override void RaiseMouseUpCore(DxHtmlElementMouseEventArgs e) { }
			protected override void SetCursor(DxHtmlElementBase element) { }
			/// <summary>
			/// Right-to-left comes from the application-wide WindowsFormsSettings value.
			/// </summary>
			public override bool GetRightToLeft() { return WindowsFormsSettings.RightToLeft.ToBoolean(false); }
			/// <summary>
			/// Makes the base cursor lookup reachable from the outer class through this type.
			/// </summary>
			public Cursor GetCursor(DxHtmlElementBase element) {
				return base.GetCursor(element);
			}
		}
		public DxHtmlPainterContext() {
			htmlCtx = new DxHtmlEmptyContext();
			RootCache = CreateRootElementCache();
		}
		/// <summary>
		/// Holds at most 128 entries and evicts the oldest-added key first; its TryGetValue treats
		/// a stored null as missing, which is how InvalidateCache takes effect.
		/// </summary>
		protected class RootElementCache : LimitedDictionary<object, DxHtmlCachedRootElement>, IDxHtmlRootElementCache { 
			public RootElementCache(int maxCount) : base(maxCount) {}
			bool IDxHtmlRootElementCache.TryGetValue(object id, out DxHtmlCachedRootElement element) {
				element = null;
				return TryGetValue(id, out element) && element != null;
			}
		}
		protected virtual IDxHtmlRootElementCache CreateRootElementCache() { return new RootElementCache(128); }
		/// <summary>
		/// Defaults to the context itself, which matches the key the painter picks when none is
		/// given.
		/// </summary>
		object EnsureKey(object key) { return key ?? this; }
		public void InvalidateCache(object interactivityKey = null) {
			interactivityKey = EnsureKey(interactivityKey);
			// Stores null instead of removing the entry, so lookups fail until the next Draw or
			// Measure builds a new element for this key.
			RootCache.Add(interactivityKey, null);
		}
		public void OnMouseMove(MouseEventArgs e, object interactivityKey = null) {
			interactivityKey = EnsureKey(interactivityKey);
			if(RootCache.TryGetValue(interactivityKey, out DxHtmlCachedRootElement root)) {
				htmlCtx.OnMouseMove(root.RootElement, e);
			}
		}
		public void OnMouseLeave(EventArgs e, object interactivityKey = null) {
			interactivityKey = EnsureKey(interactivityKey);
			if(RootCache.TryGetValue(interactivityKey, out DxHtmlCachedRootElement root)) {
				// The cached root is only used as a presence check; the leave is passed to the
				// shared context.
				htmlCtx.OnMouseLeave();
			}
		}
		public Cursor GetCursor(Point pt, object interactivityKey = null) {
			interactivityKey = EnsureKey(interactivityKey);
			if(RootCache.TryGetValue(interactivityKey, out DxHtmlCachedRootElement root)) {
				DxHtmlHitInfo hitInfo = root.RootElement.CalcHitInfo(pt);
				return htmlCtx.GetCursor(hitInfo.Element);
			}
			// With no element cached for the key, the default cursor is returned.
			return Cursors.Default;
		}
		public Cursor GetCursor(DxHtmlHitInfo hitInfo) {
			return htmlCtx.GetCursor(hitInfo?.Element);
		}
		public DxHtmlHitInfo CalcHitInfo(Point point, object interactivityKey = null) {
			interactivityKey = EnsureKey(interactivityKey);
			if(RootCache.TryGetValue(interactivityKey, out DxHtmlCachedRootElement hitRootElement))
				return hitRootElement.RootElement.CalcHitInfo(point);
			// Returns null when nothing has been laid out for this key.
			return null;
		}
	}
}
