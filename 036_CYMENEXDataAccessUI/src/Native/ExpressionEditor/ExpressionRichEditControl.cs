/*
 * A rich edit control used as the expression editor's text area and exposed to the intellisense
 * logic through IIntelliSenseRichEdit. The constructor removes formatting, hyperlink, bookmark,
 * list, comment and line-numbering commands from the context menu. The background color follows
 * the read-only state and the active skin, and is recomputed when the look and feel changes. Once
 * a window handle exists, resize handling is deferred to the message loop. The caret position is
 * exposed as an integer offset, and the remaining interface members pass straight to the base
 * control.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

using System.ComponentModel;

using CYMENEX.Skins;
using CYMENEX.DataAccess.Native.ExpressionEditor;
using CYMENEX.Data.Platform.Compatibility;
using CYMENEX.Utils;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils.Menu;
using IIntelliSenseRichEdit = CYMENEX.DataAccess.Native.ExpressionEditor.IIntelliSenseRichEdit;

namespace CYMENEX.DataAccess.UI.Native.ExpressionEditor {
	[ToolboxItem(false)]
	public class ExpressionRichEditControl : RichEditControl, IIntelliSenseRichEdit {
		static readonly Color defaultBackgroundColor = Color.White;

		/// <summary>
		/// Runs once, before the first instance is created or any static member is used.
		/// </summary>
		static ExpressionRichEditControl() {
			DesktopBridge.Install();
		}

		public ExpressionRichEditControl() {
			SetDocumentOptions();
			// The removal runs each time the menu is about to show, so the trimmed menu is rebuilt
			// every time.
			PopupMenuShowing += (_, e) => {
				e.Menu.RemoveMenuItem(RichEditCommandId.ShowFontForm);
				e.Menu.RemoveMenuItem(RichEditCommandId.ShowParagraphForm);
				e.Menu.RemoveMenuItem(RichEditCommandId.DecreaseIndent);
				e.Menu.RemoveMenuItem(RichEditCommandId.IncreaseIndent);
				e.Menu.RemoveMenuItem(RichEditCommandId.NewCommentContentMenu);
				e.Menu.RemoveMenuItem(RichEditCommandId.ShowHyperlinkForm);
				e.Menu.RemoveMenuItem(RichEditCommandId.CreateHyperlink);
				e.Menu.RemoveMenuItem(RichEditCommandId.ShowBookmarkForm);
				e.Menu.RemoveMenuItem(RichEditCommandId.CreateBookmark);
				e.Menu.RemoveMenuItem(RichEditCommandId.ToggleBulletedListItem);
				e.Menu.RemoveMenuItem(RichEditCommandId.ShowNumberingListForm);
				e.Menu.RemoveMenuItem(RichEditCommandId.ShowLineNumberingForm);
				e.Menu.RemoveMenuItem(RichEditCommandId.ChangeSectionLineNumbering);
			};
		}

		/// <summary>
		/// BeginInvoke needs a handle, so before one exists the base resize runs synchronously.
		/// Afterwards it is posted to run after the current message.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			if(IsHandleCreated) {
				BeginInvoke(new Action(() => base.OnResize(e)));
			}
			else {
				base.OnResize(e);
			}
		}

		/// <summary>
		/// Order of choice: read-only uses the disabled-control color, and a missing script skin
		/// element uses the window color. A non-zero alpha combines the skin color with that alpha,
		/// for example alpha 128 gives a half-transparent color. A non-empty skin color is used as
		/// is, and anything else falls back to the window color.
		/// </summary>
		Color BackgroundColor {
			get {
				if(ReadOnly)
					return GetDefaultColor(CommonColors.DisabledControl);
				SkinElement skin = ReportsSkins.GetSkin(LookAndFeel)[ReportsSkins.SkinScriptControl];
				if(skin == null)
					return GetDefaultColor(CommonColors.Window);
				Color back = skin.Properties.GetColor("BackgroundColor");
				int alpha = skin.Properties.GetInteger("BackgroundColorAlpha");
				if(alpha != 0) return Color.FromArgb(alpha, back);
				if(back != Color.Empty) return back;
				return GetDefaultColor(CommonColors.Window);
			}
		}

		/// <summary>
		/// Falls back to white when the look and feel has no common skin.
		/// </summary>
		Color GetDefaultColor(string name) {
			return CommonSkins.GetSkin(LookAndFeel)?.Colors[name] ?? defaultBackgroundColor;
		}

		internal void UpdateBackgroundColor() {
			ActiveView.BackColor = BackgroundColor;
		}

		void SetDocumentOptions() {
		}

		protected override void OnLookAndFeelChanged(object sender, EventArgs e) {
			base.OnLookAndFeelChanged(sender, e);
			UpdateBackgroundColor();
		}
		/// <summary>
		/// The inner control starts with the default appearance font's name and size.
		/// </summary>
		protected override InnerRichEditControl CreateInnerControl() {
			return new ExpressionInnerRichEditControl(this, AppearanceObject.DefaultFont.Name, AppearanceObject.DefaultFont.Size);
		}
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
			Justification = "value is struct.")]
		public RichEditBrushBase CreateBrush(Color color) {
			return new RichEditBrush(color);
		}
		public int CaretPosition {
			get { return Document.CaretPosition.ToInt(); }
			// Negative values and the current position are ignored, so the caret is not reassigned
			// needlessly.
			set {
				if(CaretPosition == value || value < 0)
					return;
				Document.CaretPosition = Document.CreatePosition(value);
			}
		}
		Rectangle IIntelliSenseRichEdit.GetLayoutLogicalBoundsFromPosition(DocumentPosition position) {
			return GetLayoutLogicalBoundsFromPosition(position);
		}
		bool IIntelliSenseRichEdit.Focus() {
			return Focus();
		}
		Point IIntelliSenseRichEdit.PointToScreen(Point clientPoint) {
			return PointToScreen(clientPoint);
		}
		DocumentPosition IIntelliSenseRichEdit.GetPositionFromPoint(PointF clientPoint) {
			return GetPositionFromPoint(clientPoint);
		}
		Rectangle IIntelliSenseRichEdit.GetBoundsFromPosition(DocumentPosition caretPosition) {
			return GetBoundsFromPosition(caretPosition);
		}
		void IIntelliSenseRichEdit.Invalidate() {
			Invalidate();
		}
	}
}
