/*
 * Skinned header painter that hands its right-to-left flag and look-and-feel to its base and adds
 * nothing else.
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraScheduler.Drawing {
	public class HorizontalMonthHeaderSkinPainter : SchedulerHeaderSkinPainter {
		public HorizontalMonthHeaderSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft, lookAndFeel)
		{
		}
	}
}
