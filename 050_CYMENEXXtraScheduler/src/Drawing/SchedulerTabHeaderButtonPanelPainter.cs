/*
 * Holds the button panel painters for scheduler tab headers. The plain painter adds nothing to its
 * base. The skin painter stores the right-to-left flag and, on each GetButtonPainter call, passes
 * it with the provider cast to UserLookAndFeel into a new SchedulerTabHeaderButtonSkinPainter.
 */
using CYMENEX;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.ButtonPanel;

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerTabHeaderButtonPanelPainter
	public class SchedulerTabHeaderButtonPanelPainter : BaseButtonsPanelPainter {
		public SchedulerTabHeaderButtonPanelPainter() {
		}
	}
	#endregion

	#region SchedulerTabHeaderButtonPanelSkinPainter
	public class SchedulerTabHeaderButtonPanelSkinPainter : BaseButtonsPanelSkinPainter {
		public SchedulerTabHeaderButtonPanelSkinPainter(bool isRightToLeft, UserLookAndFeel provider)
			: base(provider) {
			this.isRightToLeft = isRightToLeft;
		}
		bool isRightToLeft;
		internal bool IsRightToLeft { get { return isRightToLeft; } }
		UserLookAndFeel LookAndFeel { get { return (UserLookAndFeel)base.Provider; } }
		public override BaseButtonPainter GetButtonPainter() {
			return new SchedulerTabHeaderButtonSkinPainter(this.IsRightToLeft, LookAndFeel);
		}
	}
	#endregion
}
