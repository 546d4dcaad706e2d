/*
 * Paints an editor's background with the text-edit element of the current skin. Draw finds the
 * element through GetSkinTextEdit and builds its draw info through GetSkinInfoTextEdit, then hands
 * both to the skin element painter. It returns false without drawing if either step yields null.
 */
namespace CYMENEX.XtraEditors.TextEditController {
	using CYMENEX.Skins;
	using CYMENEX.XtraEditors.ViewInfo;
	using System.Drawing;
	using CYMENEX.Utils.Drawing;
	public class EditorBackgroundPainter {
		public EditorBackgroundPainter(BaseEditViewInfo vi) {
			this.ViewInfo = vi;
		}
		protected BaseEditViewInfo ViewInfo { get; private set; }
		public bool Draw(GraphicsCache cache, Rectangle bounds) {
			var element = GetSkinTextEdit(ViewInfo.LookAndFeel.ActiveLookAndFeel);
			if (element == null) return false;
			var info = GetSkinInfoTextEdit(element, bounds);
			if (info == null) return false;
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
			return true;
		}
		protected virtual SkinElement GetSkinTextEdit(ISkinProvider provider) {
			return EditorsSkins.GetSkin(provider)[EditorsSkins.SkinTextEdit];
		}
		/// <summary>
		/// When the owner edit has a text edit controller, state and image index come from the
		/// controller's element look-and-feel. A non-controller owner gets the view info state and
		/// image index -1. If the controller is null, the info keeps its constructor defaults.
		/// </summary>
		protected virtual SkinElementInfo GetSkinInfoTextEdit(SkinElement element, Rectangle bounds) {
			var info = new SkinElementInfo(element, bounds);
			if (ViewInfo.OwnerEdit != null && ViewInfo.OwnerEdit is ITextEditControllerOwner) {
				var textController = (ViewInfo.OwnerEdit as ITextEditControllerOwner);
				if (textController.EditController != null) {
					var elLookAndFeel = textController.EditController.ViewInfo.ElementsLookAndFeel;
					info.State = elLookAndFeel.State;
					info.ImageIndex = elLookAndFeel.ImageIndex;
				}
			}
			else {
				info.State = ViewInfo.State;
				info.ImageIndex = -1;
			}
			return info;
		}
	}
}
