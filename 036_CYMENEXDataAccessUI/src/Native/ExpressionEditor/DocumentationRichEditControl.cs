/*
 * A rich edit control, hidden from the toolbox, for showing documentation text. It switches off
 * theme fonts and strips formatting, hyperlink, bookmark, list, comment, cut and paste entries
 * from the context menu before each showing. It also supplies its own documentation-specific inner
 * control.
 */
using System.ComponentModel;
using CYMENEX.Data.Platform.Compatibility;
using CYMENEX.Utils.Menu;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.DataAccess.UI.Native.ExpressionEditor {
	[ToolboxItem(false)]
	public class DocumentationRichEditControl : RichEditControl {
		/// <summary>
		/// Runs once per type, before the first instance is built, so DesktopBridge.Install always
		/// precedes the constructor.
		/// </summary>
		static DocumentationRichEditControl() {
			DesktopBridge.Install();
		}
		public DocumentationRichEditControl() {
			PopupMenuShowing += OnPopupMenuShowing;
			this.Options.Behavior.UseThemeFonts = false;
		}
		/// <summary>
		/// Handled on every popup, so each removal applies each time a menu is about to show.
		/// </summary>
		void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e) {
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
			e.Menu.RemoveMenuItem(RichEditCommandId.CutSelection);
			e.Menu.RemoveMenuItem(RichEditCommandId.PasteSelection);
		}
		/// <summary>
		/// Overrides the base factory so the inner control is the documentation variant from the
		/// non-UI namespace.
		/// </summary>
		protected override InnerRichEditControl CreateInnerControl() {
			return new CYMENEX.DataAccess.Native.ExpressionEditor.DocumentationInnerRichEditControl(this);
		}
	}
}
