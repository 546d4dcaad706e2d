/*
 * Holds the settings of the HTML-templated lookup editor and builds the painter and view info that
 * turn an HTML/CSS template into its visuals. On layout, the view info parses the user's
 * HtmlTemplate, or the embedded default assets when it is empty, into a cached root element. It
 * then asks this item to register the named parts, set their visibility and size classes, and
 * compute their layout. The border part supplies the border and client rectangles, and the editBox
 * part places the text box. A template change clears the cached root so the next layout rebuilds
 * it, and element events come back through the shared DxHtmlContext to the OnPart hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.XtraEditors.HtmlEditors;
using CYMENEX.XtraEditors.LookAndFeel;
using CYMENEX.Utils.Internal;
using CYMENEX.XtraEditors.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraEditors.TextEditController;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.Internal;
using System.Windows.Forms;
using CYMENEX.Utils.Win.Hook;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using System.Drawing.Design;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Internal {
	partial class HtmlLookUpBase {

		/// <summary>
		/// The repository item owns all state the view info reads: labels, size, tooltip settings,
		/// template, the lazily created context, and the cached part elements. The part element
		/// fields are overwritten by whichever root element last ran FindParts.
		/// </summary>
		public class HtmlLookUpBaseProperties : RepositoryItemLookUpEdit, ISupportDefaultDxHtmlContent {

			string sHeaderLabel;
			string sFooterLabel;
			string sPlaceholder;

			HtmlTextBoxBase.EditSize editorSizeTypeCore;

			HtmlTextBoxBase.EditToolTipAnchor warningToolTipAnchorCore;
			/// <summary>
			/// Null means the location was never set; the getter then reports BottomCenter, and
			/// ShouldSerializeWarningToolTipLocation returns false.
			/// </summary>
			ToolTipLocation? warningToolTipLocationCore;


			#region Constructors

			/// <summary>
			/// Null text starts empty rather than inheriting the base value. The template object is
			/// created once here, and its change event drives a template reset, so Dispose must
			/// unsubscribe.
			/// </summary>
			public HtmlLookUpBaseProperties() : base() {
				fNullText = string.Empty;
				HtmlTemplate = new HtmlTemplate();
				HtmlTemplate.PropertyChanged += OnHtmlTemplateChanged;
			}


			/// <summary>
			/// Removing the handler stops the template object from holding a reference back to this
			/// item through its event.
			/// </summary>
			protected override void Dispose(bool disposing) {
				if(HtmlTemplate != null)
					HtmlTemplate.PropertyChanged -= OnHtmlTemplateChanged;
				base.Dispose(disposing);
			}
			/// <summary>
			/// Eleven matches the value that the editor's DropDownRowsCount attribute and fallback
			/// report.
			/// </summary>
			protected override int SetDefaultDropDownRows() {
				return 11;
			}

			#endregion Constructors

			public override BaseEdit CreateEditor() {
				return new HtmlLookUpBase();
			}

			/// <summary>
			/// A null tag falls back to this item, so mask text input is always tagged with
			/// something.
			/// </summary>
			protected internal override object GetCustomMaskTextInputTag(object tag) {
				return tag ?? this;
			}

			/// <summary>
			/// Left empty so no editor button is created; the drop-down opens from the template's
			/// dropDownIcon part instead.
			/// </summary>
			public override void CreateDefaultButton() { }

			#region Create ViewInfo && Painter

			public override BaseEditPainter CreatePainter() {
				return new HtmlLookUpBasePainter();
			}

			public override BaseEditViewInfo CreateViewInfo() {
				return new HtmlLookUpBaseViewInfo(this);
			}

			/// <summary>
			/// Draws the whole editor through the HTML root element during the border step. The
			/// background, text box area, focus rectangle, context image and error icon steps are
			/// emptied, so no skin painting competes with the template.
			/// </summary>
			protected class HtmlLookUpBasePainter : TextEditPainter {
				/// <summary>
				/// Returning false makes the border, which here is the entire HTML tree, draw
				/// before the later steps rather than over them.
				/// </summary>
				protected override bool IsDrawBorderLast(ControlGraphicsInfoArgs info) {
					return false;
				}
				protected override void DrawBorder(ControlGraphicsInfoArgs info) {
					// This relies on layout having run CalcRootInfo first, because RootElement
					// stays null until then.
					var viewInfo = info.ViewInfo as HtmlLookUpBaseViewInfo;
					using(var wrapper = new GraphicsCacheDxHtmlWrapper(info.Cache, viewInfo.LookAndFeel))
						viewInfo.RootElement.Draw(wrapper);
				}
				protected override void DrawBackgroundCore(ControlGraphicsInfoArgs info) { }
				protected override void DrawTextBoxArea(ControlGraphicsInfoArgs info) { }
				protected override void DrawFocusRect(ControlGraphicsInfoArgs info) { }
				protected override void DrawContextImage(ControlGraphicsInfoArgs info) { }
				protected override void DrawErrorIcon(ControlGraphicsInfoArgs info) { }
			}

			/// <summary>
			/// Bridges the lookup view info and the HTML engine. It owns the root element built
			/// from the template and a map from the item's static part keys to elements, and it
			/// answers the engine's field and image requests from the item.
			/// </summary>
			protected internal class HtmlLookUpBaseViewInfo : LookUpEditViewInfo, IDxHtmlClient {
				static readonly CssParser customParser = new CssParser();
				DxHtmlRootElement rootElement;
				/// <summary>
				/// Keyed by the static part objects of the properties class and filled by
				/// FindParts. A key maps to null when the template has no element with that id.
				/// </summary>
				readonly Dictionary<object, DxHtmlElement> parts = new Dictionary<object, DxHtmlElement>();

				public HtmlLookUpBaseViewInfo(HtmlLookUpBaseProperties item) : base(item) { }

				public override void Dispose() {
					OnResetTemplate();
					base.Dispose();
				}
				/// <summary>
				/// Dropping the root makes the next CalcRootInfo call CreateRootElement, so a
				/// changed template or style takes effect at the next layout.
				/// </summary>
				protected internal void OnResetTemplate() {
					rootElement = null;
					parts?.Clear();
				}
				protected internal override bool UseBackgroundSkinElement => false;
				protected internal override bool DrawBackgroundSkinElement => false;
				/// <summary>
				/// Null until the first layout, and again after each template reset.
				/// </summary>
				public DxHtmlRootElement RootElement => rootElement;
				HtmlLookUpBaseProperties Properties => Item as HtmlLookUpBaseProperties;

				#region IDxHtmlClient

				DxHtmlRootElement IDxHtmlClient.Element => rootElement;
				/// <summary>
				/// Only field bindings resolve to images; plain image ids return null. Field images
				/// come from GetPartImage, which serves only LeadingIcon and throws for other names
				/// outside preview mode.
				/// </summary>
				object IDxHtmlClient.GetImage(string imageIdOrFieldName, bool field, DxHtmlElementBase element) {
					if(!field)
						return default;
					return Properties.GetPartImage(imageIdOrFieldName, State);
				}
				/// <summary>
				/// Display and raw value requests resolve to the same label text. For example, a
				/// field named HeaderLabel shows HeaderLabel, or the advanced-mode label when
				/// HeaderLabel is null.
				/// </summary>
				string IDxHtmlClient.GetDisplayValue(string fieldName, DxHtmlElementBase element) {
					return Properties.GetPartText(fieldName);
				}
				object IDxHtmlClient.GetValue(string fieldName, DxHtmlElementBase element) {
					return Properties.GetPartText(fieldName);
				}
				#endregion IDxHtmlClient

				#region Overrides

				/// <summary>
				/// The template is laid out at the editor's width with zero height, so the root's
				/// computed height is the content's natural height. For example, a 200-pixel-wide
				/// editor gets whatever height its header, border and footer need at 200 pixels.
				/// </summary>
				protected override int CalcMinHeightCore(Graphics g) {
					GraphicsCache cache = GInfo.Cache;
					CalcRootInfo(cache, new Size(OwnerEdit?.Width ?? Bounds.Width, 0));
					return RootElement.Size.Height;
				}
				/// <summary>
				/// The leading icon bounds become the context image area, and the text box sits
				/// over the editBox element. The template is expected to define an editBox element,
				/// and the root must already be built.
				/// </summary>
				protected override Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds) {
					contextImageBounds = Properties.CalcPartBounds(parts, HtmlLookUpBaseProperties.leadingIcon);
					return parts[HtmlLookUpBaseProperties.editBox].AbsoluteBounds;
				}

				/// <summary>
				/// Builds or reuses the root and lays it out at the full bounds. The border
				/// element's box then becomes the border rectangle, and its client area, converted
				/// to absolute coordinates, becomes the client rectangle.
				/// </summary>
				protected override void CalcClientRect(Rectangle bounds) {
					CalcRootInfo(GInfo.Cache, bounds.Size);
					var border = parts[HtmlLookUpBaseProperties.border];
					fBorderRect = border.AbsoluteBounds;
					fClientRect = border.ViewInfo.GetAbsoluteRect(border.ViewInfo.ClientRectangle);
				}
				/// <summary>
				/// No separate focus rectangle is kept; the border element carries the focus state
				/// instead.
				/// </summary>
				protected override void CalcFocusRect(Rectangle bounds) {
					fFocusRect = Rectangle.Empty;
				}
				public override bool AllowDrawFocusRect { get => false; set { } }

				/// <summary>
				/// Bound text may depend on the value, so the content layout is invalidated.
				/// </summary>
				protected override void OnEditValueChanged() {
					base.OnEditValueChanged();
					UpdateRootElementTexts();
				}
				#endregion Overrides

				/// <summary>
				/// Reuses the cached root unless a template reset cleared it. Disabled state and
				/// part visibility are pushed before Calc so that the layout skips hidden parts.
				/// Font and fore color come from the paint appearance.
				/// </summary>
				private void CalcRootInfo(GraphicsCache cache, Size size) {
					rootElement = rootElement ?? CreateRootElement();
					using(var wrapper = new GraphicsCacheDxHtmlWrapper(cache, LookAndFeel)) {
						rootElement.Disabled = !Enabled;
						Properties.CalcPartsVisibility(parts, EditValue);
						RootElement.Calc(wrapper, Point.Empty, size, PaintAppearance.GetFont(), PaintAppearance.GetForeColor());
					}
				}
				/// <summary>
				/// Parses the actual styles and builds the root through the shared context, with
				/// this view info as the client for field and image lookups. It then lets the item
				/// register the named parts, which also applies the current size classes.
				/// </summary>
				private DxHtmlRootElement CreateRootElement() {
					var styleSheet = customParser.Parse(Properties.GetActualStyles());
					var rootElement = Properties.Context.Get(Properties.GetActualTemplate(), styleSheet, this);
					Properties.FindParts(parts, rootElement);
					return rootElement;
				}
				/// <summary>
				/// Before the first layout there is no root, and CalcRootInfo sets the disabled
				/// flag itself.
				/// </summary>
				protected internal void SetRootElementEnabled(bool enabled) {
					if(RootElement != null)
						RootElement.Disabled = !enabled;
				}
				/// <summary>
				/// The invalid flag lives on the root, so the template's styles can react to an
				/// error state.
				/// </summary>
				protected internal void SetInvalid(bool invalid) {
					if(RootElement != null)
						RootElement.Invalid = invalid;
				}
				/// <summary>
				/// Content invalidation re-measures text without rebuilding the tree; it does
				/// nothing while no root exists.
				/// </summary>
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
				/// <summary>
				/// Only the hidden flags are updated here; the next Calc lays out the result.
				/// </summary>
				protected internal void InvalidatePartVisibility(object editValue) {
					Properties.CalcPartsVisibility(parts, editValue);
				}
				/// <summary>
				/// Unknown keys, parts missing from the template, and a null callback are all
				/// silently ignored.
				/// </summary>
				protected internal void UpdatePart(object part, Action<DxHtmlElement> update) {
					if(part != null && parts.TryGetValue(part, out var element) && element != null && update != null)
						update(element);
				}
				protected internal Rectangle GetPartBounds(object part) {
					return Properties.CalcPartBounds(parts, part);
				}

				#region EditorCallbacks

				/// <summary>
				/// Focus is reported to the context before the border is marked focused;
				/// OnLostFocus reverses this order. The border key exists only after FindParts has
				/// run, so this assumes a built root.
				/// </summary>
				internal void OnGotFocus() {
					Properties.Context.OnGotFocus(RootElement);
					parts[HtmlLookUpBaseProperties.border]?.Focus(true);
				}

				internal void OnLostFocus() {
					parts[HtmlLookUpBaseProperties.border]?.Focus(false);
					Properties.Context.OnLostFocus(RootElement);
				}

				internal void OnMouseDown(DXMouseEventArgs e) {
					Properties.Context.OnMouseDown(RootElement, e);
				}

				internal void OnMouseMove(DXMouseEventArgs e) {
					Properties.Context.OnMouseMove(RootElement, e);
				}

				internal void OnMouseUp(DXMouseEventArgs e) {
					Properties.Context.OnMouseUp(RootElement, e);
				}

				internal void OnMouseLeave(EventArgs e) {
					Properties.Context.OnMouseLeave();
				}

				#endregion EditorCallbacks

			}

			#endregion Create ViewInfo && Painter

			/// <summary>
			/// Assigning an equal string returns early, so no properties change is raised and no
			/// relayout follows.
			/// </summary>
			[
			DefaultValue(null), Localizable(true), DXCategory("Appearance")
			]
			public string HeaderLabel {
				get => sHeaderLabel;
				set {
					if(HeaderLabel == value)
						return;
					sHeaderLabel = value;
					OnPropertiesChanged();
				}
			}

			[
			DefaultValue(null), Localizable(true), DXCategory("Appearance")
			]
			public string FooterLabel {
				get => sFooterLabel;
				set {
					if(FooterLabel == value)
						return;
					sFooterLabel = value;
					OnPropertiesChanged();
				}
			}

			[
			DefaultValue(null), Localizable(true), DXCategory("Appearance"),
			]
			public string Placeholder {
				get => sPlaceholder;
				set {
					if(Placeholder == value)
						return;
					sPlaceholder = value;
					OnPropertiesChanged();
				}
			}

			#region Hide

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
			public new ContextImageOptions ContextImageOptions => base.ContextImageOptions;

			/// <summary>
			/// Empty, not null, is the default set in the constructor. Only a non-empty null text
			/// is serialized, and reset restores empty.
			/// </summary>
			protected override bool ShouldSerializeNullText() => NullText != string.Empty;
			protected override void ResetNullText() => NullText = string.Empty;

			#endregion Hide

			#region EditorSize

			[DefaultValue(HtmlTextBoxBase.EditSize.Default)]
			public HtmlTextBoxBase.EditSize EditorSize {
				get => editorSizeTypeCore;
				set {
					if(editorSizeTypeCore == value)
						return;
					editorSizeTypeCore = value;
					OnEditorSizeChanged(value);
				}
			}

			/// <summary>
			/// Size changes restyle the cached part elements directly; no properties change is
			/// raised from here.
			/// </summary>
			protected virtual void OnEditorSizeChanged(HtmlTextBoxBase.EditSize value) {
				SetEditorSizeForParts(value);
			}

			#endregion EditorSize

			#region Tooltips

			/// <summary>
			/// Stored without change notification; it is read only when a leading icon tooltip is
			/// shown.
			/// </summary>
			protected internal HtmlTextBoxBase.EditToolTipAnchor WarningToolTipAnchor {
				get => warningToolTipAnchorCore;
				set { warningToolTipAnchorCore = value; }
			}

			protected internal ToolTipLocation WarningToolTipLocation {
				get => warningToolTipLocationCore ?? ToolTipLocation.BottomCenter;
				set {
					// The comparison uses the effective value. For example, setting BottomCenter
					// while the location is unset returns early and leaves it unserialized.
					if(WarningToolTipLocation == value)
						return;
					warningToolTipLocationCore = value;
					OnPropertiesChanged(new PropertyChangedEventArgs(nameof(WarningToolTipLocation)));
				}
			}
			protected internal bool ShouldSerializeWarningToolTipLocation() {
				return warningToolTipLocationCore.HasValue;
			}
			protected internal void ResetWarningToolTipLocation() {
				warningToolTipLocationCore = null;
			}
			#endregion Tooltips

			#region Parts

			/// <summary>
			/// Identity-only keys for the parts maps; each one is paired in FindParts with one
			/// element id in the template.
			/// </summary>
			protected static readonly object header = new object();
			protected static readonly object footer = new object();
			protected static readonly object border = new object();
			protected static readonly object editBox = new object();
			protected static readonly object leadingIcon = new object();
			protected static readonly object dropDownIcon = new object();

			/// <summary>
			/// Class names as written in the template, recorded before size suffixes are added, so
			/// repeated size changes replace the suffix rather than stacking it.
			/// </summary>
			string borderClassNameOriginal;
			string editBoxClassNameOriginal;
			string leadingIconClassNameOriginal;
			string dropDownIconClassNameOriginal;

			DxHtmlElement headerElement;
			DxHtmlElement borderElement;
			DxHtmlElement editBoxElement;
			DxHtmlElement leadingIconElement;
			DxHtmlElement dropDownIconElement;
			DxHtmlElement footerElement;

			/// <summary>
			/// Looks up each part by element id and stores it both in the view info's map and in
			/// this item's fields. A missing id stores null under its key.
			/// </summary>
			protected virtual void FindParts(Dictionary<object, DxHtmlElement> parts, DxHtmlRootElement element) {
				headerElement = parts[header] = element.FindElementById("header");
				borderElement = parts[border] = element.FindElementById("border");
				editBoxElement = parts[editBox] = element.FindElementById("editBox");
				leadingIconElement = parts[leadingIcon] = element.FindElementById("leadingIcon");
				dropDownIconElement = parts[dropDownIcon] = element.FindElementById("dropDownIcon");
				footerElement = parts[footer] = element.FindElementById("footer");

				// Must run before SetEditorSizeForParts, because the suffixes are appended to the
				// recorded originals.
				InitializePartsOriginalClassNames();
				SetEditorSizeForParts(EditorSize);
			}
			protected virtual void InitializePartsOriginalClassNames() {
				if(borderElement != null)
					borderClassNameOriginal = borderElement.ClassName;
				if(editBoxElement != null)
					editBoxClassNameOriginal = editBoxElement.ClassName;
				if(leadingIconElement != null)
					leadingIconClassNameOriginal = leadingIconElement.ClassName;
				if(dropDownIconElement != null)
					dropDownIconClassNameOriginal = dropDownIconElement.ClassName;
			}
			/// <summary>
			/// Appends one lowercase size suffix per part. For example, Default turns a border with
			/// class "box" into "box border-default". Header and footer get no size class.
			/// </summary>
			protected virtual void SetEditorSizeForParts(HtmlTextBoxBase.EditSize value) {
				string editorSizeTypeName = value.ToString().ToLowerInvariant();
				if(borderElement != null)
					borderElement.ClassName = borderClassNameOriginal + " border-" + editorSizeTypeName;
				if(editBoxElement != null)
					editBoxElement.ClassName = editBoxClassNameOriginal + " edit-box-" + editorSizeTypeName;
				if(leadingIconElement != null)
					leadingIconElement.ClassName = leadingIconClassNameOriginal + " leading-icon-" + editorSizeTypeName;
				if(dropDownIconElement != null)
					dropDownIconElement.ClassName = dropDownIconClassNameOriginal + " dropdown-icon-" + editorSizeTypeName;
			}
			/// <summary>
			/// The edit value is not read here; visibility depends only on the
			/// current property values.
			/// </summary>
			protected virtual void CalcPartsVisibility(Dictionary<object, DxHtmlElement> parts, object editValue) {
				SetPartHidden(parts, header, !IsHeaderVisible());
				SetPartHidden(parts, leadingIcon, !IsLeadingIconVisible());
				SetPartHidden(parts, dropDownIcon, !IsDropDownIconVisible());
				SetPartHidden(parts, footer, !IsFooterVisible());
			}
			/// <summary>
			/// Absent or null parts are skipped, so a template may leave out optional parts.
			/// </summary>
			static void SetPartHidden(Dictionary<object, DxHtmlElement> parts, object partKey, bool hidden) {
				if(parts.TryGetValue(partKey, out var element) && element != null)
					element.Hidden = hidden;
			}
			/// <summary>
			/// Only the border, leading icon and edit box report bounds; any other key, or a part
			/// missing from the template, yields an empty rectangle.
			/// </summary>
			protected virtual Rectangle CalcPartBounds(Dictionary<object, DxHtmlElement> parts, object partKey) {
				if((partKey == border || partKey == leadingIcon || partKey == editBox) && parts.TryGetValue(partKey, out var element) && element != null)
					return element.AbsoluteBounds;
				return Rectangle.Empty;
			}
			#endregion Parts

			#region Preview

			/// <summary>
			/// Only SetIsPreview sets this flag, and nothing clears it. In preview mode, unknown
			/// fields render as {name} and unknown images as null instead of throwing.
			/// </summary>
			protected bool IsPreview { get; private set; }
			protected internal void SetIsPreview() { IsPreview = true; }
			protected internal virtual string[] GetFields() {
				return new string[] { nameof(HeaderLabel), nameof(FooterLabel) };
			}
			protected internal virtual object GetHtmlImages() {
				return HtmlImages;
			}
			#endregion Preview

			#region Content

			/// <summary>
			/// For example, with HeaderLabel null and an advanced-mode label set, the header shows
			/// the advanced-mode label. Outside preview, a field other than the two labels throws.
			/// </summary>
			protected virtual string GetPartText(string partName) {
				if(partName == nameof(HeaderLabel))
					return HeaderLabel ?? AdvancedModeOptions.Label;
				if(partName == nameof(FooterLabel))
					return FooterLabel;
				if(IsPreview)
					return "{" + partName + "}";
				throw new NotSupportedException();
			}

			protected virtual object GetPartImage(string partName, CYMENEX.Utils.Drawing.ObjectState state) {
				if(partName == "LeadingIcon")
					return ContextImageOptions.GetImage(LookAndFeel, state);
				if(IsPreview)
					return null;
				throw new NotSupportedException();
			}

			/// <summary>
			/// Mirrors GetPartText's fallback, so the header is hidden only when both sources are
			/// empty.
			/// </summary>
			protected virtual bool IsHeaderVisible() {
				return !string.IsNullOrEmpty(HeaderLabel) || !string.IsNullOrEmpty(AdvancedModeOptions.Label);
			}
			protected virtual bool IsLeadingIconVisible() {
				return ContextImageOptions.HasImage;
			}
			/// <summary>
			/// The drop-down icon shows only while a data source is bound.
			/// </summary>
			protected virtual bool IsDropDownIconVisible() {
				return DataSource != null;
			}
			/// <summary>
			/// The footer also shows when MaxLength is positive, even without a footer label.
			/// </summary>
			protected virtual bool IsFooterVisible() {
				return !string.IsNullOrEmpty(FooterLabel) || MaxLength > 0;
			}

			#endregion Content

			#region Callbacks

			/// <summary>
			/// Matches the element itself or one whose ancestor carries the id, so a press on
			/// content nested inside the icon still counts.
			/// </summary>
			protected bool IsLeadingIcon(DxHtmlElementEventArgs args) {
				return args.ElementId == "leadingIcon" || args.ParentHasId("leadingIcon");
			}
			protected bool IsDropDownIcon(DxHtmlElementEventArgs args) {
				return args.ElementId == "dropDownIcon" || args.ParentHasId("dropDownIcon");
			}

			protected internal virtual bool OnPartLoad(DxHtmlElementEventArgs e) {
				return false;
			}
			protected internal virtual bool OnPartClick(DxHtmlElementMouseEventArgs args) {
				return false;
			}
			protected internal virtual bool OnPartDoubleClick(DxHtmlElementMouseEventArgs args) {
				return false;
			}
			/// <summary>
			/// Pressing the drop-down icon calls OnShowDropDown only while the popup is closed. A
			/// true result makes the context mark the mouse event handled.
			/// </summary>
			protected internal virtual bool OnPartMouseDown(DxHtmlElementMouseEventArgs args) {
				return IsDropDownIcon(args) && OwnerEdit != null && !OwnerEdit.IsPopupOpen && ((HtmlLookUpBase)OwnerEdit).OnShowDropDown();
			}
			protected internal virtual bool OnPartMouseUp(DxHtmlElementMouseEventArgs args) {
				return false;
			}
			protected internal virtual bool OnPartMouseMove(DxHtmlElementMouseEventArgs args) {
				return false;
			}
			protected internal virtual bool OnPartMouseOut(DxHtmlElementMouseEventArgs args) {
				return false;
			}
			/// <summary>
			/// Hovering the leading icon asks the editor whether it takes the tooltip; the base
			/// editor answers false.
			/// </summary>
			protected internal virtual bool OnPartMouseOver(DxHtmlElementMouseEventArgs args) {
				return IsLeadingIcon(args) && OwnerEdit != null && !OwnerEdit.IsPopupOpen && ((HtmlLookUpBase)OwnerEdit).QueryLeadingIconTooltip();
			}
			protected internal virtual bool OnPartSetCursor(DxHtmlElementBase element) {
				return false;
			}
			#endregion Callbacks

			#region Utils

			/// <summary>
			/// Returns an empty rectangle when no owner editor is attached or its view info is of
			/// another type.
			/// </summary>
			protected Rectangle GetPartBounds(object part) {
				var viewInfo = OwnerEdit?.ViewInfo as HtmlLookUpBaseViewInfo;
				if(viewInfo == null)
					return Rectangle.Empty;
				return viewInfo.GetPartBounds(part);
			}
			protected void InvalidatePart(object part) {
				var viewInfo = OwnerEdit?.ViewInfo as HtmlLookUpBaseViewInfo;
				viewInfo?.UpdateRootElementStyle();
			}
			protected void InvalidatePartText(object part) {
				var viewInfo = OwnerEdit?.ViewInfo as HtmlLookUpBaseViewInfo;
				viewInfo?.InvalidatePartText(part);
			}
			protected void UpdatePartVisibility(object editValue) {
				var viewInfo = OwnerEdit?.ViewInfo as HtmlLookUpBaseViewInfo;
				viewInfo?.InvalidatePartVisibility(editValue);
			}
			/// <summary>
			/// When performLayoutChanged is set, the editor relays out and invalidateControl is
			/// passed through; otherwise invalidateControl alone only repaints.
			/// </summary>
			protected void UpdatePart(object part, Action<DxHtmlElement> update, bool invalidateControl = false, bool performLayoutChanged = false) {
				var viewInfo = OwnerEdit?.ViewInfo as HtmlLookUpBaseViewInfo;
				if(viewInfo != null && update != null) {
					viewInfo.UpdatePart(part, update);
					if(performLayoutChanged)
						OwnerEdit.LayoutChangedCore(invalidateControl);
					else if(invalidateControl)
						OwnerEdit.Invalidate();
				}
			}

			/// <summary>
			/// The action runs only when the owner's controller is the HTML lookup controller;
			/// otherwise, or for a null action, nothing happens.
			/// </summary>
			protected void InvokeControllerAction(Action<TextEditController.TextEditController> action) {
				var controller = OwnerEdit?.EditController as HtmlLookUpBaseController;
				if(controller != null && action != null)
					action(controller);
			}


			/// <summary>
			/// The extra relayout and repaint happen only while the owner reports itself modified.
			/// </summary>
			protected internal override void RaiseModified(EventArgs e) {
				base.RaiseModified(e);
				if(OwnerEdit != null && OwnerEdit.IsModified)
					OwnerEdit.LayoutChangedCore(true);
			}

			/// <summary>
			/// The popup opens below the border element rather than below the full control height.
			/// For example, an editor at (10, 40) whose border ends at 32 opens its popup at (10,
			/// 72).
			/// </summary>
			protected internal virtual Point GetDropDownOrigin(Point editorLocation) {
				var border = GetPartBounds(HtmlLookUpBaseProperties.border);
				return new Point(editorLocation.X, editorLocation.Y + border.Bottom);
			}

			#endregion Utils

			#region Templates
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Editor("CYMENEX.XtraEditors.Design.HtmlContentEditor, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(UITypeEditor))]
			public HtmlTemplate HtmlTemplate { get; private set; }
			/// <summary>
			/// Serialization state comes from the template object itself. Reset empties both
			/// template and styles, so the embedded defaults apply again.
			/// </summary>
			protected internal bool ShouldSerializeHtmlTemplate() {
				return HtmlTemplate.ShouldSerialize();
			}
			protected internal void ResetHtmlTemplate() {
				HtmlTemplate.Set(string.Empty, string.Empty);
			}
			/// <summary>
			/// Clears the view info's cached root so the next layout rebuilds from the new
			/// template; the relayout is skipped while the item is loading.
			/// </summary>
			void OnHtmlTemplateChanged(object sender, PropertyChangedEventArgs e) {
				(OwnerEdit?.ViewInfo as HtmlLookUpBaseViewInfo)?.OnResetTemplate();
				if(!IsLoading)
					LayoutChanged();
			}
			#endregion Templates

			#region Default Templates

			const string AssetsRoot = "CYMENEX.XtraEditors.HtmlEditors.Assets.";

			/// <summary>
			/// Each asset is read from the assembly's embedded resources on first access and then
			/// cached per item.
			/// </summary>
			string defaultTemplateCore = default;
			string defaultStyleCore = default;

			internal string DefaultTemplate { get => defaultTemplateCore ?? (defaultTemplateCore = LoadDefaultTemplate()); }
			internal string DefaultStyles { get => defaultStyleCore ?? (defaultStyleCore = LoadDefaultStyles()); }
			protected virtual string LoadDefaultTemplate() {
				const string name = AssetsRoot + "HtmlLookUp.html";
				return HtmlCssAssets.Load(typeof(HtmlLookUpBase).Assembly, name);
			}
			protected virtual string LoadDefaultStyles() {
				const string name = AssetsRoot + "HtmlLookUp.css";
				return HtmlCssAssets.Load(typeof(HtmlLookUpBase).Assembly, name);
			}

			/// <summary>
			/// An empty user template falls back to the embedded default. Template and styles fall
			/// back independently, so custom markup can use the default CSS.
			/// </summary>
			protected virtual string GetActualTemplate() {
				if(!string.IsNullOrEmpty(HtmlTemplate.Template))
					return HtmlTemplate.Template;
				return DefaultTemplate;
			}
			protected virtual string GetActualStyles() {
				if(!string.IsNullOrEmpty(HtmlTemplate.Styles))
					return HtmlTemplate.Styles;
				return DefaultStyles;
			}

			string ISupportDefaultDxHtmlContent.DefaultTemplate => DefaultTemplate;
			string ISupportDefaultDxHtmlContent.DefaultStyles => DefaultStyles;

			#endregion Default Templates

			#region DxHtmlContext

			DxHtmlContext contextCore;
			/// <summary>
			/// Created on first access and kept for the item's lifetime; the view info routes input
			/// and builds the root element through it.
			/// </summary>
			protected DxHtmlContext Context { get => contextCore ?? (contextCore = CreateContext()); }

			protected virtual DxHtmlContext CreateContext() {
				return new HtmlLookUpContext(this);
			}

			/// <summary>
			/// Adapts the HTML engine's events to this item. Element events go to the OnPart hooks,
			/// focus and blur are ignored, and a hook returning true marks the underlying mouse
			/// event handled.
			/// </summary>
			protected class HtmlLookUpContext : DxHtmlContext {
				readonly HtmlLookUpBaseProperties properties;

				public HtmlLookUpContext(HtmlLookUpBaseProperties properties) : base() {
					this.properties = properties;
				}

				/// <summary>
				/// Element events report the repository item as their sender.
				/// </summary>
				protected sealed override object SenderCore {
					get {
						return properties;
					}
				}
				public sealed override ISkinProvider SkinProvider => properties.LookAndFeel;
				protected sealed override object GetContainerCore() {
					return DxHtmlBinderHelper.FindContainer(properties.OwnerEdit);
				}
				#region Raise methods
				protected override void RaiseBlurCore(DxHtmlElementEventArgs e) { }
				protected override void RaiseFocusCore(DxHtmlElementEventArgs e) { }
				protected override void RaiseLoadCore(DxHtmlElementEventArgs e) {
					properties.OnPartLoad(e);
				}
				/// <summary>
				/// Handled is set on the wrapper obtained from the engine's mouse arguments, so the
				/// editor's own mouse handling can see it.
				/// </summary>
				protected override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs e) {
					var args = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartClick(e))
						args.Handled = true;
				}
				protected override void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs e) {
					var args = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartDoubleClick(e))
						args.Handled = true;
				}
				protected override void RaiseMouseDownCore(DxHtmlElementMouseEventArgs e) {
					var args = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseDown(e))
						args.Handled = true;
				}
				protected override void RaiseMouseUpCore(DxHtmlElementMouseEventArgs e) {
					var args = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseUp(e))
						args.Handled = true;
				}
				protected override void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs e) {
					var args = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseMove(e))
						args.Handled = true;
				}
				protected override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs e) {
					var args = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseOut(e))
						args.Handled = true;
				}
				protected override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs e) {
					var args = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseOver(e))
						args.Handled = true;
				}
				protected override void SetCursor(DxHtmlElementBase element) {
					properties.OnPartSetCursor(element);
				}
				#endregion Raise methods
				/// <summary>
				/// Any root invalidation marks the editor's view info not ready and repaints it, so
				/// the next paint recalculates the layout.
				/// </summary>
				protected override void OnInvalidatedCallback(DxHtmlRootElement root) {
					var ownerEdit = properties.OwnerEdit;
					if(ownerEdit != null) {
#pragma warning disable DX0004 // LayoutChanged()
						if(ownerEdit.ViewInfo != null)
							ownerEdit.ViewInfo.IsReady = false;
						ownerEdit.Invalidate();
#pragma warning restore DX0004
					}
				}
				public override bool GetRightToLeft() {
					// Without an owner editor the layout is left-to-right.
					return properties.OwnerEdit?.IsRightToLeft() ?? false;
				}

			}

			#endregion DxHtmlContext
		}

		#region EditController

		/// <summary>
		/// Routes mouse input to the HTML tree before the base text controller handles it, except
		/// on leave, where the base runs first. Its painter leaves the background and focus
		/// rectangle undrawn.
		/// </summary>
		protected class HtmlLookUpBaseController : TextEditController.TextEditController {
			public HtmlLookUpBaseController(HtmlLookUpBase owner) : base(owner) { }
			public new HtmlLookUpBase Owner => base.Owner as HtmlLookUpBase;
			/// <summary>
			/// The cast assumes the owner's view info is the HTML lookup view info.
			/// </summary>
			HtmlLookUpBaseProperties.HtmlLookUpBaseViewInfo HtmlLookUpViewInfo => (HtmlLookUpBaseProperties.HtmlLookUpBaseViewInfo)Owner.ViewInfo;
			protected override TextEditControllerViewInfo CreateViewInfo() {
				return new ControllerViewInfo(Owner);
			}
			protected override TextEditControllerPainter CreatePainter() {
				return new ControllerPainter();
			}

			/// <summary>
			/// The same wrapper goes on to the base, so it can see any Handled flag set by the HTML
			/// hooks.
			/// </summary>
			public override void OnMouseDown(MouseEventArgs e) {
				var args = DXMouseEventArgs.GetMouseArgs(e);
				HtmlLookUpViewInfo.OnMouseDown(args);
				base.OnMouseDown(args);
			}
			public override void OnMouseMove(MouseEventArgs e) {
				var args = DXMouseEventArgs.GetMouseArgs(e);
				HtmlLookUpViewInfo.OnMouseMove(args);
				base.OnMouseMove(e);
			}
			public override void OnMouseUp(MouseEventArgs e) {
				var args = DXMouseEventArgs.GetMouseArgs(e);
				HtmlLookUpViewInfo.OnMouseUp(args);
				base.OnMouseUp(args);
			}
			public override void OnMouseLeave(EventArgs e) {
				base.OnMouseLeave(e);
				HtmlLookUpViewInfo.OnMouseLeave(e);
			}
			protected class ControllerViewInfo : TextEditControllerViewInfo {
				public ControllerViewInfo(HtmlLookUpBase owner) : base(owner) { }
			}
			protected class ControllerPainter : TextEditControllerPainter {
				protected override void DrawBackground(GraphicsCache cache, TextEditControllerViewInfo viewInfo) { }
				protected override void DrawFocusRect(ControlGraphicsInfoArgs info) { }
			}
		}

		#endregion EditController
	}
}
