/*
 * Skin painter for scheduler tab-area buttons. The default element comes from the editors
 * navigator button skin; button elements default to the tab area button, with a separate element
 * for more-resources buttons.
 */
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Buttons;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerTabAreaButtonSkinPainter : SchedulerButtonSkinPainterBase {
		public SchedulerTabAreaButtonSkinPainter(bool isRightToLeft, UserLookAndFeel provider)
			: base(isRightToLeft, provider) {
		}
		protected override SkinElement GetDefaultButtonSkinElement() {
			return EditorsSkins.GetSkin(SkinProvider)[EditorsSkins.SkinNavigatorButton];
		}
		protected override SkinElement GetButtonSkinElement() {
			return SkinPainterHelper.GetSkinElement(LookAndFeel, SchedulerSkins.SkinTabAreaButton);
		}
		protected override SkinElement GetButtonSkinElement(IBaseButton button) {
			if (button is MoreResourcesSchedulerButton)
				return SkinPainterHelper.GetSkinElement(LookAndFeel, SchedulerSkins.SkinMoreResourcesButton);
			else
				return SkinPainterHelper.GetSkinElement(LookAndFeel, SchedulerSkins.SkinTabAreaButton);
		}
		/// <summary>
		/// Builds a new collection with the source image size.
		/// </summary>
		protected override ImageCollection GetSkinnedGlyphs(ImageCollection images, IBaseButton button) {
			ImageCollection skinImages = new ImageCollection();
			skinImages.ImageSize = images.ImageSize;
			// Add-resource and more-resources buttons get the first four source images, so the
			// source must hold at least four. Every other button gets an empty collection.
			if (button is AddResourceSchedulerButton || button is MoreResourcesSchedulerButton) {
				skinImages.Images.Add(images.Images[0]);
				skinImages.Images.Add(images.Images[1]);
				skinImages.Images.Add(images.Images[2]);
				skinImages.Images.Add(images.Images[3]);
			}
			return skinImages;
		}
	}
}
