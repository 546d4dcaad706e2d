/*
 * Mouse handler bound to one picture hyperlink given at construction. TryProcessHyperlinkUriClick
 * creates a picture-hyperlink command for the control and passes it that hyperlink. It then
 * executes the command.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Mouse {
	#region HyperlinkPictureUrlMouseClickHandler
	public class HyperlinkPictureUrlMouseClickHandler : SpreadsheetMouseHandler {
		private readonly IHyperlinkViewInfo iModelHyperlink;
		public HyperlinkPictureUrlMouseClickHandler(ISpreadsheetControl control, IHyperlinkViewInfo iModelHyperlink)
			: base(control) {
			this.iModelHyperlink = iModelHyperlink;
		}
		protected internal void TryProcessHyperlinkUriClick() {
			OpenPictureHyperlinkContextMenuItemCommand command = new OpenPictureHyperlinkContextMenuItemCommand(Control);
			// Assigned before Execute so the command acts on the hyperlink this handler was built
			// with; the constructor does not check it for null.
			command.IModelHyperlink = iModelHyperlink;
			command.Execute();
		}
	}
	#endregion
}
