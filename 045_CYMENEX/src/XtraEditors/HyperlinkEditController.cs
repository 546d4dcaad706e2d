/*
 * Gives hyperlink editors a look-and-feel that decides their text color. The controller hands the
 * base text-edit controller this look-and-feel, whose color choice falls back from the explicit
 * appearance to the skin element.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors {
	public class HyperlinkEditController : XtraEditors.TextEditController.TextEditController {
		public HyperlinkEditController(XtraEditors.TextEditController.ITextEditControllerOwner owner) : base(owner) {
		}
		/// <summary>
		/// The base controller calls this factory, so every hyperlink controller gets the
		/// hyperlink-specific look-and-feel.
		/// </summary>
		protected override XtraEditors.TextEditController.TextEditEmbeddedLookAndFeel CreateElementsLookAndFeel() {
			return new HyperlinkEditEmbeddedLookAndFeel(this);
		}
	}
	internal class HyperlinkEditEmbeddedLookAndFeel : XtraEditors.TextEditController.TextEditEmbeddedLookAndFeel {
		public HyperlinkEditEmbeddedLookAndFeel(HyperlinkEditController controller)
			: base(controller) {
		}
		/// <summary>
		/// An explicitly set fore color wins. Next comes the skin background element, which is used
		/// only when it exists and the controller draws it. A disabled state uses the skin's
		/// read-only color option. Otherwise the appearance's computed fore color is returned.
		/// </summary>
		public override Color GetTextColor() {
			AppearanceObject appearanceObject = Controller.Owner.Instance.ViewInfo.PaintAppearance;
			Color foreColor = appearanceObject.GetForeColor();
			if(appearanceObject.Options.UseForeColor)
				return foreColor;
			if(this.background != null && Controller.DrawBackgroundSkinElement) {
				if(State == ObjectState.Disabled)
					return this.background.Properties.GetColor(EditorsSkins.OptEditorForeColorReadOnly);
				else
					return this.background.GetForeColor(State, true);
			}
			else
				return foreColor;
		}
	}
}
