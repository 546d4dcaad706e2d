/*
 * Custom HTML elements for the HTML-based message box. Calling Register binds each class to its
 * tag so the document creates that class for the tag. When an element is attached,
 * ConnectedCallback lays it out as a flex row and takes its padding from the owning message, if
 * there is one. The checkbox stores its checked state as a custom state that each click toggles.
 * It paints itself through the look-and-feel check painter, sizing its glyph from that painter and
 * its caption from the message's appearance.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Internal;
using CYMENEX.Utils.Html.Painter;
using CYMENEX.Utils.Html.Painter.Internal;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.ViewInfo;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.XtraEditors.DXErrorProvider;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Data.Helpers;
using CYMENEX.Utils.Html.Painter.Elements;
using CYMENEX.Utils.Html.ViewInfo.Elements;

namespace CYMENEX.XtraEditors.Internal {
	internal class DxMessageContent : DxMessageComponent {
		public static string Tag = "dx-message-content";
		public static void Register() {
			DxHtmlDocument.Define<DxMessageContent>(Tag);
		}
		public override void ConnectedCallback() {
			base.ConnectedCallback();
			Element.Style.SetProperty("display", "flex");
			Element.Style.SetProperty("flex-direction", "row");
			Element.Style.SetProperty("align-items", "center");
			// Without an owning message no padding is applied. The bottom edge is set to 0 because
			// the footer applies padding.Bottom as its own margin.
			if(Message != null) {
				var padding = Message.GetContentPadding();
				ApplyPadding(new Padding(padding.Left, padding.Top, padding.Right, 0));
			}
		}
	}
	internal class DxMessageFooter : DxMessageComponent {
		public static string Tag = "dx-message-footer";
		public static void Register() {
			DxHtmlDocument.Define<DxMessageFooter>(Tag);
		}
		public override void ConnectedCallback() {
			base.ConnectedCallback();
			Element.Style.SetProperty("display", "flex");
			Element.Style.SetProperty("flex-direction", "row");
			Element.Style.SetProperty("align-items", "center");
			Element.Style.SetProperty("justify-content", GetJustifyContentValue());
			if(Message != null) {
				var padding = Message.GetContentPadding();
				// The content padding is split: its bottom becomes outer margin, its left and
				// right become inner padding, and the top stays 0 so the footer sits directly
				// under the content.
				Element.Style.SetProperty("margin", $"{0}px {0}px {padding.Bottom}px {0}px");
				Element.Style.SetProperty("padding", $"{0}px {padding.Right}px {0}px {padding.Left}px");
			}
		}
		string GetJustifyContentValue() {
			if(Message != null) {
				// When the checkbox is shown, space-between pushes it to one edge and the buttons
				// to the other; the buttons alignment is used only while the checkbox is hidden.
				if(Message.DoNotShowAgainCheckBoxVisible)
					return "space-between";
				else {
					switch(Message.GetButtonsAlignment()) {
						case HorizontalAlignment.Left:
							return "flex-start";
						case HorizontalAlignment.Right:
							return "flex-end";
						case HorizontalAlignment.Center:
							return "center";
						// Any alignment value other than the three named ones falls back to
						// space-between.
						default:
							return "space-between";
					}
				}
			}
			// With no message, an empty value is returned for justify-content.
			return string.Empty;
		}
	}
	internal class DxMessageCheckBox : DxMessageButtonBase {
		public static string Tag = "dx-message-checkbox";
		public static string Id = "message-checkbox";
		public static string CustomState = "--checked";
		/// <summary>
		/// Created in ConnectedCallback and set to null on disconnect; OnItemClick and
		/// GetObjectInfoArgs both read it, so they depend on the element being connected.
		/// </summary>
		CYMENEX.Utils.Html.Internal.ElementInternals customStates;
		public static void Register() {
			DxHtmlDocument.Define<DxMessageCheckBox>(Tag);
		}
		public override void ConnectedCallback() {
			base.ConnectedCallback();
			customStates = AttachInternals();
			AddEventListener("click", OnItemClick);
			SetAttribute("self", this);
			if(Message != null) {
				// A hidden checkbox gets display none, so the footer's flex layout leaves no space
				// for it.
				if(Message.DoNotShowAgainCheckBoxVisible == false)
					Element.Style.SetDisplay(CssDisplay.None);
				else {
					ApplyPadding(Message.GetCheckBoxPadding());
				}
			}

		}
		public override void DisconnectedCallback() {
			RemoveEventListener("click", OnItemClick);
			DetachInternals();
			customStates = null;
			base.DisconnectedCallback();
		}
		void OnItemClick(DxHtmlElementEventArgs args) {
			// Each click flips the custom state, and GetObjectInfoArgs turns its presence into
			// CheckState.Checked.
			if(customStates.States.Has(CustomState))
				customStates.States.Delete(CustomState);
			else
				customStates.States.Add(CustomState);
			// Stopping the bubble and the owner event keeps the click from reaching enclosing
			// elements or the owner's own handler.
			args.CancelBubble = true;
			args.SuppressOwnerEvent = true;
		}
		protected override ObjectPainter CreatePainter(HtmlMessageBoxFormGraphicsCache htmlCache) {
			return CheckPainterHelper.GetPainter(htmlCache.LookAndFeel);
		}
		protected override ObjectInfoArgs CreateObjectInfoArgs(HtmlMessageBoxFormGraphicsCache htmlCache) {
			return new CheckObjectInfoArgs(htmlCache.GraphicsCache, new AppearanceObject());
		}
		protected override ObjectInfoArgs GetObjectInfoArgs(HtmlMessageBoxFormGraphicsCache htmlCache, DxHtmlElementInfoBase elementInfo) {
			CheckObjectInfoArgs info = (CheckObjectInfoArgs)base.GetObjectInfoArgs(htmlCache, elementInfo);
			Size checkBoxSize = GetCheckBoxSize(htmlCache);
			Size checkBoxTextSize = GetCheckBoxTextSize(htmlCache);
			Point location = info.Bounds.Location;
			Point textLocation = info.Bounds.Location;
			// Glyph and caption are each centered vertically in the element bounds: a height of 24
			// with a 16-pixel glyph puts the glyph 4 pixels down. The caption then starts right
			// after the glyph's width.
			location.Y += (info.Bounds.Height - checkBoxSize.Height) / 2;
			textLocation.Y += (info.Bounds.Height - checkBoxTextSize.Height) / 2;
			textLocation.X += checkBoxSize.Width;
			info.GlyphRect = new Rectangle(location, checkBoxSize);
			info.CaptionRect = new Rectangle(textLocation, checkBoxTextSize);
			info.Caption = htmlCache.FormPainter.GetCheckBoxText();
			info.CheckState = customStates.States.Has(CustomState) ? CheckState.Checked : CheckState.Unchecked;
			return info;
		}
		protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
			// Only the message box cache can draw this element; for any other cache it returns
			// false, reporting that nothing was drawn.
			if(cache is HtmlMessageBoxFormGraphicsCache graphicsCache) {
				DxHtmlCustomElementInfo elementInfo = e.ElementInfo as DxHtmlCustomElementInfo;
				ObjectInfoArgs info = GetObjectInfoArgs(graphicsCache, elementInfo);
				var painter = GetPainter(graphicsCache);
				painter.DrawObject(info);
				return true;
			}
			return false;
		}
		protected override Size GetSize(HtmlMessageBoxFormGraphicsCache htmlCache, DxHtmlElementInfoBase elementInfo) {
			Size checkBoxSize = GetCheckBoxSize(htmlCache);
			Size checkBoxTextSize = GetCheckBoxTextSize(htmlCache);
			// Width is glyph plus text laid side by side; height is the taller of the two, since
			// both sit in one row.
			return new Size(checkBoxSize.Width + checkBoxTextSize.Width, System.Math.Max(checkBoxSize.Height, checkBoxTextSize.Height));
		}
		protected virtual Size GetCheckBoxSize(HtmlMessageBoxFormGraphicsCache htmlCache) {
			var painter = GetPainter(htmlCache);
			// The glyph size is the painter's minimal bounds for fresh info args with a new, empty
			// appearance.
			var args = CreateObjectInfoArgs(htmlCache);
			return painter.CalcObjectMinBounds(args).Size;
		}
		protected virtual Size GetCheckBoxTextSize(HtmlMessageBoxFormGraphicsCache htmlCache) {
			return htmlCache.FormPainter.Message.Appearance.CalcTextSizeInt(htmlCache.GraphicsCache, htmlCache.FormPainter.GetCheckBoxText(), 0);
		}
	}
}
