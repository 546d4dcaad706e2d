/*
 * Feeds an HTML message box's template from its message arguments: the icon, message text and
 * check box caption are looked up by field name. The root element also gets style settings so the
 * box sizes itself. Any other field or image name is passed to the base painter. A second painter,
 * for dialog forms, turns off applying the HTML size.
 */
using System;
using CYMENEX.Buffered;
using CYMENEX.Data;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DirectXForm.Attributes;
using CYMENEX.Utils.DirectXForm.Painter;
using CYMENEX.Utils.DirectXForm.Model;
using CYMENEX.Utils.Localization.Internal;
using CYMENEX.Utils.DirectXForm.Html;
using CYMENEX.Utils.Html;
using CYMENEX.Utils;
using CYMENEX.Utils.DirectXForm;
using CYMENEX.Utils.Html.Model;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Html;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors {
	public class HtmlMessageBoxFormPainter : HtmlMessageFormBasePainter {
		internal const string IconFieldName = "MessageIcon";
		internal const string TextFieldName = "MessageText";
		internal const string CheckBoxTextFieldName = "MessageCheckBoxText";
		public HtmlMessageBoxFormPainter(HtmlMessageBoxForm form, CYMENEX.Skins.ISkinProvider style) : base(form, style) { }
		public new HtmlMessageBoxForm OwnerForm { get { return (HtmlMessageBoxForm)Owner; } }
		/// <summary>
		/// Base runs first, so verticalIndent keeps the base value, and the style properties below
		/// are set after base has changed the root.
		/// </summary>
		protected override void UpdateRootElementMargins(DxHtmlElement root, out int verticalIndent) {
			base.UpdateRootElementMargins(root, out verticalIndent);
			// Only custom elements get auto height and inline-block display, but every root gets
			// the minimum width.
			if(root is DxHtmlCustomElement) {
				root.Style.SetProperty("height", "auto");
				root.Style.SetProperty("display", "inline-block");
			}
			// 136.ToString() yields "136", with no unit attached.
			root.Style.SetProperty("min-width", 136.ToString());
		}
		public new XtraMessageBoxArgs Message { get { return (XtraMessageBoxArgs)((HtmlMessageFormBase)OwnerForm).Message; } }
		public override void Dispose() {
			base.Dispose();
		}
		protected override FormHtmlGraphicsCache CreateHtmlGraphicsCache(GraphicsCache cache, DirectXFormPainterBase painter, UserLookAndFeel lf) {
			return new HtmlMessageBoxFormGraphicsCache(cache, painter, lf);
		}
		protected override object GetImage(string imageId, bool field, DxHtmlElementBase element) {
			// String Equals here is an exact, case-sensitive comparison, so "messageicon" would
			// fall through to the base lookup.
			if(object.Equals(IconFieldName, imageId)) {
				// An SVG image wins; otherwise the image is resolved for the form's active look
				// and feel in the Normal state.
				if(Message.ImageOptions.HasSvgImage) return Message.ImageOptions.SvgImage;
				return Message.ImageOptions.GetImage(((UserLookAndFeel)((XtraForm)OwnerForm).LookAndFeel).ActiveLookAndFeel, ObjectState.Normal);
			}
			return base.GetImage(imageId, field, element);
		}
		protected override string GetDisplayValue(string fieldName, DxHtmlElementBase element) {
			// With no message, every field, including the known ones, goes to the base lookup.
			if(Message != null) { 
				if(object.Equals(TextFieldName, fieldName)) 
					return Message.Text;
				if(object.Equals(CheckBoxTextFieldName, fieldName))
					return GetCheckBoxText();
			}
			return base.GetDisplayValue(fieldName, element);
		}
		internal string GetCheckBoxText() {
			// A null or empty custom caption falls back to the localized default text.
			if(string.IsNullOrEmpty(Message.DoNotShowAgainCheckBoxText))
				return CYMENEX.XtraEditors.Controls.Localizer.Active.GetLocalizedString(CYMENEX.XtraEditors.Controls.StringId.XtraMessageBoxDoNotShowThisMessageAgain);
			return Message.DoNotShowAgainCheckBoxText;
		}
	}
	public class HtmlDialogFormPainter : HtmlMessageFormBasePainter {
		public HtmlDialogFormPainter(HtmlMessageFormBase form, CYMENEX.Skins.ISkinProvider style) : base(form, style) { }
		private HtmlDialogForm OwnerForm { get { return (HtmlDialogForm)Owner; } }
		private XtraDialogArgs Message { get { return (XtraDialogArgs)((HtmlMessageFormBase)OwnerForm).Message; } }
		protected override bool CanApplyHtmlSize { get { return false; } }
	}
}
