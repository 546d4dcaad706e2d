/*
 * Builds a text editor whose whole frame is laid out and drawn from an HTML template and CSS
 * styles: a header, a bordered box, a leading icon and a footer, with the text input placed over
 * the element whose id is "editBox". The repository item holds the template, the labels and the
 * size setting, and creates the painter, the view info and the event context. The view info builds
 * the element tree on first layout, records the named parts in a dictionary, and takes the border,
 * client and mask-box rectangles from their laid-out bounds. Mouse and focus input goes from the
 * control and its controller through the view info and context into the tree, and element events
 * come back as virtual OnPart hooks on the properties. A template change discards the tree so the
 * next layout rebuilds it, while text, style and enabled changes only invalidate the existing
 * tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Native;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.TextEditController;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html.Internal;
using System.Drawing.Design;
using CYMENEX.Skins;
using CYMENEX.Utils.Html.Base;

namespace CYMENEX.XtraEditors.Internal {
	/// <summary>
	/// Editor control whose visible frame is an HTML element tree rather than skin elements. The
	/// smart-tag attributes hide some designer items through HtmlTextBoxBaseFilter and add a dialog
	/// entry that HtmlTextBoxActions handles by opening the HtmlTemplate property editor. Most
	/// public properties here forward to HtmlTextBoxBaseProperties and do nothing when Properties
	/// is not of that type.
	/// </summary>
	[ToolboxItem(false)]
	[SmartTagFilter(typeof(HtmlTextBoxBase.HtmlTextBoxBaseFilter))]
	[SmartTagAction(typeof(HtmlTextBoxBase.HtmlTextBoxActions), "HtmlTemplate", "Edit Html Template...", SmartTagActionType.DialogBox)]
	public class HtmlTextBoxBase : TextEdit, ISupportInitialize, ISupportDefaultDxHtmlContent, ISupportCustomDxHtmlPreview, ICustomDxHtmlPreview, IDxHtmlDesignerDataProvider {
		#region HtmlTextBoxBaseProperties

		/// <summary>
		/// Repository item that stores the template, labels and size, creates the painter, view
		/// info and context for the editor, and supplies part texts, images and visibility to the
		/// element tree.
		/// </summary>
		public class HtmlTextBoxBaseProperties : RepositoryItemTextEdit, ISupportDefaultDxHtmlContent {
			/// <summary>
			/// Identity keys for the parts dictionary; each is a distinct object, so lookups
			/// compare by reference. FindParts fills entries for header, border, editBox,
			/// leadingIcon and footer.
			/// </summary>
			protected static readonly object header = new object();
			protected static readonly object footer = new object();
			protected static readonly object border = new object();
			protected static readonly object editBox = new object();
			protected static readonly object leadingIcon = new object();
			protected static readonly object trailingIcon = new object();

			#region HtmlTextBoxBasePainter

			/// <summary>
			/// Draws the whole editor by drawing the HTML root element from DrawBorder. The
			/// background, text-box area, focus rectangle, context image and error icon overrides
			/// are empty, so only what the template defines appears.
			/// </summary>
			protected class HtmlTextBoxBasePainter : TextEditPainter {
				protected override bool IsDrawBorderLast(ControlGraphicsInfoArgs info) {
					return false;
				}
				protected override void DrawBorder(ControlGraphicsInfoArgs info) {
					// Relies on the layout pass (CalcClientRect) having built RootElement before
					// painting; the wrapper adapts the cache to HTML drawing with the current look
					// and feel and is disposed right after the draw.
					var viewInfo = info.ViewInfo as HtmlTextBoxBaseViewInfo;
					using(var graphicsCache = new GraphicsCacheDxHtmlWrapper(info.Cache, viewInfo.LookAndFeel))
						viewInfo.RootElement.Draw(graphicsCache);
				}
				protected override void DrawBackgroundCore(ControlGraphicsInfoArgs info) { }
				protected override void DrawTextBoxArea(ControlGraphicsInfoArgs info) { }
				protected override void DrawFocusRect(ControlGraphicsInfoArgs info) { }
				protected override void DrawContextImage(ControlGraphicsInfoArgs info) { }
				protected override void DrawErrorIcon(ControlGraphicsInfoArgs info) { }
			}
			#endregion HtmlTextBoxBasePainter

			#region HtmlTextBoxBaseViewInfo

			/// <summary>
			/// Owns the root element and the part map for one editor, computes the layout
			/// rectangles from the laid-out elements, and acts as the IDxHtmlClient that the tree
			/// asks for field texts and images.
			/// </summary>
			protected internal class HtmlTextBoxBaseViewInfo : TextEditViewInfo, IDxHtmlClient {
				/// <summary>
				/// Shared by every view info instance; it only turns the style text into style
				/// objects for CreateRootElement.
				/// </summary>
				static readonly CssParser customParser = new CssParser();
				DxHtmlRootElement rootElement = null;
				/// <summary>
				/// Maps the part key objects to elements; filled by Properties.FindParts when the
				/// tree is created and cleared by OnResetTemplate. A key can hold null when the
				/// template lacks that id.
				/// </summary>
				readonly Dictionary<object, DxHtmlElement> parts = new Dictionary<object, DxHtmlElement>();

				public HtmlTextBoxBaseViewInfo(HtmlTextBoxBaseProperties item) : base(item) { }

				public override void Dispose() {
					OnResetTemplate();
					base.Dispose();
				}

				/// <summary>
				/// Drops the built tree and its parts; the next CalcRootElement creates a fresh one
				/// from the current template. Called on dispose and when the HtmlTemplate changes.
				/// </summary>
				protected internal void OnResetTemplate() {
					rootElement = null;
					if(parts != null)
						parts.Clear();
				}



				/// <summary>
				/// These three overrides turn off skin-drawn backgrounds, since the template draws
				/// the background itself.
				/// </summary>
				protected internal override bool UseBackgroundSkinElement {
					get { return false; }
				}
				protected internal override bool DrawBackgroundSkinElement {
					get { return false; }
				}
				protected override bool DefaultAllowBackgroundSkinningMode {
					get { return false; }
				}

				public DxHtmlRootElement RootElement {
					get { return rootElement; }
				}

				HtmlTextBoxBaseProperties Properties { get { return Item as HtmlTextBoxBaseProperties; } }
				DxHtmlRootElement IDxHtmlClient.Element {
					get { return rootElement; }
				}
				/// <summary>
				/// Only field-bound images are resolved, through GetPartImage with the current
				/// object state so the image can differ by state; plain image ids yield null.
				/// </summary>
				object IDxHtmlClient.GetImage(string imageIdOrFieldName, bool field, DxHtmlElementBase element) {
					if(!field)
						return null;
					return Properties.GetPartImage(imageIdOrFieldName, State);
				}
				/// <summary>
				/// Display value and value both come from GetPartText, so a field name it does not
				/// know throws NotSupportedException outside preview mode.
				/// </summary>
				string IDxHtmlClient.GetDisplayValue(string fieldName, DxHtmlElementBase element) {
					return Properties.GetPartText(fieldName);
				}
				object IDxHtmlClient.GetValue(string fieldName, DxHtmlElementBase element) {
					return Properties.GetPartText(fieldName);
				}

				/// <summary>
				/// Lays the tree out at the editor width (or the bounds width when there is no
				/// owner) with zero height and takes the resulting tree height as the minimum
				/// height, so the height follows which parts are visible.
				/// </summary>
				protected override int CalcMinHeightCore(Graphics g) {
					CalcRootElement(GInfo.Cache, new Size(OwnerEdit?.Width ?? Bounds.Width, 0));
					return RootElement.Size.Height;
				}
				/// <summary>
				/// The text input goes where the editBox element was laid out, so the template must
				/// contain an element with id "editBox"; the context image bounds become the
				/// leading icon bounds, or Rectangle.Empty.
				/// </summary>
				protected override Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds) {
					contextImageBounds = Properties.CalcPartBounds(parts, leadingIcon);
					return parts[editBox].AbsoluteBounds;
				}
				/// <summary>
				/// Layout must run first because the parts are only found when the tree is created.
				/// The border element's bounds become the border rectangle, and its client area,
				/// converted to absolute coordinates, becomes the client rectangle.
				/// </summary>
				protected override void CalcClientRect(Rectangle bounds) {
					CalcRootElement(GInfo.Cache, bounds.Size);
					var element = parts[border];
					fBorderRect = element.AbsoluteBounds;
					fClientRect = element.ViewInfo.GetAbsoluteRect(element.ViewInfo.ClientRectangle);
				}
				/// <summary>
				/// No focus rectangle; focus is shown through the border element's Focus state
				/// instead.
				/// </summary>
				protected override void CalcFocusRect(Rectangle bounds) {
					fFocusRect = Rectangle.Empty;
				}

				public override bool AllowDrawFocusRect {
					get { return false; }
					set { }
				}

				/// <summary>
				/// Invalidates the children so bound texts such as the length indicator are re-read
				/// for the new value.
				/// </summary>
				protected override void OnEditValueChanged() {
					base.OnEditValueChanged();
					UpdateRootElementTexts();
				}

				/// <summary>
				/// Creates the tree on first use, then applies the enabled state and part
				/// visibility before Calc, so hidden parts take no room in the layout. Layout
				/// starts at the origin with the paint appearance's font and fore color as
				/// inherited defaults.
				/// </summary>
				private void CalcRootElement(GraphicsCache cache, Size size) {
					rootElement = rootElement ?? CreateRootElement();
					using(var graphicsCache = new GraphicsCacheDxHtmlWrapper(cache, LookAndFeel)) {
						rootElement.Disabled = !Enabled;
						Properties.CalcPartsVisibility(parts, EditValue);
						RootElement.Calc(graphicsCache, Point.Empty, size, PaintAppearance.GetFont(), PaintAppearance.GetForeColor());
					}
				}
				/// <summary>
				/// Parses the custom styles, or the default ones, and asks the context to build the
				/// tree with this view info as its client; FindParts then records the parts and
				/// applies the size classes.
				/// </summary>
				private DxHtmlRootElement CreateRootElement() {
					var styles = customParser.Parse(Properties.GetActualStyles());
					var result = Properties.Context.Get(Properties.GetActualTemplate(), styles, this);
					Properties.FindParts(parts, result);
					return result;
				}
				/// <summary>
				/// Both setters ignore the call until a tree exists; a tree built later takes
				/// Disabled from Enabled in CalcRootElement.
				/// </summary>
				protected internal void SetRootElementEnabled(bool enabled) {
					if(RootElement != null)
						RootElement.Disabled = !enabled;
				}
				protected internal void SetInvalid(bool invalid) {
					if(RootElement != null)
						RootElement.Invalid = invalid;
				}
				protected internal void UpdateRootElementTexts() {
					RootElement?.Invalidate(DxHtmlLayoutChangeActions.Children);
				}
				protected internal void UpdateRootElementStyle() {
					RootElement?.Invalidate(DxHtmlLayoutChangeActions.Style);
				}
				protected internal void InvalidatePart(object part) {
					RootElement?.Invalidate(DxHtmlLayoutChangeActions.Style);
				}
				protected internal void InvalidatePartText(object part) {
					RootElement?.Invalidate(DxHtmlLayoutChangeActions.Children);
				}
				protected internal void InvalidatePartVisibility(object editValue) {
					Properties.CalcPartsVisibility(parts, editValue);
				}
				/// <summary>
				/// Runs the callback only when the key is non-null, present in the map and bound to
				/// an element; otherwise it does nothing.
				/// </summary>
				protected internal void UpdatePart(object part, Action<DxHtmlElement> update) {
					if(part != null && parts.TryGetValue(part, out var element) && element != null && update != null)
						update.Invoke(element);
				}
				protected internal Rectangle GetPartBounds(object part) {
					return Properties.CalcPartBounds(parts, part);
				}

				/// <summary>
				/// Focus enters through the context before the border is marked focused;
				/// OnLostFocus undoes the two steps in reverse order.
				/// </summary>
				internal void OnGotFocus() {
					Properties.Context.OnGotFocus(RootElement);
					parts[border]?.Focus(true);
				}
				internal void OnLostFocus() {
					parts[border]?.Focus(false);
					Properties.Context.OnLostFocus(RootElement);
				}
				/// <summary>
				/// The mouse handlers pass events to the context together with the current root
				/// element, which hit-tests them and raises the element events.
				/// </summary>
				internal void OnMouseDown(MouseEventArgs e) {
					Properties.Context.OnMouseDown(RootElement, e);
				}
				internal void OnMouseMove(MouseEventArgs e) {
					Properties.Context.OnMouseMove(RootElement, e);
				}
				internal void OnMouseUp(MouseEventArgs e) {
					Properties.Context.OnMouseUp(RootElement, e);
				}
				internal void OnMouseLeave(EventArgs e) {
					Properties.Context.OnMouseLeave();
				}
			}
			#endregion HtmlTextBoxBaseViewInfo

			#region HtmlTextBoxContext

			/// <summary>
			/// Bridges element events to the properties: the mouse events call the matching OnPart
			/// hook, and a hook that returns true marks the originating mouse arguments as handled.
			/// The sender is the properties object, and skins come from its LookAndFeel.
			/// </summary>
			protected class HtmlTextBoxContext : DxHtmlContext {
				readonly HtmlTextBoxBaseProperties properties;
				public HtmlTextBoxContext(HtmlTextBoxBaseProperties properties) {
					this.properties = properties;
				}

				protected sealed override object SenderCore { get { return properties; } }
				public sealed override ISkinProvider SkinProvider { get { return properties.LookAndFeel; } }

				protected sealed override object GetContainerCore() {
					return DxHtmlBinderHelper.FindContainer(properties.OwnerEdit);
				}
				/// <summary>
				/// Blur and focus element events are not raised; focus is driven from the control
				/// through OnGotFocus and OnLostFocus.
				/// </summary>
				protected override void RaiseBlurCore(DxHtmlElementEventArgs e) { }
				protected override void RaiseFocusCore(DxHtmlElementEventArgs e) { }
				protected override void RaiseLoadCore(DxHtmlElementEventArgs e) {
					properties.OnPartLoad(e);
				}

				protected override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs e) {
					// The same pattern repeats for each mouse event below: unwrap the DX mouse
					// arguments, call the hook, and set Handled only when the hook reports it
					// consumed the event.
					var mouseArgs = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartClick(e))
						mouseArgs.Handled = true;
				}
				protected override void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs e) {
					var mouseArgs = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartDoubleClick(e))
						mouseArgs.Handled = true;
				}
				protected override void RaiseMouseDownCore(DxHtmlElementMouseEventArgs e) {
					var mouseArgs = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseDown(e))
						mouseArgs.Handled = true;
				}
				protected override void RaiseMouseUpCore(DxHtmlElementMouseEventArgs e) {
					var mouseArgs = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseUp(e))
						mouseArgs.Handled = true;
				}
				protected override void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs e) {
					var mouseArgs = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseMove(e))
						mouseArgs.Handled = true;
				}
				protected override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs e) {
					var mouseArgs = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseOut(e))
						mouseArgs.Handled = true;
				}
				protected override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs e) {
					var mouseArgs = DXMouseEventArgs.GetMouseArgs(e.MouseArgs);
					if(properties.OnPartMouseOver(e))
						mouseArgs.Handled = true;
				}
				protected override void SetCursor(DxHtmlElementBase element) {
					properties.OnPartSetCursor(element);
				}
				/// <summary>
				/// When the tree invalidates itself, the owner's view info is marked not ready and
				/// the control is invalidated, so the next paint recalculates before drawing.
				/// </summary>
				protected override void OnInvalidatedCallback(DxHtmlRootElement root) {
					var editor = properties.OwnerEdit;
					if(editor != null) {
						if(editor.ViewInfo != null)
							editor.ViewInfo.IsReady = false;
						editor.Invalidate();
					}
				}
				/// <summary>
				/// Without an owner editor the layout is left-to-right.
				/// </summary>
				public override bool GetRightToLeft() {
					return properties.OwnerEdit?.IsRightToLeft() ?? false;
				}
			}
			#endregion HtmlTextBoxContext

			/// <summary>
			/// Backing fields; the element fields point into the most recently built tree and are
			/// replaced on each FindParts.
			/// </summary>
			string sHeaderLabel, sFooterLabel;
			EditSize editorSizeTypeCore = EditSize.Default;
			EditToolTipAnchor warningToolTipAnchorCore = EditToolTipAnchor.LeadingIcon;
			/// <summary>
			/// Null means unset: the getter reports BottomLeft and the value is not serialized.
			/// </summary>
			ToolTipLocation? warningToolTipLocationCore;
			/// <summary>
			/// Class names as read from the template, kept so each size change rebuilds the class
			/// list from them instead of appending to the last result.
			/// </summary>
			string borderClassNameOriginal;
			string editBoxClassNameOriginal;
			string leadingIconClassNameOriginal;
			DxHtmlElement headerElement;
			DxHtmlElement borderElement;
			DxHtmlElement editBoxElement;
			DxHtmlElement leadingIconElement;
			DxHtmlElement footerElement;
			/// <summary>
			/// Resource name prefix for the embedded default HTML and CSS assets.
			/// </summary>
			const string AssetsRoot = "CYMENEX.XtraEditors.HtmlEditors.Assets.";
			bool isPreviewCore;
			string defaultTemplateCore;
			string defaultStyleCore;
			DxHtmlContext contextCore;
			#region HtmlTextBoxBaseProperties() ctor
			/// <summary>
			/// Subscribes to the template so edits to it reset the tree; Dispose removes the
			/// handler.
			/// </summary>
			public HtmlTextBoxBaseProperties() {
				HtmlTemplate = CreateHtmlTemplate();
				if(HtmlTemplate != null)
					HtmlTemplate.PropertyChanged += OnHtmlTemplateChanged;
			}
			protected override void Dispose(bool disposing) {
				if(HtmlTemplate != null)
					HtmlTemplate.PropertyChanged -= OnHtmlTemplateChanged;
				base.Dispose(disposing);
			}
			protected virtual HtmlTemplate CreateHtmlTemplate() {
				return new HtmlTemplate();
			}
			#endregion HtmlTextBoxBaseProperties() ctor
			public override BaseEdit CreateEditor() {
				return new HtmlTextBoxBase();
			}
			public override BaseEditPainter CreatePainter() {
				return new HtmlTextBoxBasePainter();
			}
			public override BaseEditViewInfo CreateViewInfo() {
				return new HtmlTextBoxBaseViewInfo(this);
			}
			/// <summary>
			/// Hidden from the designer, yet still the source of the leading icon image and its
			/// visibility.
			/// </summary>
			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public new ContextImageOptions ContextImageOptions { get { return base.ContextImageOptions; } }
			/// <summary>
			/// Setting the same value is a no-op; any other value raises OnPropertiesChanged so the
			/// editor refreshes.
			/// </summary>
			[DefaultValue(null), Localizable(true), DXCategory(CategoryName.Appearance)]
			public string HeaderLabel {
				get { return sHeaderLabel; }
				set {
					if(HeaderLabel == value) return;
					sHeaderLabel = value;
					OnPropertiesChanged();
				}
			}
			[DefaultValue(null), Localizable(true), DXCategory(CategoryName.Appearance)]
			public string FooterLabel {
				get { return sFooterLabel; }
				set {
					if(FooterLabel == value) return;
					sFooterLabel = value;
					OnPropertiesChanged();
				}
			}
			/// <summary>
			/// Applies the new size directly to the class names of the current elements; when no
			/// tree exists yet, FindParts applies the stored size once it is built.
			/// </summary>
			[DefaultValue(EditSize.Default)]
			public EditSize EditorSize {
				get { return editorSizeTypeCore; }
				set {
					if(editorSizeTypeCore == value)
						return;
					editorSizeTypeCore = value;
					OnEditorSizeChanged(value);
				}
			}
			protected virtual void OnEditorSizeChanged(EditSize value) {
				SetEditorSizeForParts(value);
			}
			/// <summary>
			/// Null unless MaxLength is positive. Example: text "hello" with MaxLength 20 gives
			/// "5/20"; with no owner editor the count is 0, giving "0/20".
			/// </summary>
			protected string LengthIndicator {
				get {
					if(MaxLength > 0) {
						var charsCount = OwnerEdit?.Text.Length ?? 0;
						return string.Format(LengthIndicatorFormat, charsCount, MaxLength);
					}
					return null;
				}
			}
			protected virtual string LengthIndicatorFormat { get { return "{0}/{1}"; } }
			/// <summary>
			/// An empty error text is turned into null so that the ?? in GetPartText falls back to
			/// FooterLabel.
			/// </summary>
			protected string ErrorText {
				get {
					string text = OwnerEdit != null ? OwnerEdit.ErrorText : null;
					return !string.IsNullOrEmpty(text) ? text : null;
				}
			}
			protected internal EditToolTipAnchor WarningToolTipAnchor {
				get { return warningToolTipAnchorCore; }
				set { warningToolTipAnchorCore = value; }
			}
			/// <summary>
			/// The setter compares against the effective value, so assigning BottomLeft while unset
			/// does nothing and the property stays unserialized.
			/// </summary>
			protected internal ToolTipLocation WarningToolTipLocation {
				get { return warningToolTipLocationCore ?? ToolTipLocation.BottomLeft; }
				set {
					if(WarningToolTipLocation == value) return;
					warningToolTipLocationCore = value;
					OnPropertiesChanged(new PropertyChangedEventArgs("WarningToolTipLocation"));
				}
			}
			protected internal bool ShouldSerializeWarningToolTipLocation() {
				return warningToolTipLocationCore.HasValue;
			}
			protected internal void ResetWarningToolTipLocation() {
				warningToolTipLocationCore = null;
			}
			/// <summary>
			/// Each lookup is stored both in the field and in the map, a missing id giving null.
			/// Original class names are captured before the size classes are added, so the captured
			/// names do not include a size suffix.
			/// </summary>
			protected virtual void FindParts(Dictionary<object, DxHtmlElement> parts, DxHtmlRootElement element) {
				headerElement = parts[header] = element.FindElementById("header");
				borderElement = parts[border] = element.FindElementById("border");
				editBoxElement = parts[editBox] = element.FindElementById("editBox");
				leadingIconElement = parts[leadingIcon] = element.FindElementById("leadingIcon");
				footerElement = parts[footer] = element.FindElementById("footer");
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
			}
			/// <summary>
			/// The suffix is the lower-case enum name. Example: a border with class "frame" and
			/// Large becomes "frame border-large"; a later change to Small gives "frame
			/// border-small" because it starts again from the original name.
			/// </summary>
			protected virtual void SetEditorSizeForParts(EditSize value) {
				var sizeString = value.ToString().ToLowerInvariant();
				if(borderElement != null)
					borderElement.ClassName = borderClassNameOriginal + " border-" + sizeString;
				if(editBoxElement != null)
					editBoxElement.ClassName = editBoxClassNameOriginal + " edit-box-" + sizeString;
				if(leadingIconElement != null)
					leadingIconElement.ClassName = leadingIconClassNameOriginal + " leading-icon-" + sizeString;
			}
			/// <summary>
			/// The editValue argument is not used; visibility is set on the given parts and comes
			/// from the current property values.
			/// </summary>
			protected virtual void CalcPartsVisibility(Dictionary<object, DxHtmlElement> parts, object editValue) {
				if(parts.TryGetValue(header, out var headerPart) && headerPart != null) headerPart.Hidden = !IsHeaderVisible();
				if(parts.TryGetValue(leadingIcon, out var leadingIconPart) && leadingIconPart != null) leadingIconPart.Hidden = !IsLeadingIconVisible();
				if(parts.TryGetValue(footer, out var footerPart) && footerPart != null) footerPart.Hidden = !IsFooterVisible();
			}
			/// <summary>
			/// The base class gives bounds only for the leading icon; any other key, or a missing
			/// icon, yields Rectangle.Empty.
			/// </summary>
			protected virtual Rectangle CalcPartBounds(Dictionary<object, DxHtmlElement> parts, object partKey) {
				if(object.Equals(partKey, leadingIcon) && parts.TryGetValue(leadingIcon, out var leadingIconPart) && leadingIconPart != null)
					return leadingIconPart.AbsoluteBounds;
				return Rectangle.Empty;
			}
			#region Html
			protected bool IsPreview { get { return isPreviewCore; } }
			/// <summary>
			/// One-way switch: once set, unknown field names give placeholders instead of
			/// exceptions, and nothing here clears it.
			/// </summary>
			protected internal void SetIsPreview() { isPreviewCore = true; }
			/// <summary>
			/// Field names offered to the template designer; each one has a case in GetPartText.
			/// </summary>
			protected internal virtual string[] GetFields() { return new string[] { "HeaderLabel", "FooterLabel", "LengthIndicator" }; }
			protected internal virtual object GetHtmlImages() { return HtmlImages; }
			/// <summary>
			/// The header falls back to AdvancedModeOptions.Label, and the error text takes
			/// priority over FooterLabel. In preview mode an unknown name such as "Price" returns
			/// "{Price}"; otherwise it throws.
			/// </summary>
			protected virtual string GetPartText(string partName) {
				if(partName == "HeaderLabel") return HeaderLabel ?? AdvancedModeOptions.Label;
				if(partName == "FooterLabel") return ErrorText ?? FooterLabel;
				if(partName == "LengthIndicator") return LengthIndicator;
				if(IsPreview) return "{" + partName  + "}";
				throw new NotSupportedException();
			}
			/// <summary>
			/// The state selects the image from ContextImageOptions; in preview mode unknown names
			/// give no image instead of throwing.
			/// </summary>
			protected virtual object GetPartImage(string partName, ObjectState state) {
				if(partName == "LeadingIcon") return ContextImageOptions.GetImage(LookAndFeel, state);
				if(IsPreview) return null;
				throw new NotSupportedException();
			}
			/// <summary>
			/// Visibility follows the same sources as the texts, so a part is hidden exactly when
			/// its text would be empty. The footer also shows whenever MaxLength is positive, so
			/// the length indicator has a place.
			/// </summary>
			protected virtual bool IsHeaderVisible() {
				return !string.IsNullOrEmpty(HeaderLabel) || !string.IsNullOrEmpty(AdvancedModeOptions.Label);
			}
			protected virtual bool IsLeadingIconVisible() {
				return ContextImageOptions.HasImage;
			}
			protected virtual bool IsFooterVisible() {
				return !string.IsNullOrEmpty(FooterLabel) || !string.IsNullOrEmpty(ErrorText) || MaxLength > 0;
			}
			/// <summary>
			/// Matches the element itself or any element that has an ancestor with that id, so
			/// clicks on children of the icon count as well.
			/// </summary>
			protected bool IsLeadingIcon(DxHtmlElementEventArgs args) {
				return args.ElementId == "leadingIcon" || args.ParentHasId("leadingIcon");
			}
			protected bool IsTrailingIcon(DxHtmlElementEventArgs args) {
				return args.ElementId == "trailingIcon" || args.ParentHasId("trailingIcon");
			}

			/// <summary>
			/// Hooks for derived editors; returning true marks the mouse event as handled. The base
			/// versions handle nothing.
			/// </summary>
			protected internal virtual bool OnPartLoad(DxHtmlElementEventArgs e) { return false; }
			protected internal virtual bool OnPartClick(DxHtmlElementMouseEventArgs args) { return false; }
			protected internal virtual bool OnPartDoubleClick(DxHtmlElementMouseEventArgs args) { return false; }
			protected internal virtual bool OnPartMouseDown(DxHtmlElementMouseEventArgs args) { return false; }
			protected internal virtual bool OnPartMouseUp(DxHtmlElementMouseEventArgs args) { return false; }
			protected internal virtual bool OnPartMouseMove(DxHtmlElementMouseEventArgs args) { return false; }
			protected internal virtual bool OnPartMouseOut(DxHtmlElementMouseEventArgs args) { return false; }
			protected internal virtual bool OnPartMouseOver(DxHtmlElementMouseEventArgs args) {
				// Consumes mouse-over only on the leading icon and only when the owner reports a
				// tooltip; the cast assumes the owner is an HtmlTextBoxBase.
				return IsLeadingIcon(args) && OwnerEdit != null && ((HtmlTextBoxBase)OwnerEdit).QueryLeadingIconTooltip();
			}
			protected internal virtual bool OnPartSetCursor(DxHtmlElementBase element) { return false; }

			/// <summary>
			/// These helpers reach the view info through the owner editor and do nothing, or return
			/// Empty, when there is no owner or view info.
			/// </summary>
			protected Rectangle GetPartBounds(object part) {
				var viewInfo = (HtmlTextBoxBaseViewInfo)OwnerEdit?.ViewInfo;
				return viewInfo != null ? viewInfo.GetPartBounds(part) : Rectangle.Empty;
			}
			protected void InvalidatePart(object part) {
				var viewInfo = (HtmlTextBoxBaseViewInfo)OwnerEdit?.ViewInfo;
				if(viewInfo != null)
					viewInfo.UpdateRootElementStyle();
			}
			protected void InvalidatePartText(object part) {
				var viewInfo = (HtmlTextBoxBaseViewInfo)OwnerEdit?.ViewInfo;
				if(viewInfo != null)
					viewInfo.InvalidatePartText(part);
			}
			protected void UpdatePartVisibility(object editValue) {
				var viewInfo = (HtmlTextBoxBaseViewInfo)OwnerEdit?.ViewInfo;
				if(viewInfo != null)
					viewInfo.InvalidatePartVisibility(editValue);
			}
			/// <summary>
			/// When performLayoutChanged is true a full layout change runs, with invalidateControl
			/// passed through; otherwise invalidateControl alone triggers a repaint. Nothing runs
			/// without a view info or a callback.
			/// </summary>
			protected void UpdatePart(object part, Action<DxHtmlElement> update, bool invalidateControl = false, bool performLayoutChanged = false) {
				var viewInfo = (HtmlTextBoxBaseViewInfo)OwnerEdit?.ViewInfo;
				if(viewInfo != null && update != null) {
					viewInfo.UpdatePart(part, update);
					if(performLayoutChanged) {
						OwnerEdit.LayoutChangedCore(invalidateControl);
					}
					else if(invalidateControl)
						OwnerEdit.Invalidate();
				}
			}
			/// <summary>
			/// Runs the action on the owner's controller, cast to HtmlTextBoxBaseController; it
			/// does nothing when either is missing.
			/// </summary>
			protected void InvokeControllerAction(Action<TextEditController.TextEditController> action) {
				var controller = (HtmlTextBoxBaseController)OwnerEdit?.EditController;
				if(controller != null && action != null)
					action.Invoke(controller);
			}
			#endregion Html
			/// <summary>
			/// After the base raise, a modified editor gets a full layout change, so texts that
			/// depend on the content, such as the length indicator, are recalculated.
			/// </summary>
			protected internal override void RaiseModified(EventArgs e) {
				base.RaiseModified(e);
				if(OwnerEdit != null && OwnerEdit.IsModified) {
					OwnerEdit.LayoutChangedCore(true);
				}
			}

			#region Html

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Editor("CYMENEX.XtraEditors.Design.HtmlContentEditor, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(UITypeEditor))]
			public HtmlTemplate HtmlTemplate { get; private set; }
			/// <summary>
			/// Resetting sets empty template and styles, which GetActualTemplate and
			/// GetActualStyles treat as "use the defaults".
			/// </summary>
			protected internal bool ShouldSerializeHtmlTemplate() {
				return HtmlTemplate.ShouldSerialize();
			}
			protected internal void ResetHtmlTemplate() {
				HtmlTemplate.Set(string.Empty, string.Empty);
			}
			/// <summary>
			/// Drops the built tree so the next layout rebuilds it from the new template; the
			/// layout change is skipped while loading.
			/// </summary>
			private void OnHtmlTemplateChanged(object sender, PropertyChangedEventArgs e) {
				var viewInfo = (HtmlTextBoxBaseViewInfo)OwnerEdit?.ViewInfo;
				if(viewInfo != null)
					viewInfo.OnResetTemplate();
				if(!IsLoading)
					LayoutChanged();
			}

			/// <summary>
			/// Loaded from the assembly resources on first access and cached for the lifetime of
			/// this properties object.
			/// </summary>
			internal string DefaultTemplate { get { return defaultTemplateCore ?? (defaultTemplateCore = LoadDefaultTemplate()); } }
			internal string DefaultStyles { get { return defaultStyleCore ?? (defaultStyleCore = LoadDefaultStyles()); } }

			protected virtual string LoadDefaultTemplate() {
				return HtmlCssAssets.Load(typeof(HtmlTextBoxBase).Assembly, $"{AssetsRoot}HtmlTextBox.html");
			}
			protected virtual string LoadDefaultStyles() {
				return HtmlCssAssets.Load(typeof(HtmlTextBoxBase).Assembly, $"{AssetsRoot}HtmlTextBox.css");
			}
			/// <summary>
			/// An empty or null custom template falls back to the default; GetActualStyles does the
			/// same for styles.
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
			string ISupportDefaultDxHtmlContent.DefaultTemplate { get { return DefaultTemplate; } }
			string ISupportDefaultDxHtmlContent.DefaultStyles { get { return DefaultStyles; } }

			/// <summary>
			/// Created once on first use and reused by every view info built from this item.
			/// </summary>
			protected DxHtmlContext Context { get { return contextCore ?? (contextCore = CreateContext()); } }
			protected virtual DxHtmlContext CreateContext() {
				return new HtmlTextBoxContext(this);
			}
			#endregion Html
		}
		#endregion HtmlTextBoxBaseProperties
		#region HtmlTextBoxBaseController
		/// <summary>
		/// Passes the mouse down, move and up events to the HTML tree before the base text-edit
		/// handling, and mouse leave after it.
		/// </summary>
		protected class HtmlTextBoxBaseController : TextEditController.TextEditController {
			public HtmlTextBoxBaseController(HtmlTextBoxBase owner) : base(owner) { }
			public new HtmlTextBoxBase Owner { get { return base.Owner as HtmlTextBoxBase; } }
			HtmlTextBoxBaseProperties.HtmlTextBoxBaseViewInfo HtmlTextBoxViewInfo { get { return (HtmlTextBoxBaseProperties.HtmlTextBoxBaseViewInfo)Owner.ViewInfo; } }

			protected override TextEditControllerViewInfo CreateViewInfo() {
				return new ControllerViewInfo(Owner);
			}
			protected override TextEditControllerPainter CreatePainter() {
				return new ControllerPainter();
			}

			public override void OnMouseDown(MouseEventArgs e) {
				var mouseArgs = DXMouseEventArgs.GetMouseArgs(e);
				HtmlTextBoxViewInfo.OnMouseDown(mouseArgs);
				base.OnMouseDown(mouseArgs);
			}
			public override void OnMouseMove(MouseEventArgs e) {
				var mouseArgs = DXMouseEventArgs.GetMouseArgs(e);
				HtmlTextBoxViewInfo.OnMouseMove(mouseArgs);
				base.OnMouseMove(e);
			}
			public override void OnMouseUp(MouseEventArgs e) {
				var mouseArgs = DXMouseEventArgs.GetMouseArgs(e);
				HtmlTextBoxViewInfo.OnMouseUp(mouseArgs);
				base.OnMouseUp(mouseArgs);
			}
			public override void OnMouseLeave(EventArgs e) {
				base.OnMouseLeave(e);
				HtmlTextBoxViewInfo.OnMouseLeave(e);
			}

			protected class ControllerViewInfo : TextEditControllerViewInfo {
				public ControllerViewInfo(HtmlTextBoxBase owner) : base(owner) { }
			}

			/// <summary>
			/// Draws no background or focus rectangle, since the template draws both.
			/// </summary>
			protected class ControllerPainter : TextEditControllerPainter {
				protected override void DrawBackground(GraphicsCache cache, TextEditControllerViewInfo viewInfo) { }
				protected override void DrawFocusRect(ControlGraphicsInfoArgs info) { }
			}
		}
		#endregion HtmlTextBoxBaseController

		/// <summary>
		/// Null when Properties is not an HtmlTextBoxBaseProperties; the forwarding properties
		/// below then read their defaults and ignore writes.
		/// </summary>
		protected HtmlTextBoxBaseProperties BaseProperties { get { return Properties as HtmlTextBoxBaseProperties; } }

		#region Html

		[DefaultValue(null), Localizable(true), Category("Text")]
		[SmartTagProperty("Header Label", "Text", SmartTagActionType.RefreshContentAndRefreshProperties)]
		public string HeaderLabel {
			get { return BaseProperties?.HeaderLabel; }
			set {
				if(BaseProperties != null)
					BaseProperties.HeaderLabel = value;
			}
		}
		[DefaultValue(null), Localizable(true), Category("Text")]
		[SmartTagProperty("Footer Label", "Text", SmartTagActionType.RefreshContentAndRefreshProperties)]
		public string FooterLabel {
			get { return BaseProperties?.FooterLabel; }
			set {
				if(BaseProperties != null)
					BaseProperties.FooterLabel = value;
			}
		}

		/// <summary>
		/// The placeholder is stored as the repository item's NullValuePrompt, and serialization
		/// and reset are delegated to it.
		/// </summary>
		[Localizable(true), Category("Text")]
		[SmartTagProperty("Placeholder", "Text", SmartTagActionType.RefreshContentAndRefreshProperties)]
		public string Placeholder {
			get { return BaseProperties?.NullValuePrompt; }
			set {
				if(BaseProperties != null)
					BaseProperties.NullValuePrompt = value;
			}
		}
		protected bool ShouldSerializePlaceholder() {
			return BaseProperties != null && BaseProperties.ShouldSerializeNullValuePrompt();
		}
		protected void ResetPlaceholder() {
			BaseProperties?.ResetNullValuePrompt();
		}

		[DefaultValue(EditSize.Default), Localizable(true), DXCategory(CategoryName.Layout)]
		public EditSize EditorSize {
			get { return BaseProperties?.EditorSize ?? EditSize.Default; }
			set {
				if(BaseProperties != null)
					BaseProperties.EditorSize = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DXCategory(CategoryName.Layout),
		Editor("CYMENEX.XtraEditors.Design.HtmlContentEditor, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(UITypeEditor))]
		public HtmlTemplate HtmlTemplate { get { return BaseProperties?.HtmlTemplate; } }
		/// <summary>
		/// Designer serialization hooks; ResetHtmlTemplate assumes BaseProperties is present,
		/// unlike the other members.
		/// </summary>
		bool ShouldSerializeHtmlTemplate() {
			return BaseProperties != null && BaseProperties.ShouldSerializeHtmlTemplate();
		}
		void ResetHtmlTemplate() {
			BaseProperties.ResetHtmlTemplate();
		}

		/// <summary>
		/// Initialization is delegated to the repository item so changes made while loading are
		/// batched there.
		/// </summary>
		void ISupportInitialize.BeginInit() {
			Properties.BeginInit();
		}
		void ISupportInitialize.EndInit() {
			Properties.EndInit();
		}
		string ISupportDefaultDxHtmlContent.DefaultTemplate { get { return BaseProperties.DefaultTemplate; } }
		string ISupportDefaultDxHtmlContent.DefaultStyles { get { return BaseProperties.DefaultStyles; } }

		[DefaultValue(EditToolTipAnchor.LeadingIcon), Category("ToolTip")]
		public EditToolTipAnchor WarningTooltipAnchor {
			get { return BaseProperties?.WarningToolTipAnchor ?? EditToolTipAnchor.LeadingIcon; }
			set {
				if(BaseProperties != null)
					BaseProperties.WarningToolTipAnchor = value;
			}
		}
		[Category("ToolTip")]
		public ToolTipLocation WarningToolTipLocation {
			get { return BaseProperties?.WarningToolTipLocation ?? ToolTipLocation.BottomLeft; }
			set {
				if(BaseProperties != null)
					BaseProperties.WarningToolTipLocation = value;
			}
		}
		bool ShouldSerializeWarningToolTipLocation() {
			return BaseProperties != null && BaseProperties.ShouldSerializeWarningToolTipLocation();
		}
		void ResetWarningToolTipLocation() {
			BaseProperties?.ResetWarningToolTipLocation();
		}

		protected override RepositoryItem CreateRepositoryItemCore() {
			return new HtmlTextBoxBaseProperties();
		}
		protected override TextEditController.TextEditController CreateEditControllerInstance() {
			return new HtmlTextBoxBaseController(this);
		}
		/// <summary>
		/// This editor always runs in advanced mode; a Default query resolves to True, while an
		/// explicit True or False is passed through.
		/// </summary>
		protected internal override bool AdvancedMode { get { return true; } }
		protected override DefaultBoolean RaiseQueryAdvancedMode(DefaultBoolean useAdvancedMode) {
			return useAdvancedMode == DefaultBoolean.Default ? DefaultBoolean.True : useAdvancedMode;
		}
		HtmlTextBoxBaseProperties.HtmlTextBoxBaseViewInfo HtmlTextBoxViewInfo {
			get { return (HtmlTextBoxBaseProperties.HtmlTextBoxBaseViewInfo)ViewInfo; }
		}
		/// <summary>
		/// Restyles the tree, if one exists, before the base creates the handle, and again after
		/// look-and-feel changes so skin-dependent styles are refreshed.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e) {
			HtmlTextBoxViewInfo.UpdateRootElementStyle();
			base.OnHandleCreated(e);
		}
		protected override void OnLookAndFeelChanged(object sender, EventArgs e) {
			base.OnLookAndFeelChanged(sender, e);
			HtmlTextBoxViewInfo.UpdateRootElementStyle();
		}
		/// <summary>
		/// Keeps the tree's Disabled flag in step with the control after the base has updated
		/// Enabled.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);
			HtmlTextBoxViewInfo.SetRootElementEnabled(Enabled);
		}
		/// <summary>
		/// The tree receives focus before the base handling runs, and loses it before the base
		/// lost-focus handling.
		/// </summary>
		protected override void OnGotFocus(EventArgs e) {
			HtmlTextBoxViewInfo.OnGotFocus();
			base.OnGotFocus(e);
		}
		protected override void OnLostFocus(EventArgs e) {
			HtmlTextBoxViewInfo.OnLostFocus();
			base.OnLostFocus(e);
		}
		/// <summary>
		/// Any error text marks the tree invalid, and the texts are refreshed so the footer can
		/// show the error in place of the footer label; OnErrorInfoChanged does the same.
		/// </summary>
		protected override void OnErrorTextChanged() {
			base.OnErrorTextChanged();
			HtmlTextBoxViewInfo.SetInvalid(!string.IsNullOrEmpty(ErrorText));
			HtmlTextBoxViewInfo.UpdateRootElementTexts();
		}
		protected internal override void OnErrorInfoChanged() {
			base.OnErrorInfoChanged();
			HtmlTextBoxViewInfo.SetInvalid(!string.IsNullOrEmpty(ErrorText));
			HtmlTextBoxViewInfo.UpdateRootElementTexts();
		}



		/// <summary>
		/// Falls back to the shared default controller when none is assigned.
		/// </summary>
		protected virtual ToolTipController GetToolTipController() {
			return ToolTipController ?? ToolTipController.DefaultController;
		}
		/// <summary>
		/// Derived editors return true to consume mouse-over on the leading icon; the base offers
		/// no tooltip.
		/// </summary>
		protected internal virtual bool QueryLeadingIconTooltip() {
			return false;
		}
		/// <summary>
		/// With the Editor anchor the hint is placed relative to the whole control; otherwise it
		/// appears at the bottom-left corner of the object bounds in the show arguments.
		/// </summary>
		protected virtual void ShowLeadingIconTooltip(ToolTipController controller, ToolTipControllerShowEventArgs showArgs) {
			if(WarningTooltipAnchor == EditToolTipAnchor.Editor)
				controller.ShowHint(showArgs, this);
			else
				controller.ShowHint(showArgs, new Point(showArgs.ObjectBounds.Left, showArgs.ObjectBounds.Bottom));
		}
		protected virtual void HideLeadingIconTooltip() {
			ToolTipController controller = GetToolTipController();
			if(controller == null)
				return;
			controller.HideHint();
		}

		protected bool IsCapsLockOn {
			get {
				const int VK_CAPITAL = 0x14;  //caps lock
				short result = EditorsNativeMethods.GetKeyState(VK_CAPITAL);
				// GetKeyState sets the low-order bit when the key is toggled on, so this reads the
				// Caps Lock toggle state, not whether the key is held down.
				return (result & 0x0001) != 0;
			}
		}
		ICustomDxHtmlPreview ISupportCustomDxHtmlPreview.CreatePreview() {
			return CreateHtmlEditorPreview();
		}

		protected virtual ICustomDxHtmlPreview CreateHtmlEditorPreview() {
			return null;
		}
		/// <summary>
		/// Reading this property switches the properties into preview mode, so placeholder texts
		/// replace exceptions while a designer previews the template.
		/// </summary>
		Control ICustomDxHtmlPreview.Control {
			get {
				BaseProperties?.SetIsPreview();
				return this;
			}
		}
		/// <summary>
		/// Copies the given template into this editor's template.
		/// </summary>
		void ICustomDxHtmlPreview.UpdatePreview(HtmlTemplate template) {
			HtmlTemplate.Assign(template);
		}
		string[] IDxHtmlDesignerDataProvider.GetFields() {
			return BaseProperties?.GetFields();
		}
		object IDxHtmlDesignerDataProvider.GetHtmlImages() {
			return BaseProperties?.GetHtmlImages();
		}
		#endregion Html

		/// <summary>
		/// Designer smart-tag filter that hides the EditMask and EditBehavior actions, the Text and
		/// Buttons properties, and EditorType in the action list. HtmlTextBoxBaseFilterWithMask
		/// differs only in keeping EditMask.
		/// </summary>
		public class HtmlTextBoxBaseFilter : ControlFilter, ISmartTagFilter2 {
			readonly HashSet<string> hiddenActions = new HashSet<string>() { "EditMask", "EditBehavior" };
			readonly HashSet<string> hiddenProperties = new HashSet<string>() { "Text", "Buttons" };
			readonly HashSet<string> hiddenActionProperties = new HashSet<string>() { "EditorType" };
			public override bool FilterMethod(string methodName, object actionMethodItem) {
				if(hiddenActions.Contains(methodName))
					return false;
				return base.FilterMethod(methodName, actionMethodItem);
			}
			public override bool FilterProperty(MemberDescriptor pd) {
				if(hiddenProperties.Contains(pd.Name))
					return false;
				return base.FilterProperty(pd);
			}
			public bool FilterProperty(MemberDescriptor descriptor, object actionPropertyItem) {
				return !hiddenActionProperties.Contains(descriptor.Name);
			}
		}
		public class HtmlTextBoxBaseFilterWithMask : ControlFilter, ISmartTagFilter2 {
			readonly HashSet<string> hiddenActions = new HashSet<string>() { "EditBehavior" };
			readonly HashSet<string> hiddenProperties = new HashSet<string>() { "Text", "Buttons" };
			readonly HashSet<string> hiddenActionProperties = new HashSet<string>() { "EditorType" };
			public override bool FilterMethod(string methodName, object actionMethodItem) {
				if(hiddenActions.Contains(methodName))
					return false;
				return base.FilterMethod(methodName, actionMethodItem);
			}
			public override bool FilterProperty(MemberDescriptor pd) {
				if(hiddenProperties.Contains(pd.Name))
					return false;
				return base.FilterProperty(pd);
			}
			public bool FilterProperty(MemberDescriptor descriptor, object actionPropertyItem) {
				return !hiddenActionProperties.Contains(descriptor.Name);
			}
		}
		public class HtmlTextBoxActions : ControlActions {
			/// <summary>
			/// Opens the designer's editor for the HtmlTemplate property; without a designer
			/// nothing happens.
			/// </summary>
			public void HtmlTemplate(IComponent component) {
				IDesigner designer = GetDesigner(component);
				if(designer != null)
					EditorContextHelper.EditValue(designer, component, "HtmlTemplate");
			}
		}
		/// <summary>
		/// The lower-case names become the suffixes of the size classes added to the border, edit
		/// box and leading icon.
		/// </summary>
		public enum EditSize { Small = -1, Default = 0, Large = 1 }
		/// <summary>
		/// LeadingIcon shows the warning tooltip at the icon bounds, and Editor shows it relative
		/// to the control.
		/// </summary>
		public enum EditToolTipAnchor { LeadingIcon, Editor }
	}
}
