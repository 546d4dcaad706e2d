/*
 * Skins scheduler tab header buttons. Every button uses the scheduler tab-header-button element,
 * and the tab page button element from the tab skin is used when that element is null.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler.Buttons;
using CYMENEX;

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerTabHeaderButtonSkinPainter
	public class SchedulerTabHeaderButtonSkinPainter : SchedulerButtonSkinPainterBase {
		public SchedulerTabHeaderButtonSkinPainter(bool isRightToLeft, UserLookAndFeel provider)
			: base(isRightToLeft, provider) {
		}
		/// <summary>
		/// Reads the text-to-button distance from the tab-header-button skin options, with 0 passed
		/// as the default.
		/// </summary>
		internal int GetTextButtonDistance() {
			return SkinPainterHelper.GetSkinIntegerProperty(LookAndFeel, SchedulerSkins.SkinTabHeaderButton, SchedulerSkins.OptTabHeaderButtonTextDistance, 0);
		}
		#region Skin Related
		protected override SkinElement GetDefaultButtonSkinElement() {
			return TabSkins.GetSkin(this.SkinProvider)[TabSkins.SkinTabPageButton];
		}
		protected override SkinElement GetButtonSkinElement() {
			return SkinPainterHelper.GetSkinElement(LookAndFeel, SchedulerSkins.SkinTabHeaderButton);
		}
		/// <summary>
		/// The button is ignored, so all buttons on a tab header share one element.
		/// </summary>
		protected override SkinElement GetButtonSkinElement(IBaseButton button) {
			return GetButtonSkinElement();
		}
		/// <summary>
		/// For a close button, copies the first four frames in order and keeps the source frame
		/// size, so the source needs at least four frames. Any other button gets an empty
		/// collection that has only its size set.
		/// </summary>
		protected override ImageCollection GetSkinnedGlyphs(ImageCollection images, IBaseButton button) {
			ImageCollection result = new ImageCollection();
			result.ImageSize = images.ImageSize;
			if (button is CloseResourceSchedulerButton) {
				result.Images.Add(images.Images[0]);
				result.Images.Add(images.Images[1]);
				result.Images.Add(images.Images[2]);
				result.Images.Add(images.Images[3]);
			}
			return result;
		}
		#endregion
	}
	#endregion
}
