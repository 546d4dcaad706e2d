/*
 * Lays out scheduler buttons by centering the image in the content area before the base layout
 * places image and text.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraEditors.Drawing;
using System.Drawing;
using CYMENEX.XtraEditors.Internal;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Handlers;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Mdi;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Frames;
using CYMENEX.Utils.Text;

namespace CYMENEX.XtraScheduler.Buttons.Internal {
	internal class SchedulerBaseButtonInfo : BaseButtonInfo {
		public SchedulerBaseButtonInfo(IBaseButton button, bool verticalRotated = false) : base (button, verticalRotated) { }

		public override Rectangle Bounds {
			get {
				return base.Bounds;
			}
			set {
                base.Bounds = value;
			}
		}

		protected override void CalcImageAndTextBounds(Point offset, Size textSize, Size imageSize, int interval, Rectangle content) {
			// Replaces content with an image-sized rectangle aligned middle-center in the original
			// area, so textSize does not affect this step.
			content = PlacementHelper.Arrange(imageSize, content, System.Drawing.ContentAlignment.MiddleCenter);
			// The base calculation starts from this offset, so it must match the arranged
			// rectangle's corner.
			offset = content.Location;
            base.CalcImageAndTextBounds(offset, textSize, imageSize, interval, content);
        }
    }
}
