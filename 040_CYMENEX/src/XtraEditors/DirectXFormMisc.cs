/*
 * Provides three pieces used by a DirectX-painted form. SvgImageItemToolTipInfo works out an SVG
 * image item's tooltip settings, taking values from a source item where the item has none of its
 * own. SvgStyleCache hands out styles tied to item infos and can, for the lifetime of a disposable
 * context, make the styles of chosen items return defaults. DirectXFormContainerControl is a child
 * control of a DirectXFormBase: it paints itself (clearing, or drawing the form's HTML template in
 * form coordinates) and passes mouse and key input to the form painter, but only when that painter
 * uses an HTML template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.DirectXForm.Painter;
using CYMENEX.Data;
namespace CYMENEX.XtraEditors {
	#region ToolTip
	/// <summary>
	/// Holds the tooltip values resolved for one SvgImageItemInfo; Update must run before the
	/// properties reflect the item.
	/// </summary>
	public class SvgImageItemToolTipInfo {
		public SvgImageItemToolTipInfo(SvgImageItemInfo owner) {
			Owner = owner;
		}
		/// <summary>
		/// A non-null ToolTip counts even when it is an empty string, while a SuperTip counts only
		/// when it is not empty.
		/// </summary>
		public bool HasToolTip { get { return ToolTip != null || (SuperTip != null && !SuperTip.IsEmpty); } }
		public SvgImageItemInfo Owner { get; private set; }
		public SvgImageItem Item { get { return Owner.Item; } }
		public string ToolTip { get; set; }
		public string ToolTipTitle { get; set; }
		public ToolTipIconType ToolTipIconType { get; set; }
		public ToolTipAnchor ToolTipAnchor { get; set; }
		public CYMENEX.Utils.SuperToolTip SuperTip { get; set; }
		/// <summary>
		/// Each value comes from the source's ToolTipInfo when the item's matching ShouldSerialize
		/// method returns false, and from the item otherwise; with a null source or a source
		/// without ToolTipInfo, every value comes from the item. The result is then written back to
		/// Item.HasToolTip.
		/// </summary>
		public void Update(SvgImageItemInfo source = null) {
			SvgImageItemToolTipInfo mainInfo = source == null ? null : source.ToolTipInfo;
			bool hasMainInfo = mainInfo != null;
			ToolTip = hasMainInfo && !Item.ShouldSerializeToolTip() ? mainInfo.ToolTip : Item.ToolTip;
			ToolTipTitle = hasMainInfo && !Item.ShouldSerializeToolTipTitle() ? mainInfo.ToolTipTitle : Item.ToolTipTitle;
			ToolTipIconType = hasMainInfo && !Item.ShouldSerializeToolTipIconType() ? mainInfo.ToolTipIconType : Item.ToolTipIconType;
			ToolTipAnchor = hasMainInfo && !Item.ShouldSerializeToolTipAnchor() ? mainInfo.ToolTipAnchor : Item.ToolTipAnchor;
			SuperTip = hasMainInfo && !Item.ShouldSerializeSuperTip() ? mainInfo.SuperTip : Item.SuperTip;
			Item.HasToolTip = HasToolTip;
		}
	}
	#endregion ToolTip
	#region DirectXForm container
	/// <summary>
	/// Maps every style it creates to the item info it was created for, so styles can be removed
	/// per item and muted while an ignore context is active.
	/// </summary>
	public class SvgStyleCache {
		class CachedSvgStyle : SvgStyle {
			SvgStyleCache manager;
			public CachedSvgStyle(SvgStyleCache manager) {
				this.manager = manager;
			}
			public void Detach() {
				this.manager = null;
			}
			/// <summary>
			/// While attached and disallowed by the cache, it returns the default value and false;
			/// once detached, it always behaves as a plain SvgStyle.
			/// </summary>
			public override bool TryGetValue<T>(object key, T defaultValue, out T result) {
				if(manager != null && !manager.AllowStyle(this)) {
					result = defaultValue;
					return false;
				}
				return base.TryGetValue(key, defaultValue, out result);
			}
		}
		/// <summary>
		/// Constructing it makes it the cache's current context, replacing any earlier one; Dispose
		/// empties that slot and drops both references.
		/// </summary>
		class IgnoreItemStyleContext : IDisposable {
			SvgStyleCache owner;
			SvgImageItemInfo targetItemInfo;
			public IgnoreItemStyleContext(SvgStyleCache owner, SvgImageItemInfo itemInfo) {
				this.owner = owner;
				this.targetItemInfo = itemInfo;
				owner.CurrentIgnoreItemStyleContext = this;
			}
			public void Dispose() {
				if(owner != null)
					owner.CurrentIgnoreItemStyleContext = null;
				owner = null;
				targetItemInfo = null;
			}
			/// <summary>
			/// Returns false when the given item's TreePath is a prefix of the target's, which
			/// includes the target itself, so those items' styles yield defaults.
			/// </summary>
			public bool AllowItemStyle(SvgImageItemInfo itemInfo) {
				return !targetItemInfo.TreePath.StartsWith(itemInfo.TreePath);
			}
		}
		IDictionary<CachedSvgStyle, SvgImageItemInfo> cachedStyles;
		public SvgStyleCache() {
			this.cachedStyles = new Dictionary<CachedSvgStyle, SvgImageItemInfo>();
		}
		IgnoreItemStyleContext CurrentIgnoreItemStyleContext { get; set; }
		public SvgStyle CreateStyle(SvgImageItemInfo itemInfo) {
			CachedSvgStyle style = new CachedSvgStyle(this);
			cachedStyles.Add(style, itemInfo);
			return style;
		}
		public bool RemoveStyle(SvgStyle svgStyle) {
			CachedSvgStyle cachedStyle = svgStyle as CachedSvgStyle;
			if(cachedStyle == null) return false;
			return RemoveStyle(cachedStyle);
		}
		public bool RemoveStyle(SvgImageItemInfo itemInfo) {
			bool result = false;
			// ToList copies the matching keys first, because RemoveStyle changes the dictionary
			// and it cannot be changed while being enumerated.
			cachedStyles.Where(p => p.Value == itemInfo).Select(p => p.Key).ToList().ForEach(s => {
				result |= RemoveStyle(s);
			});
			return result;
		}
		/// <summary>
		/// The style is detached even when it was not in the dictionary, so it stops consulting
		/// this cache either way.
		/// </summary>
		bool RemoveStyle(CachedSvgStyle svgStyle) {
			bool removed = cachedStyles.Remove(svgStyle);
			svgStyle.Detach();
			return removed;
		}
		/// <summary>
		/// With no active context, or for a style this cache does not know, the style is allowed.
		/// </summary>
		bool AllowStyle(CachedSvgStyle svgItemStyle) {
			if(CurrentIgnoreItemStyleContext == null) return true;
			SvgImageItemInfo itemInfo;
			if(!cachedStyles.TryGetValue(svgItemStyle, out itemInfo)) return true;
			return CurrentIgnoreItemStyleContext.AllowItemStyle(itemInfo);
		}
		/// <summary>
		/// The returned object must be disposed to end the suppression, typically through a using
		/// block.
		/// </summary>
		public IDisposable CreateIgnoreItemStyleContext(SvgImageItemInfo itemInfo) {
			return new IgnoreItemStyleContext(this, itemInfo);
		}
		public void Clear() {
			// Keys are copied to an array because each removal alters the dictionary.
			foreach(CachedSvgStyle style in cachedStyles.Keys.ToArray()) {
				RemoveStyle(style);
			}
		}
	}
	[ToolboxItem(false), Designer("CYMENEX.Utils.Design.DirectXContainerDesigner, CYMENEX.Design, Culture=neutral", "System.ComponentModel.Design.IDesigner, System, Version=4.0.0.0, Culture=neutral")]
	public class DirectXFormContainerControl : XtraControl, IDirectXFormContainerControl, IToolTipControlClient {
		/// <summary>
		/// Registration with the default tooltip controller here is undone in Dispose.
		/// </summary>
		public DirectXFormContainerControl() {
			AllowAddChildControl = true;
			ToolTipController.DefaultController.AddClientControl(this);
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if(disposing)
				ToolTipController.DefaultControllerRemoveClient(this, null);
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			using(var cache = new GraphicsCache(new DXPaintEventArgs(e, base.Handle), ScaleDPI)) {
				ProcessPaintAction(cache, () => OnPaintCore(cache));
			}
		}
		/// <summary>
		/// Setting a child's Parent takes it out of this collection, so index 0 always holds the
		/// next child and the loop ends when the collection is empty.
		/// </summary>
		void MoveChildControls(Control parent) {
			ControlCollection controls = Controls;
			while(controls.Count > 0) {
				controls[0].Parent = parent;
			}
		}
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified) {
			base.ScaleControl(factor, specified);
			DirectXFormBase form = Parent as DirectXFormBase;
			if(form != null) form.UpdateContainerBounds(false);
		}
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			// Double buffering is turned on only when DirectX painting is off;
			// OnDirectXPaintDisabled switches it off again.
			bool doubleBuffer = !DirectXProvider.Enabled;
			SetDoubleBufferCore(doubleBuffer);
		}
		protected override void OnDirectXPaintDisabled() {
			SetDoubleBufferCore(false);
		}
		void SetDoubleBufferCore(bool value) {
			SetStyle(ControlStyles.AllPaintingInWmPaint, value);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, value);
		}
		/// <summary>
		/// Under DirectX it only clears, to Transparent when a form painter exists unless printing
		/// via WM_PRINTCLIENT; otherwise an HTML-template painter draws, and otherwise the back
		/// color is filled.
		/// </summary>
		void OnPaintCore(GraphicsCache cache) {
			DirectXFormPainterBase painter = GetFormPainter();
			if(cache.UseDirectXPaint) {
				Color backColor = (painter == null || DirectXProvider.IsInWmPrintClient) ? BackColor : Color.Transparent;
				cache.Clear(backColor);
				return;
			}
			if(painter != null && painter.UseHtmlTemplate) {
				cache.SetClip(new RectangleF(Point.Empty, Size), false);
				// Shifting by the control's position lets the painter draw in form coordinates
				// while the clip keeps output inside this control.
				cache.TranslateTransform(-Left, -Top, MatrixOrder.Prepend);
				painter.Draw(cache);
				return;
			}
			cache.Clear(BackColor);
		}
		protected override bool GetUseDirectXPaint() {
			DirectXFormBase form = Parent as DirectXFormBase;
			return form != null && form.DirectXProvider.Enabled;
		}
		DirectXFormPainterBase GetFormPainter() {
			DirectXFormBase form = Parent as DirectXFormBase;
			return form == null ? null : form.FormPainter;
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			ProcessFormAction((painter, form) => {
				Point pos = this.Location;
				// Adding the control's location turns the event point into form coordinates, e.g.
				// e.X 10 with Location.X 50 gives 60.
				DXMouseEventArgs ev = new DXMouseEventArgs(e.Button, e.Clicks, e.X + pos.X, e.Y + pos.Y, e.Delta);
				painter.OnHtmlContextMouseDown(ev);
			});
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			ProcessFormAction((painter, form) => {
				if(!form.IsHandleCreated) return;
				Point mousePos = MousePosition;
				Point p = form.PointToClient(mousePos);
				// The leave reaches the painter only when the cursor is outside the form's bounds,
				// not when it just moves from this control onto another part of the form.
				if(p.X < 0 || p.Y < 0 || p.X > form.Width || p.Y > form.Height) {
					painter.OnHtmlContextMouseLeave();
				}
			});
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			ProcessFormAction((painter, form) => painter.OnKeyDown(e));
		}
		protected override void OnKeyPress(KeyPressEventArgs e) {
			base.OnKeyPress(e);
			ProcessFormAction((painter, form) => painter.OnKeyPress(e));
		}
		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp(e);
			ProcessFormAction((painter, form) => painter.OnKeyUp(e));
		}
		/// <summary>
		/// Runs the action only when the parent is a DirectXFormBase whose painter exists and uses
		/// an HTML template; otherwise the input is ignored.
		/// </summary>
		void ProcessFormAction(Action<DirectXFormPainterBase, DirectXFormBase> action) {
			var form = Parent as DirectXFormBase;
			if(form == null) return;
			DirectXFormPainterBase painter = form.FormPainter;
			if(painter == null || !painter.UseHtmlTemplate) return;
			action(painter, form);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			ProcessFormAction((painter, form) => {
				Point pos = this.Location;
				DXMouseEventArgs ev = new DXMouseEventArgs(e.Button, e.Clicks, e.X + pos.X, e.Y + pos.Y, e.Delta);
				painter.OnHtmlContextMouseMove(ev);
			});
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			ProcessFormAction((painter, form) => {
				Point pos = this.Location;
				DXMouseEventArgs ev = new DXMouseEventArgs(e.Button, e.Clicks, e.X + pos.X, e.Y + pos.Y, e.Delta);
				painter.OnHtmlContextMouseUp(ev);
			});
		}
		internal bool AllowAddChildControl { get; private set; }
		#region IDirectXFormContainerControl
		/// <summary>
		/// Child controls move to the parent before disposal, so they survive this container being
		/// destroyed.
		/// </summary>
		void IDirectXFormContainerControl.Destroy() {
			AllowAddChildControl = false;
			MoveChildControls(Parent);
			Dispose();
		}
		#endregion
		#region IToolTipControlClient
		bool IToolTipControlClient.ShowToolTips { get { return true; } }
		/// <summary>
		/// The point is offset into the parent's coordinates, and the lookup goes to the parent;
		/// without a tooltip-client parent there is no tooltip.
		/// </summary>
		CYMENEX.Utils.ToolTipControlInfo IToolTipControlClient.GetObjectInfo(Point point) {
			IToolTipControlClient client = Parent as IToolTipControlClient;
			point.Offset(this.Location);
			if(client == null) return null;
			return client.GetObjectInfo(point);
		}
		#endregion
	}
	#endregion DirectX form container
}
