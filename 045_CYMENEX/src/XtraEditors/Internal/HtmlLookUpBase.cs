/*
 * Exposes the HTML-templated lookup editor as a control. Its public label, placeholder, size,
 * template and tooltip properties forward to the repository item and fall back to defaults when
 * the item is missing. It creates that item and the controller, treats a default advanced-mode
 * query as on, and passes handle, look-and-feel, enablement, focus and error changes to the view
 * info. The view info then restyles the HTML tree, toggles its disabled and invalid states, and
 * re-lays out its texts. The designer interfaces supply the default assets, a preview that
 * switches the item into preview mode, and the fields and images available for binding.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.AST;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.HtmlEditors;
using CYMENEX.XtraEditors.LookAndFeel;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.TextEditController;
using CYMENEX.XtraEditors.ViewInfo;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Design;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Html.Internal;
using CYMENEX.Utils.ViewInfo;
using CYMENEX.Data;
using CYMENEX.XtraEditors.Helpers;
using CYMENEX.XtraEditors.Popup;

namespace CYMENEX.XtraEditors.Internal {
	[
	ToolboxItem(false),
	SmartTagFilter(typeof(HtmlLookUpBaseFilter)),
	SmartTagAction(typeof(HtmlLookUpActions), nameof(HtmlTemplate), "Edit Html Template...", SmartTagActionType.OpenProperty),
	]
	public partial class HtmlLookUpBase : LookUpEdit, ISupportInitialize, ISupportDefaultDxHtmlContent, ISupportCustomDxHtmlPreview, ICustomDxHtmlPreview, IDxHtmlDesignerDataProvider {

		/// <summary>
		/// Null when Properties holds another repository item type; the forwarding members then
		/// return defaults and ignore writes.
		/// </summary>
		protected HtmlLookUpBaseProperties BaseProperties => Properties as HtmlLookUpBaseProperties;

		[
		DefaultValue(null), Localizable(true), Category("Text"),
		SmartTagProperty("Header Label", "Text", SmartTagActionType.FocusOnPropertyEditControl),
		]
		public string HeaderLabel {
			get => BaseProperties?.HeaderLabel;
			set {
				if(BaseProperties != null)
					BaseProperties.HeaderLabel = value;
			}
		}

		[
		DefaultValue(null), Localizable(true), Category("Text"),
		SmartTagProperty("Footer Label", "Text", SmartTagActionType.FocusOnPropertyEditControl),
		]
		public string FooterLabel {
			get => BaseProperties?.FooterLabel;
			set {
				if(BaseProperties != null)
					BaseProperties.FooterLabel = value;
			}
		}

		[
		Localizable(true), Category("Text"),
		SmartTagProperty("Placeholder", "Text", SmartTagActionType.FocusOnPropertyEditControl),
		]
		public string Placeholder {
			// Placeholder is stored as the item's null value prompt, and its serialization and
			// reset follow that prompt.
			get => BaseProperties?.NullValuePrompt;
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

		[
		Localizable(true), DefaultValue(11), DXCategory("Layout"),
		SmartTagProperty(nameof(DropDownRowsCount), "Layout", SmartTagActionType.FocusOnPropertyEditControl)
		]
		public new int DropDownRowsCount {
			// The fallback of 11 matches the item's SetDefaultDropDownRows.
			get => BaseProperties?.DropDownRows ?? 11;
			set {
				if(BaseProperties != null)
					BaseProperties.DropDownRows = value;
			}
		}

		[
		DefaultValue(HtmlTextBoxBase.EditSize.Default), Localizable(true), DXCategory("Layout"),
		]
		public HtmlTextBoxBase.EditSize EditorSize {
			get => BaseProperties?.EditorSize ?? default;
			set {
				if(BaseProperties != null)
					BaseProperties.EditorSize = value;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DXCategory("Layout"),
		Editor("CYMENEX.XtraEditors.Design.HtmlContentEditor, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(UITypeEditor)),
		]
		public HtmlTemplate HtmlTemplate => BaseProperties?.HtmlTemplate;
		bool ShouldSerializeHtmlTemplate() {
			return BaseProperties != null && BaseProperties.ShouldSerializeHtmlTemplate();
		}
		void ResetHtmlTemplate() { BaseProperties.ResetHtmlTemplate(); }

		void ISupportInitialize.BeginInit() { Properties.BeginInit(); }
		void ISupportInitialize.EndInit() { Properties.EndInit(); }

		string ISupportDefaultDxHtmlContent.DefaultTemplate => BaseProperties.DefaultTemplate;
		string ISupportDefaultDxHtmlContent.DefaultStyles => BaseProperties.DefaultStyles;

		#region Tooltips

		[
		Category("ToolTip"),
		DefaultValue(HtmlTextBoxBase.EditToolTipAnchor.LeadingIcon),
		]
		public HtmlTextBoxBase.EditToolTipAnchor WarningTooltipAnchor {
			get => BaseProperties?.WarningToolTipAnchor ?? HtmlTextBoxBase.EditToolTipAnchor.LeadingIcon;
			set {
				if(BaseProperties != null)
					BaseProperties.WarningToolTipAnchor = value;
			}
		}

		[
		Category("ToolTip"),
		]
		public ToolTipLocation WarningToolTipLocation {
			get => BaseProperties?.WarningToolTipLocation ?? ToolTipLocation.BottomCenter;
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

		#endregion Tooltips

		protected override RepositoryItem CreateRepositoryItemCore() {
			return new HtmlLookUpBaseProperties();
		}

		protected override TextEditController.TextEditController CreateEditControllerInstance() {
			return new HtmlLookUpBaseController(this);
		}

		protected internal override bool AdvancedMode => true;

		/// <summary>
		/// A Default answer becomes True, while an explicit False from the query is kept.
		/// </summary>
		protected override DefaultBoolean RaiseQueryAdvancedMode(DefaultBoolean useAdvancedMode) {
			if(useAdvancedMode == DefaultBoolean.Default)
				return DefaultBoolean.True;
			return useAdvancedMode;
		}

		HtmlLookUpBaseProperties.HtmlLookUpBaseViewInfo HtmlLookUpViewInfo => (HtmlLookUpBaseProperties.HtmlLookUpBaseViewInfo)ViewInfo;
		/// <summary>
		/// Style invalidation does nothing until a root element exists, so this only matters after
		/// a layout has run.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e) {
			HtmlLookUpViewInfo.UpdateRootElementStyle();
			base.OnHandleCreated(e);
		}

		protected override void OnLookAndFeelChanged(object sender, EventArgs e) {
			base.OnLookAndFeelChanged(sender, e);
			HtmlLookUpViewInfo.UpdateRootElementStyle();
		}

		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);
			HtmlLookUpViewInfo.SetRootElementEnabled(Enabled);
		}

		protected override void OnGotFocus(EventArgs e) {
			HtmlLookUpViewInfo.OnGotFocus();
			base.OnGotFocus(e);
		}
		protected override void OnLostFocus(EventArgs e) {
			HtmlLookUpViewInfo.OnLostFocus();
			base.OnLostFocus(e);
		}

		/// <summary>
		/// Non-empty error text marks the HTML tree invalid so that its styles can react, and the
		/// content is re-measured.
		/// </summary>
		protected override void OnErrorTextChanged() {
			base.OnErrorTextChanged();
			HtmlLookUpViewInfo.SetInvalid(!string.IsNullOrEmpty(ErrorText));
			HtmlLookUpViewInfo.UpdateRootElementTexts();
		}

		protected internal override void OnErrorInfoChanged() {
			base.OnErrorInfoChanged();
			HtmlLookUpViewInfo.SetInvalid(!string.IsNullOrEmpty(ErrorText));
			HtmlLookUpViewInfo.UpdateRootElementTexts();
		}

		/// <summary>
		/// With mask settings, the inner editor's selection is left as it is during auto-suggest.
		/// </summary>
		protected override void UpdateInnerEditorSelectionOnAutoSuggest(int start, int length) {
			if(Properties.HasMaskSettings)
				return;
			base.UpdateInnerEditorSelectionOnAutoSuggest(start, length);
		}

		#region Tooltips

		protected virtual ToolTipController GetToolTipController() {
			return ToolTipController ?? ToolTipController.DefaultController;
		}
		/// <summary>
		/// The base editor never claims the leading icon hover; a derived editor returns true to
		/// take it.
		/// </summary>
		protected internal virtual bool QueryLeadingIconTooltip() {
			return false;
		}
		/// <summary>
		/// The Editor anchor ties the hint to the whole control; any other anchor places it at the
		/// bottom-left corner of the hovered object's bounds.
		/// </summary>
		protected virtual void ShowLeadingIconTooltip(ToolTipController controller, ToolTipControllerShowEventArgs showArgs) {
			if(WarningTooltipAnchor == HtmlTextBoxBase.EditToolTipAnchor.Editor)
				controller.ShowHint(showArgs, this);
			else
				controller.ShowHint(showArgs, new Point(showArgs.ObjectBounds.Left, showArgs.ObjectBounds.Bottom));
		}
		protected virtual void HideLeadingIconTooltip() {
			if(GetToolTipController() is var controller && controller != null)
				controller.HideHint();
		}

		#endregion Tooltips

		#region IHtmlEditor

		/// <summary>
		/// Pressing the drop-down icon starts auto-suggest, and the result tells the item whether
		/// the press was handled.
		/// </summary>
		protected internal virtual bool OnShowDropDown() {
			return StartAutoSuggest();
		}
		/// <summary>
		/// Delegates to the item, which places the popup below the border element.
		/// </summary>
		protected override Point GetDropDownOrigin(Point editorLocation) {
			return BaseProperties.GetDropDownOrigin(editorLocation);
		}

		ICustomDxHtmlPreview ISupportCustomDxHtmlPreview.CreatePreview() {
			return CreateHtmlEditorPreview();
		}
		protected virtual ICustomDxHtmlPreview CreateHtmlEditorPreview() {
			return null;
		}

		/// <summary>
		/// Reading the preview control puts the item into preview mode for good, so template fields
		/// without data show as {name}.
		/// </summary>
		Control ICustomDxHtmlPreview.Control {
			get {
				BaseProperties?.SetIsPreview();
				return this;
			}
		}
		/// <summary>
		/// Applies the edited template to this editor's own template object.
		/// </summary>
		void ICustomDxHtmlPreview.UpdatePreview(HtmlTemplate template) {
			HtmlTemplate.Assign(template);
		}

		/// <summary>
		/// The base item offers the two label names as bindable fields.
		/// </summary>
		string[] IDxHtmlDesignerDataProvider.GetFields() {
			return BaseProperties?.GetFields();
		}
		object IDxHtmlDesignerDataProvider.GetHtmlImages() {
			return BaseProperties?.GetHtmlImages();
		}
		#endregion IHtmlEditor

	}
}
