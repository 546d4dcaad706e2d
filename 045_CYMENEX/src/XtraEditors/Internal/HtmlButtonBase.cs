/*
 * A WinForms button whose look, layout and hit-testing come from an HTML/CSS template that is
 * rendered as a DxHtml element tree. The control creates a view info, and the view info builds the
 * root element lazily, either from the user's HtmlTemplate or from embedded default assets. It
 * measures that element for the auto-size paths and forwards focus and mouse input to a
 * DxHtmlContext. The context sends element events back to the virtual part hooks on the control,
 * and the painter draws the tree through a graphics-cache wrapper that exposes the view info's
 * state to the registered "dx-simple-button" element. A template change throws away the cached
 * root element and its parts, so the next measure or layout rebuilds them.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.Internal;
using CYMENEX.Utils.Html.ViewInfo;
using CYMENEX.Utils.Layout;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Internal {
	using CYMENEX.Utils.Html.Painter;
	using CYMENEX.Drawing;
	using CYMENEX.LookAndFeel;
	using CYMENEX.Skins;
	using System.Drawing.Design;
	/// <summary>
	/// Base for template-driven buttons: derived types bind named template elements to their own
	/// data by overriding FindParts, CalcPartsVisibility, GetPartText, GetPartImage and the OnPart*
	/// hooks. The smart tag runs HtmlButtonActions.HtmlTemplate to open the template editor.
	/// </summary>
	[ToolboxItem(false), Designer("CYMENEX.XtraEditors.Design.HtmlButtonBaseDesigner, CYMENEX.XtraEditors.Design", typeof(IDesigner))]
	[SmartTagAction(typeof(HtmlButtonActions), nameof(HtmlTemplate), "Edit Html Template...", actionType: SmartTagActionType.ReopenDialog)]
	public class HtmlButtonBase: BaseStyleControl, ISupportDefaultDxHtmlContent, ISupportCustomDxHtmlPreview, ICustomDxHtmlPreview, IDxHtmlDesignerDataProvider {
		/// <summary>
		/// Cached answer of IsInLayoutControl; null means not yet computed, and OnParentChanged
		/// sets it back to null.
		/// </summary>
		Nullable<bool> isInLayout;
		/// <summary>
		/// Set when the control is handed out as a designer preview through
		/// ICustomDxHtmlPreview.Control, and nothing in this class clears it again. While set,
		/// unknown fields render as "{name}" placeholders instead of throwing.
		/// </summary>
		bool isPreviewCore = false;
		/// <summary>
		/// Lazily loaded text of the embedded default template; see DefaultTemplate.
		/// </summary>
		string defaultTemplateCore;
		string defaultStyleCore;
		/// <summary>
		/// Resource-name prefix; "HtmlButton.html" and "HtmlButton.css" are appended to it to load
		/// the defaults.
		/// </summary>
		const string AssetsRoot = "CYMENEX.XtraEditors.HtmlEditors.Assets.";
		DxHtmlContext contextCore;
		/// <summary>
		/// Runs once per AppDomain before the type is first used, so every template can place a
		/// &lt;dx-simple-button&gt; tag that is drawn by DXSimpleButton.
		/// </summary>
		static HtmlButtonBase() {
			DxHtmlDocument.Define<DXSimpleButton>("dx-simple-button");
		}
		/// <summary>
		/// Scaled default size, computed on first read of DefaultSize and cached afterwards.
		/// </summary>
		Size defSize = Size.Empty;
		/// <summary>
		/// CreateHtmlTemplate is virtual and is called here, before any derived constructor body
		/// runs, so an override must not depend on fields that the derived constructor sets.
		/// </summary>
		protected HtmlButtonBase() {
			HtmlTemplate = CreateHtmlTemplate();
			if(HtmlTemplate != null)
				HtmlTemplate.PropertyChanged += OnHtmlTemplateChanged;
			// UserMouse makes the control handle mouse input itself, which the OnMouse* overrides
			// below depend on.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserMouse, true);
		}
		/// <summary>
		/// Unhooks the template's PropertyChanged so the template no longer holds a reference back
		/// to this disposed control.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(HtmlTemplate != null)
				HtmlTemplate.PropertyChanged -= OnHtmlTemplateChanged;
			base.Dispose(disposing);
		}
		protected virtual HtmlTemplate CreateHtmlTemplate() {
			return new HtmlTemplate();
		}
		/// <summary>
		/// These four overrides keep base behavior and only hide the properties from the designer,
		/// from serialization and from IntelliSense.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override Image BackgroundImage {
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override ImageLayout BackgroundImageLayout {
			get { return base.BackgroundImageLayout; }
			set { base.BackgroundImageLayout = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override Cursor Cursor {
			get { return base.Cursor; }
			set { base.Cursor = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override BorderStyles BorderStyle {
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}
		/// <summary>
		/// AutoSize is made visible and serialized with a default of false; RefreshProperties.All
		/// makes the property grid re-read Size after it changes.
		/// </summary>
		[RefreshProperties(RefreshProperties.All), DefaultValue(false), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize {
			get { return base.AutoSize; }
			set { base.AutoSize = value; }
		}
		/// <summary>
		/// The getter ignores the stored base value and reports true exactly when auto width or
		/// auto height is in effect; the setter still stores the value and triggers a full
		/// property-change pass.
		/// </summary>
		[RefreshProperties(RefreshProperties.All), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override bool AutoSizeInLayoutControl {
			get { return IsAutoWidth || IsAutoHeight; }
			set { base.AutoSizeInLayoutControl = value; OnPropertiesChanged(true); }
		}
		[SmartTagProperty("Text", "", SmartTagActionType.RefreshAfter)]
		public override string Text {
			get { return base.Text; }
			set { base.Text = value; }
		}
		protected override Size DefaultSize {
			get {
				if(defSize == Size.Empty)
					defSize = ScaleSize(new Size(75, 23));
				return defSize;
			}
		}
		/// <summary>
		/// In any auto-size mode the minimum is the full best size; otherwise the width floor is 50
		/// scaled pixels and the height is the best height.
		/// </summary>
		protected override Size CalcSizeableMinSize() {
			if(AutoSizeInLayoutControl || IsAutoWidth || IsAutoHeight)
				return BaseCalcBestSize();
			return new Size(ScaleInteger(50), BaseCalcBestSize().Height);
		}
		/// <summary>
		/// Height is always pinned to the best height; width is pinned to the best width only in
		/// auto-width mode and is reported as 0 otherwise.
		/// </summary>
		protected override Size CalcSizeableMaxSize() {
			Size res = BaseCalcBestSize();
			return new Size(IsAutoWidth ? res.Width : 0, res.Height);
		}
		public virtual Size CalcBestFit(Graphics g) {
			return ViewInfo.CalcBestFit(g);
		}
		/// <summary>
		/// The base control's own best size, kept separate so the public CalcBestSize override can
		/// clamp it without calling itself.
		/// </summary>
		protected virtual Size BaseCalcBestSize() {
			return base.CalcBestSize();
		}
		/// <summary>
		/// If the control has no scale of its own, falls back to the global DPI factor; for example
		/// a factor of 1.25 yields a 1.25 x 1.25 helper, and a factor of exactly 1 keeps NoScale.
		/// </summary>
		protected override CYMENEX.Utils.DPI.ScaleHelper GetScaleDpiCore() {
			var res = ScaleDPI;
			if(res == CYMENEX.Utils.DPI.ScaleHelper.NoScale) {
				var elfactor = DpiProvider.Default.DpiScaleFactor;
				if(elfactor != 1)
					res = CYMENEX.Utils.DPI.ScaleHelper.CreateScaleHelper(new System.Drawing.SizeF(elfactor, elfactor));
			}
			return res;
		}
		/// <summary>
		/// A zero component in MinimumSize or MaximumSize means no limit on that axis. Example:
		/// best 120x30, MinimumSize 0x40, MaximumSize 100x0 gives 100x40.
		/// </summary>
		public override Size CalcBestSize() {
			var res = BaseCalcBestSize();
			if(MinimumSize != Size.Empty) {
				if(MinimumSize.Width != 0) res.Width = Math.Max(res.Width, MinimumSize.Width);
				if(MinimumSize.Height != 0) res.Height = Math.Max(res.Height, MinimumSize.Height);
			}
			if(MaximumSize != Size.Empty) {
				if(MaximumSize.Width != 0) res.Width = Math.Min(res.Width, MaximumSize.Width);
				if(MaximumSize.Height != 0) res.Height = Math.Min(res.Height, MaximumSize.Height);
			}
			return res;
		}
		/// <summary>
		/// Measures the template against the proposed size. It borrows a Graphics through the view
		/// info's GInfo and releases it in finally, so a throwing measure cannot leak it; with no
		/// view info it returns DefaultSize.
		/// </summary>
		protected virtual Size CalcBestSize(Size size) {
			if(ViewInfo == null)
				return DefaultSize;
			ViewInfo.UpdateBestFitAppearance();
			var res = ViewInfo.GInfo;
			res.AddGraphics(null, GetScaleDpiCore());
			try {
				return HtmlButtonViewInfo.CalcBestFit(res.Graphics, size);
			}
			finally {
				res.ReleaseGraphics();
			}
		}
		public override Size GetPreferredSize(Size proposedSize) {
			Size res = CalcBestSize(proposedSize);
			// A control docked top or bottom gets its width from the container, so the proposed
			// width is kept.
			if(Dock == DockStyle.Top || Dock == DockStyle.Bottom) {
				res.Width = proposedSize.Width;
			}
			// The maximum is applied before the minimum, so the minimum wins on conflict:
			// MaximumSize.Width 80 with MinimumSize.Width 100 gives 100.
			if(MaximumSize.Width > 0) res.Width = Math.Min(res.Width, MaximumSize.Width);
			if(MinimumSize.Width > 0) res.Width = Math.Max(res.Width, MinimumSize.Width);
			if(MaximumSize.Height > 0) res.Height = Math.Min(res.Height, MaximumSize.Height);
			if(MinimumSize.Height > 0) res.Height = Math.Max(res.Height, MinimumSize.Height);
			return res;
		}
		/// <summary>
		/// True when the parent is a layout panel or derives from a class named LayoutControl; in
		/// that case the layout host decides the size and this control only signals size changes.
		/// </summary>
		protected internal virtual bool IsInLayoutControl {
			get {
				if(!isInLayout.HasValue) {
					if(Parent != null) {
						var parentType = Parent.GetType();
						isInLayout = IsLayoutPanel(parentType) || IsLayoutControl(parentType);
					}
					else
						isInLayout = false;
				}
				return isInLayout.Value;
			}
		}
		static bool IsLayoutPanel(Type type) {
			return typeof(XtraLayoutPanelBase).IsAssignableFrom(type);
		}
		/// <summary>
		/// Matches on the simple type name only, walking base types until Control, so any class
		/// named LayoutControl in the parent's hierarchy counts.
		/// </summary>
		static bool IsLayoutControl(Type type) {
			while(type != null && type != typeof(Control)) {
				if(type.Name == "LayoutControl")
					return true;
				type = type.BaseType;
			}
			return false;
		}
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			isInLayout = null;
		}
		/// <summary>
		/// While self-sizing outside a layout control, every bounds request in an auto-size mode is
		/// replaced by the preferred size, so callers cannot set an auto-sized dimension directly.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
			Size size = new Size(width, height);
			if(!IsInLayoutControl && SelfSizingCore) {
				if(IsAutoWidth || IsAutoHeight) {
					size = GetPreferredSize(size);
				}
			}
			base.SetBoundsCore(x, y, size.Width, size.Height, specified);
		}
		/// <summary>
		/// Does nothing until the handle exists. Auto width measures without a width limit, and
		/// auto height measures at the current width. Inside a layout control only a height change
		/// is reported, through RaiseSizeableChanged; otherwise the new size is applied unless the
		/// control is docked Fill.
		/// </summary>
		protected virtual void AdjustSize() {
			if(!IsHandleCreated) return;
			Size res = Size;
			if(IsAutoWidth) {
				res = CalcBestSize();
			}
			else if(IsAutoHeight) {
				res = CalcBestSize(Size);
			}
			if(IsInLayoutControl) {
				if(res.Height != Size.Height) RaiseSizeableChanged();
			}
			else {
				if(Size != res && Dock != DockStyle.Fill)
					Size = res;
			}
		}
		protected override void OnTextChanged(EventArgs e) {
			// With a handle, the text change and relayout run inside a layout transaction when
			// AutoSize is on. Without a handle, AdjustSize would return early, so AdjustSizeCore
			// resizes directly.
			if(IsHandleCreated) {
				using(LayoutTransactionHelper.CreateLayoutTransactionIf(this, AutoSize, "Text")) {
					base.OnTextChanged(e);
					LayoutChanged();
					Invalidate();
				}
			}
			else {
				base.OnTextChanged(e);
				AdjustSizeCore();
			}
			// Raised in both branches so a hosting layout control can re-query the size after any
			// text change.
			RaiseSizeableChanged();
		}
		bool SelfSizingCore { get { return ControlCommonProperties.ShouldSelfSize.Get(this); } }
		/// <summary>
		/// Handle-independent resize used before the handle exists; it does nothing unless
		/// self-sizing is enabled, and auto width takes precedence over auto height.
		/// </summary>
		protected virtual void AdjustSizeCore() {
			if(!SelfSizingCore) return;
			if(IsAutoWidth) {
				Size = PreferredSize;
				return;
			}
			if(IsAutoHeight) {
				Size = GetPreferredSize(Size);
			}
		}
		protected override void OnAutoSizeChanged(EventArgs e) {
			base.OnAutoSizeChanged(e);
			OnPropertiesChanged(true);
		}
		/// <summary>
		/// Sizes depend on DPI, so an auto-sized button is re-measured after the parent finishes
		/// its DPI change.
		/// </summary>
		protected override void DoDpiChangeAfterParent() {
			base.DoDpiChangeAfterParent();
			if(AutoSize) AdjustSize();
		}
		protected internal override void OnPropertiesChanged() {
			base.OnPropertiesChanged();
			AdjustSize();
		}
		protected override void OnChangeUICues(UICuesEventArgs e) {
			LayoutChanged();
			base.OnChangeUICues(e);
		}
		/// <summary>
		/// Auto width follows AutoSize, and auto height is off; derived buttons can override these
		/// to measure at the current width so the content wraps.
		/// </summary>
		protected virtual bool IsAutoWidth { get { return AutoSize; } }
		protected virtual bool IsAutoHeight { get { return false; } }
		/// <summary>
		/// Direct cast; it throws if CreateViewInfo is overridden to return a view info of another
		/// type.
		/// </summary>
		HtmlButtonBaseViewInfo HtmlButtonViewInfo { get { return ((HtmlButtonBaseViewInfo)ViewInfo); } }
		protected override void OnHandleCreated(EventArgs e) {
			// The root element's style is invalidated before the base handler runs, so the first
			// layout after handle creation picks up current skin styles.
			HtmlButtonViewInfo.UpdateRootElementStyle();
			base.OnHandleCreated(e);
			if(AutoSize) AdjustSize();
		}
		protected override void OnLookAndFeelChanged(object sender, EventArgs e) {
			base.OnLookAndFeelChanged(sender, e);
			HtmlButtonViewInfo.UpdateRootElementStyle();
		}
		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);
			HtmlButtonViewInfo.SetRootElementEnabled(Enabled);
		}
		protected override void OnGotFocus(EventArgs e) {
			// The view info and the HTML context learn about focus before base raises the GotFocus
			// event.
			HtmlButtonViewInfo.OnGotFocus();
			base.OnGotFocus(e);
		}
		protected override void OnLostFocus(EventArgs e) {
			HtmlButtonViewInfo.OnLostFocus();
			base.OnLostFocus(e);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			// Mouse events are converted to DXMouseEventArgs before the view info routes them to
			// the template and before base handlers see them.
			var args = DXMouseEventArgs.GetMouseArgs(e);
			HtmlButtonViewInfo.OnMouseDown(args);
			base.OnMouseDown(args);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			var args = DXMouseEventArgs.GetMouseArgs(e);
			HtmlButtonViewInfo.OnMouseMove(args);
			base.OnMouseMove(e);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			var args = DXMouseEventArgs.GetMouseArgs(e);
			HtmlButtonViewInfo.OnMouseUp(args);
			base.OnMouseUp(args);
		}
		protected override void OnMouseLeave(EventArgs e) {
			// The base handler runs first, then the context clears its hover tracking.
			base.OnMouseLeave(e);
			HtmlButtonViewInfo.OnMouseLeave(e);
		}
		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			HtmlButtonViewInfo.OnMouseEnter(e);
		}
		protected bool IsPreview { get { return isPreviewCore; } }
		/// <summary>
		/// Part hooks with no-op defaults. FindParts fills the parts map each time a root element
		/// is built, and CalcPartsVisibility runs before every measure or layout of the template.
		/// </summary>
		protected virtual void FindParts(Dictionary<object, DxHtmlElement> parts, DxHtmlRootElement root) { }
		protected virtual void CalcPartsVisibility(Dictionary<object, DxHtmlElement> parts) { }
		protected virtual Rectangle CalcPartBounds(Dictionary<object, DxHtmlElement> parts, object partKey) { return Rectangle.Empty; }
		/// <summary>
		/// The "Text" field always resolves to the control's Text. In preview any other field shows
		/// as "{field}", and otherwise a derived button must handle its own fields or the call
		/// throws NotSupportedException.
		/// </summary>
		protected virtual string GetPartText(string partName, DxHtmlElementBase element) {
			if(partName == "Text") return Text;
			if(IsPreview) return "{" + partName + "}";
			throw new NotSupportedException();
		}
		/// <summary>
		/// Outside preview every field image request throws unless a derived button overrides this
		/// method.
		/// </summary>
		protected virtual object GetPartImage(string partName, ObjectState state, DxHtmlElementBase element) {
			if(IsPreview) return null;
			throw new NotSupportedException();
		}
		/// <summary>
		/// Each hook returns true to mark the mouse event as handled; the context sets Handled from
		/// that result.
		/// </summary>
		protected internal virtual bool OnGotFocus(Dictionary<object, DxHtmlElement> parts, DxHtmlRootElement root) { return false; }
		protected internal virtual bool OnLostFocus(Dictionary<object, DxHtmlElement> parts, DxHtmlRootElement root) { return false; }
		protected internal virtual bool OnPartLoad(DxHtmlElementEventArgs e) { return false; }
		protected internal virtual bool OnPartClick(DxHtmlElementMouseEventArgs args) { return false; }
		protected internal virtual bool OnPartDoubleClick(DxHtmlElementMouseEventArgs args) { return false; }
		protected internal virtual bool OnPartMouseDown(DxHtmlElementMouseEventArgs args) { return false; }
		protected internal virtual bool OnPartMouseUp(DxHtmlElementMouseEventArgs args) { return false; }
		protected internal virtual bool OnPartMouseMove(DxHtmlElementMouseEventArgs args) { return false; }
		protected internal virtual bool OnPartMouseOut(DxHtmlElementMouseEventArgs args) { return false; }
		protected internal virtual bool OnPartMouseOver(DxHtmlElementMouseEventArgs args) { return false; }
		protected internal virtual bool OnPartSetCursor(DxHtmlElementBase element) { return false; }
		/// <summary>
		/// Restyles the whole root element, since view-info style invalidation covers the entire
		/// tree.
		/// </summary>
		protected void InvalidatePart(object part) {
			HtmlButtonBaseViewInfo vi = (HtmlButtonBaseViewInfo)ViewInfo;
			if(vi != null)
				vi.UpdateRootElementStyle();
		}
		protected void InvalidatePartText(object part) {
			HtmlButtonBaseViewInfo vi = (HtmlButtonBaseViewInfo)ViewInfo;
			if(vi != null)
				vi.InvalidatePartText(part);
		}
		protected void UpdatePartVisibility(object part) {
			HtmlButtonBaseViewInfo vi = (HtmlButtonBaseViewInfo)ViewInfo;
			if(vi != null)
				vi.InvalidatePartVisibility();
		}
		/// <summary>
		/// Applies update to the element registered under part and does nothing if either is
		/// missing. A layout change takes priority over a plain repaint, and invalidateControl is
		/// passed on to it.
		/// </summary>
		protected void UpdatePart(object part, Action<DxHtmlElement> update, bool invalidateControl = false, bool performLayoutChanged = false) {
			HtmlButtonBaseViewInfo vi = (HtmlButtonBaseViewInfo)ViewInfo;
			if(vi != null && update != null) {
				vi.UpdatePart(part, update);
				if(performLayoutChanged)
					LayoutChangedCore(invalidateControl);
				else if(invalidateControl)
					Invalidate();
			}
		}
		/// <summary>
		/// Content-serialized so the template's own properties are written to designer code; the
		/// private setter leaves the instance from CreateHtmlTemplate in place for the control's
		/// lifetime.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DXCategory("Layout"), Editor("CYMENEX.XtraEditors.Design.HtmlContentEditor, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(UITypeEditor))]
		public HtmlTemplate HtmlTemplate { get; private set;  }
		protected bool ShouldSerializeHtmlTemplate() { return HtmlTemplate.ShouldSerialize(); }
		/// <summary>
		/// Resetting to empty strings makes GetActualTemplate and GetActualStyles fall back to the
		/// embedded defaults.
		/// </summary>
		protected void ResetHtmlTemplate() { HtmlTemplate.Set(string.Empty, string.Empty); }
		/// <summary>
		/// Drops the cached root element and parts so the next measure rebuilds them from the new
		/// markup; the layout pass is skipped while the control is loading, but size adjustment
		/// still runs.
		/// </summary>
		protected void OnHtmlTemplateChanged(object sender, PropertyChangedEventArgs e) {
			HtmlButtonBaseViewInfo vi = (HtmlButtonBaseViewInfo)ViewInfo;
			if(vi != null)
				vi.OnResetTemplate();
			if(!IsLoading)
				LayoutChanged();
			OnPropertiesChanged();
		}
		string DefaultTemplate {
			get { return defaultTemplateCore ?? (defaultTemplateCore = LoadDefaultTemplate()); }
		}
		string DefaultStyles {
			get { return defaultStyleCore ?? (defaultStyleCore = LoadDefaultStyles()); }
		}
		protected virtual string LoadDefaultTemplate() {
			return HtmlCssAssets.Load(typeof(HtmlButtonBase).Assembly, AssetsRoot + "HtmlButton.html");
		}
		protected virtual string LoadDefaultStyles() {
			return HtmlCssAssets.Load(typeof(HtmlButtonBase).Assembly, AssetsRoot + "HtmlButton.css");
		}
		/// <summary>
		/// Both null and empty mean no custom template, and in that case the cached default asset
		/// is used; GetActualStyles follows the same rule.
		/// </summary>
		protected virtual string GetActualTemplate() {
			if(!string.IsNullOrEmpty(HtmlTemplate.Template)) {
				return HtmlTemplate.Template;
			}
			return DefaultTemplate;
		}
		protected virtual string GetActualStyles() {
			if(!string.IsNullOrEmpty(HtmlTemplate.Styles)) {
				return HtmlTemplate.Styles;
			}
			return DefaultStyles;
		}
		string ISupportDefaultDxHtmlContent.DefaultTemplate { get { return DefaultTemplate; } }
		string ISupportDefaultDxHtmlContent.DefaultStyles { get { return DefaultStyles; } }
		/// <summary>
		/// Created once on first use and shared by all later template builds and input routing.
		/// </summary>
		protected DxHtmlContext Context {
			get { return contextCore ?? (contextCore = CreateContext()); }
		}
		protected virtual DxHtmlContext CreateContext() {
			return new HtmlButtonBaseContext(this);
		}
		protected override BaseControlPainter CreatePainter() {
			return new HtmlButtonBasePainter();
		}
		protected override BaseStyleControlViewInfo CreateViewInfo() {
			return new HtmlButtonBaseViewInfo(this);
		}
		/// <summary>
		/// Copies the control's padding and caption into the editor-button info that the
		/// &lt;dx-simple-button&gt; element paints.
		/// </summary>
		protected internal virtual void UpdateFromOwner(EditorButtonObjectInfoArgs buttonInfo) {
			buttonInfo.Padding = Padding;
			buttonInfo.Button.Caption = Text;
		}
		/// <summary>
		/// Finds the nearest container that has an active control, walking up through parent
		/// containers, and validates it. The click fires if validation passes, or if the container
		/// allows focus change on failure (AutoValidate.EnableAllowFocusChange). A control that
		/// cannot be selected never clicks.
		/// </summary>
		protected void PerformClickCore() {
			if(CanSelect) {
				bool submitEdit = true;
				ContainerControl baseCtrl = GetContainerControl() as ContainerControl;
				if(baseCtrl != null) {
					while(baseCtrl.ActiveControl == null) {
						Control parent = baseCtrl.Parent;
						if(parent == null)
							break;
						ContainerControl tempCont = parent.GetContainerControl() as ContainerControl;
						if(tempCont != null) {
							baseCtrl = tempCont;
						}
						else
							break;
					}
					submitEdit = baseCtrl.Validate(true) || baseCtrl.AutoValidate == AutoValidate.EnableAllowFocusChange;
				}
				if(submitEdit)
					OnClick(EventArgs.Empty);
			}
		}
		ICustomDxHtmlPreview ISupportCustomDxHtmlPreview.CreatePreview() {
			return CreateHtmlEditorPreview();
		}
		protected virtual ICustomDxHtmlPreview CreateHtmlEditorPreview() {
			return null;
		}
		/// <summary>
		/// Reading this property switches the control into preview mode, which changes how
		/// GetPartText and GetPartImage behave.
		/// </summary>
		Control ICustomDxHtmlPreview.Control {
			get {
				isPreviewCore = true;
				return this;
			}
		}
		void ICustomDxHtmlPreview.UpdatePreview(HtmlTemplate template) {
			HtmlTemplate.Assign(template);
		}
		string[] IDxHtmlDesignerDataProvider.GetFields() {
			return GetFields();
		}
		object IDxHtmlDesignerDataProvider.GetHtmlImages() {
			return GetHtmlImages();
		}
		/// <summary>
		/// Field names offered to the template designer; "Text" matches the single field that
		/// GetPartText resolves outside preview.
		/// </summary>
		protected virtual string[] GetFields() {
			return new string[] { "Text" };
		}
		protected virtual object GetHtmlImages() {
			return null;
		}
		/// <summary>
		/// Keeps the built root element and a map from part keys to template elements, both cleared
		/// together by OnResetTemplate. It also serves as the IDxHtmlClient that supplies field
		/// values and images to the tree.
		/// </summary>
		protected class HtmlButtonBaseViewInfo : BaseStyleControlViewInfo, IDxHtmlClient {
			/// <summary>
			/// One parser shared by every button; the style sheet is re-parsed each time a root
			/// element is built.
			/// </summary>
			static readonly CssParser customParser = new CssParser();
			DxHtmlRootElement rootElement;
			readonly Dictionary<object, DxHtmlElement> parts = new Dictionary<object, DxHtmlElement>();
			/// <summary>
			/// Combined with hover and focus in UpdateObjectState to add the Pressed state.
			/// </summary>
			protected bool IsPressed, IsKeyPressed;
			public HtmlButtonBaseViewInfo(HtmlButtonBase owner)
				: base(owner) {
			}
			public override void Dispose() {
				OnResetTemplate();
				base.Dispose();
			}
			protected internal void OnResetTemplate() {
				rootElement = null;
				if(parts != null)
					parts.Clear();
			}
			public DxHtmlRootElement RootElement {
				get {
					return rootElement;
				}
			}
			HtmlButtonBase Button {
				get { return Owner as HtmlButtonBase; }
			}
			DxHtmlRootElement IDxHtmlClient.Element {
				get { return rootElement; }
			}
			/// <summary>
			/// Only field-bound images are resolved, through the button and the current state;
			/// plain image ids yield null.
			/// </summary>
			object IDxHtmlClient.GetImage(string imageIdOrFieldName, bool field, DxHtmlElementBase element) {
				if(!field)
					return null;
				return Button.GetPartImage(imageIdOrFieldName, State, element);
			}
			/// <summary>
			/// Display value and raw value both come from GetPartText, so fields are always exposed
			/// as strings.
			/// </summary>
			string IDxHtmlClient.GetDisplayValue(string fieldName, DxHtmlElementBase element) {
				return Button.GetPartText(fieldName, element);
			}
			object IDxHtmlClient.GetValue(string fieldName, DxHtmlElementBase element) {
				return Button.GetPartText(fieldName, element);
			}
			/// <summary>
			/// Measures with unlimited width by default. Auto height instead limits the width to
			/// the current control width; for example a width of 120 lets the text wrap within 120.
			/// An unbounded measured width is replaced by the current bounds width.
			/// </summary>
			public override Size CalcBestFit(Graphics g) {
				Size d = new Size(Button == null ? Bounds.Width : Button.Width, 0);
				int realWidth = int.MaxValue;
				if(Button != null) {
					if(Button.AutoSizeInLayoutControl || Button.IsAutoWidth)
						realWidth = int.MaxValue;
					if(Button.IsAutoHeight)
						realWidth = d.Width;
				}
				return CalcRootElementBestFit(GInfo.Cache, new Size(realWidth, 0));
			}
			/// <summary>
			/// In auto-height mode the layout uses the given size; otherwise it falls back to an
			/// unlimited best fit.
			/// </summary>
			public virtual Size CalcBestFit(Graphics g, Size desiredSize) {
				if(Button != null && Button.IsAutoHeight) {
					return CalcRootElement(GInfo.Cache, desiredSize);
				}
				return CalcRootElementBestFit(GInfo.Cache, new Size(int.MaxValue, 0));
			}
			/// <summary>
			/// Every client-rect pass lays the template out to the full bounds, which builds the
			/// root element before the first paint.
			/// </summary>
			protected override void CalcClientRect(Rectangle bounds) {
				base.CalcClientRect(bounds);
				CalcRootElement(GInfo.Cache, bounds.Size);
			}
			/// <summary>
			/// Design mode forces Normal and drops focus highlighting, and a disabled control is
			/// always Disabled. Otherwise Hot means the mouse is over the bounds, and Pressed needs
			/// a mouse press while hot or a key press while focused. Example: focused and hovered
			/// but not pressed gives Selected|Hot. Returns whether the state changed.
			/// </summary>
			protected override bool UpdateObjectState() {
				ObjectState res = State, newState = ObjectState.Normal;
				Focused = OwnerControl.Focused;
				if(Focused) {
					newState = ObjectState.Selected;
				}
				if(OwnerControl.IsDesignMode) {
					newState = ObjectState.Normal;
				}
				else if(OwnerControl.Enabled) {
					bool isHot = Bounds.Contains(MousePosition);
					if(isHot)
						newState |= ObjectState.Hot;
					if(IsPressed && isHot) {
						newState |= ObjectState.Pressed;
					}
					if(IsKeyPressed && Focused) {
						newState |= ObjectState.Pressed;
					}
				}
				else
					newState = ObjectState.Disabled;
				this.State = newState;
				return res != newState;
			}
			protected override AppearanceDefault CreateDefaultAppearance() {
				return new AppearanceDefault(GetForeColor(), Color.Empty, GetDefaultFont());
			}
			/// <summary>
			/// Uses the skin button element's fore color for the current state, or the system
			/// control-text color if the skin lacks that element.
			/// </summary>
			protected virtual Color GetForeColor() {
				SkinElement skin = CommonSkins.GetSkin(LookAndFeel)[CommonSkins.SkinButton];
				if(skin != null) return skin.GetForeColor(State, false);
				return GetSystemColor(SystemColors.ControlText);
			}
			/// <summary>
			/// Builds the root element if needed, refreshes part visibility, then measures with the
			/// paint font and fore color without changing layout state.
			/// </summary>
			Size CalcRootElementBestFit(GraphicsCache cache, Size size) {
				rootElement = rootElement ?? CreateRootElement();
				using(var wrapper = CreateGraphicsCacheWrapper(cache)) {
					Button.CalcPartsVisibility(parts);
					Size res = RootElement.ViewInfo.CalcBestSize(wrapper, System.Drawing.Point.Empty, size, PaintAppearance.GetFont(), PaintAppearance.GetForeColor(), DxHtmlLayoutChangeActions.None);
					if(res.Width == int.MaxValue)
						res.Width = Bounds.Width;
					return res;
				}
			}
			/// <summary>
			/// Full layout pass that also syncs the element's Disabled flag with the button before
			/// calculating.
			/// </summary>
			Size CalcRootElement(GraphicsCache cache, Size size) {
				rootElement = rootElement ?? CreateRootElement();
				using(var wrapper = CreateGraphicsCacheWrapper(cache)) {
					rootElement.Disabled = !Button.Enabled;
					Button.CalcPartsVisibility(parts);
					return RootElement.Calc(wrapper, System.Drawing.Point.Empty, size, PaintAppearance.GetFont(), PaintAppearance.GetForeColor());
				}
			}
			/// <summary>
			/// Same as the overload above, but reuses a wrapper the caller already owns, as during
			/// painting.
			/// </summary>
			Size CalcRootElement(GraphicsCacheDxHtmlWrapper cache, Size size) {
				rootElement = rootElement ?? CreateRootElement();
				rootElement.Disabled = !Button.Enabled;
				Button.CalcPartsVisibility(parts);
				return RootElement.Calc(cache, System.Drawing.Point.Empty, size, PaintAppearance.GetFont(), PaintAppearance.GetForeColor());
			}
			protected internal virtual DXSimpleButtonGraphicsCache CreateGraphicsCacheWrapper(GraphicsCache cache) {
				return new DXSimpleButtonGraphicsCache(this, cache);
			}
			/// <summary>
			/// Styles are parsed first because the context needs the style sheet to build the tree;
			/// FindParts runs last, on the finished tree.
			/// </summary>
			private DxHtmlRootElement CreateRootElement() {
				CssStyleSheet styleSheet = customParser.Parse(Button.GetActualStyles());
				DxHtmlRootElement rootElement = Button.Context.Get(Button.GetActualTemplate(), styleSheet, this);
				Button.FindParts(parts, rootElement);
				return rootElement;
			}
			protected internal void SetRootElementEnabled(bool enabled) {
				if(RootElement != null)
					RootElement.Disabled = !enabled;
			}
			protected internal void UpdateRootElementTexts() {
				RootElement?.Invalidate(DxHtmlLayoutChangeActions.Content);
			}
			protected internal void UpdateRootElementStyle() {
				RootElement?.Invalidate(DxHtmlLayoutChangeActions.Style);
			}
			protected internal void InvalidatePart(object part) {
				RootElement?.Invalidate(DxHtmlLayoutChangeActions.Style);
			}
			protected internal void InvalidatePartText(object part) {
				RootElement?.Invalidate(DxHtmlLayoutChangeActions.Content);
			}
			protected internal void InvalidatePartVisibility() {
				Button.CalcPartsVisibility(parts);
			}
			/// <summary>
			/// Missing keys, null elements and a null update are all ignored silently.
			/// </summary>
			protected internal void UpdatePart(object part, Action<DxHtmlElement> update) {
				DxHtmlElement el;
				if(part != null && parts.TryGetValue(part, out el) && el != null && update != null)
					update(el);
			}
			/// <summary>
			/// The context is notified before the button hook on focus gain, and after it on focus
			/// loss, so button hooks always see the template in its focused state.
			/// </summary>
			internal void OnGotFocus() {
				Button.Context.OnGotFocus(RootElement);
				Button.OnGotFocus(parts, RootElement);
			}
			internal void OnLostFocus() {
				Button.OnLostFocus(parts, RootElement);
				Button.Context.OnLostFocus(RootElement);
			}
			internal void OnMouseDown(MouseEventArgs e) {
				Button.Context.OnMouseDown(RootElement, e);
			}
			internal void OnMouseMove(MouseEventArgs e) {
				Button.Context.OnMouseMove(RootElement, e);
			}
			internal void OnMouseUp(MouseEventArgs e) {
				Button.Context.OnMouseUp(RootElement, e);
			}
			internal void OnMouseLeave(EventArgs e) {
				Button.Context.OnMouseLeave();
			}
			/// <summary>
			/// Hover state is computed during paint in UpdateObjectState, so entering only needs a
			/// repaint.
			/// </summary>
			internal void OnMouseEnter(EventArgs e) {
				Button.Invalidate();
			}
			/// <summary>
			/// Recalculates only when the laid-out width differs from the paint bounds, so a
			/// height-only change keeps the old layout. It requires RootElement to have been built
			/// by an earlier layout.
			/// </summary>
			protected internal virtual void CheckCalculateHtmlTemplate(GraphicsCacheDxHtmlWrapper cache, Rectangle bounds) {
				if(RootElement.ViewInfo.Bounds.Width != bounds.Width)
					CalcRootElement(cache, bounds.Size);
			}
		}
		/// <summary>
		/// The border and the focus rectangle are suppressed because the template draws the whole
		/// button.
		/// </summary>
		protected class HtmlButtonBasePainter : BaseControlPainter {
			protected override bool IsDrawBorderLast(ControlGraphicsInfoArgs info) {
				return false;
			}
			protected override void DrawBorder(ControlGraphicsInfoArgs info) {
			}
			protected override void DrawFocusRect(ControlGraphicsInfoArgs info) {
			}
			/// <summary>
			/// Relayouts if the width changed, then draws the tree through a wrapper that is
			/// disposed after each paint.
			/// </summary>
			protected override void DrawContent(ControlGraphicsInfoArgs info) {
				var vi = info.ViewInfo as HtmlButtonBaseViewInfo;
				using(DXSimpleButtonGraphicsCache wrapper = vi.CreateGraphicsCacheWrapper(info.Cache)) {
					vi.CheckCalculateHtmlTemplate(wrapper, info.Bounds);
					vi.RootElement.Draw(wrapper);
				}
			}
		}
		/// <summary>
		/// Routes template element events to the owning button's part hooks, and supplies the
		/// sender, skin provider, container and RTL setting for the tree.
		/// </summary>
		protected class HtmlButtonBaseContext : DxHtmlContext {
			readonly HtmlButtonBase button;
			public HtmlButtonBaseContext(HtmlButtonBase button) {
				this.button = button;
			}
			sealed protected override object SenderCore { get { return button; } }
			public sealed override CYMENEX.Skins.ISkinProvider SkinProvider { get { return button.LookAndFeel; } }
			sealed protected override object GetContainerCore() { return DxHtmlBinderHelper.FindContainer(button); }
			protected override void RaiseBlurCore(DxHtmlElementEventArgs e) {
			}
			protected override void RaiseFocusCore(DxHtmlElementEventArgs e) {
			}
			protected override void RaiseLoadCore(DxHtmlElementEventArgs e) {
				button.OnPartLoad(e);
			}
			protected override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs e) {
				var ev = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
				if(button.OnPartClick(e))
					ev.Handled = true;
			}
			protected override void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs e) {
				var ev = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
				if(button.OnPartDoubleClick(e))
					ev.Handled = true;
			}
			protected override void RaiseMouseDownCore(DxHtmlElementMouseEventArgs e) {
				var ev = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
				if(button.OnPartMouseDown(e))
					ev.Handled = true;
			}
			protected override void RaiseMouseUpCore(DxHtmlElementMouseEventArgs e) {
				var ev = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
				if(button.OnPartMouseUp(e))
					ev.Handled = true;
			}
			protected override void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs e) {
				var ev = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
				if(button.OnPartMouseMove(e))
					ev.Handled = true;
			}
			protected override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs e) {
				var ev = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
				if(button.OnPartMouseOut(e))
					ev.Handled = true;
			}
			protected override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs e) {
				var ev = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
				if(button.OnPartMouseOver(e))
					ev.Handled = true;
			}
			protected override void SetCursor(DxHtmlElementBase element) {
				button.OnPartSetCursor(element);
			}
			/// <summary>
			/// Marking the view info as not ready and invalidating makes the next paint run layout
			/// again after any change in the tree.
			/// </summary>
			protected override void OnInvalidatedCallback(DxHtmlRootElement root) {
				button.ViewInfo.IsReady = false;
				button.Invalidate();
			}
			public override bool GetRightToLeft() {
				return button.IsRightToLeft();
			}
		}
		/// <summary>
		/// Gives custom template elements such as DXSimpleButton access to the button's appearance,
		/// look-and-feel, bounds and state during measure and draw.
		/// </summary>
		protected class DXSimpleButtonGraphicsCache : GraphicsCacheDxHtmlWrapper {
			readonly HtmlButtonBaseViewInfo viewInfo;
			public DXSimpleButtonGraphicsCache(HtmlButtonBaseViewInfo viewInfo, GraphicsCache cache)
				: base(cache, viewInfo.LookAndFeel) {
				this.viewInfo = viewInfo;
			}
			public HtmlButtonBase Button { get { return viewInfo.OwnerControl as HtmlButtonBase; } }
			public AppearanceObject Appearance { get { return viewInfo.PaintAppearance; } }
			public UserLookAndFeel LookAndFeel { get { return viewInfo.LookAndFeel; } }
			public bool RightToLeft { get { return viewInfo.RightToLeft; } }
			public Rectangle Bounds { get { return viewInfo.Bounds; } }
			public ObjectState State { get { return viewInfo.State; } }
		}
		/// <summary>
		/// Paints a skinned editor button inside the template. The painter and button info are
		/// created on the first measure and reused, so drawing requires a prior measure, and both
		/// calls require the cache to be a DXSimpleButtonGraphicsCache.
		/// </summary>
		sealed class DXSimpleButton : DxHtmlComponent {
			EditorButtonPainter buttonPainter;
			EditorButtonObjectInfoArgs buttonInfo;
			protected override Size CalcContentCore(IDxHtmlGraphicsCache cache, DxHtmlElementCalculationArgs e, DxHtmlCustomElementInfo info) {
				DXSimpleButtonGraphicsCache dcache = cache as DXSimpleButtonGraphicsCache;
				buttonPainter = buttonPainter ?? EditorButtonHelper.GetPainter(BorderStyles.Default, dcache.LookAndFeel);
				buttonInfo = buttonInfo ?? CreateButtonInfo(CreateButton(), dcache.Appearance);
				return buttonPainter.CalcObjectMinBounds(UpdateButton(dcache, buttonInfo)).Size;
			}
			protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
				DXSimpleButtonGraphicsCache dcache = cache as DXSimpleButtonGraphicsCache;
				buttonPainter.DrawObject(UpdateButton(dcache, buttonInfo));
				return true;
			}
			private EditorButton CreateButton() {
				EditorButton editorButton = new EditorButton();
				editorButton.AllowAppearanceCombine = false;
				editorButton.Kind = ButtonPredefines.Glyph;
				return editorButton;
			}
			private EditorButtonObjectInfoArgs CreateButtonInfo(EditorButton editorButton, AppearanceObject appearance) {
				EditorButtonObjectInfoArgs args = new EditorButtonObjectInfoArgs(editorButton, appearance);
				args.DrawBorder = true;
				args.FillBackground = true;
				args.BuiltIn = false;
				args.DrawFocusRectangle = false;
				return args;
			}
			/// <summary>
			/// Refreshes the reused info from the cache on every call. UpdateFromOwner supplies
			/// caption and padding, and the appearance is assigned before UpdateButtonAppearance so
			/// the derived button colors follow the current paint appearance.
			/// </summary>
			private EditorButtonObjectInfoArgs UpdateButton(DXSimpleButtonGraphicsCache cache, EditorButtonObjectInfoArgs buttonInfo) {
				EditorButton button = buttonInfo.Button;
				buttonInfo.LookAndFeel = cache.LookAndFeel;
				buttonInfo.RightToLeft = cache.RightToLeft;
				buttonInfo.Bounds = cache.Bounds;
				cache.Button.UpdateFromOwner(buttonInfo);
				button.Appearance.Assign(cache.Appearance);
				buttonInfo.BackAppearance = cache.Appearance;
				buttonInfo.UpdateButtonAppearance();
				buttonInfo.State = cache.State;
				buttonInfo.Cache = cache.GraphicsCache;
				return buttonInfo;
			}
		}
		/// <summary>
		/// Designer smart-tag action that opens the value editor for the HtmlTemplate property; it
		/// does nothing when the component has no designer.
		/// </summary>
		public class HtmlButtonActions: ControlActions {
			public void HtmlTemplate(IComponent component) {
				IDesigner designer = GetDesigner(component);
				if(designer == null)
					return;
				EditorContextHelper.EditValue(designer, component, "HtmlTemplate");
			}
		}
	}
}
