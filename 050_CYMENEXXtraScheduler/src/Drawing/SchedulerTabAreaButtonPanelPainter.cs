/*
 * Holds the button panel painters for the scheduler tab area. The plain painter adds nothing to
 * its base. The skin painter keeps the right-to-left flag and, on each GetButtonPainter call,
 * passes it with the provider cast to UserLookAndFeel into a new
 * SchedulerTabAreaButtonSkinPainter.
 */
using CYMENEX;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.ButtonPanel;

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerTabAreaButtonPanelPainter
	public class SchedulerTabAreaButtonPanelPainter : BaseButtonsPanelPainter {
		public SchedulerTabAreaButtonPanelPainter() {
		}
	}
	#endregion

	#region SchedulerTabAreaButtonPanelSkinPainter
	public class SchedulerTabAreaButtonPanelSkinPainter : BaseButtonsPanelSkinPainter {
		public SchedulerTabAreaButtonPanelSkinPainter(bool isRightToLeft, UserLookAndFeel provider)
			: base(provider) {
			this.isRightToLeft = isRightToLeft;
		}
		UserLookAndFeel LookAndFeel { get { return (UserLookAndFeel)base.Provider; } }
		bool isRightToLeft;
		internal bool IsRightToLeft { get { return isRightToLeft; } }
		public override BaseButtonPainter GetButtonPainter() {
			return new SchedulerTabAreaButtonSkinPainter(this.IsRightToLeft, LookAndFeel);
		}
	}
	#endregion
}
