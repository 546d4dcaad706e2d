/*
 * Year View display options built on the Month View ones, with no status strip and no continuation
 * arrows by default.
 */
using System.ComponentModel;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler {
	public class YearViewAppointmentDisplayOptionsEx : MonthViewAppointmentDisplayOptionsEx {
		const AppointmentStatusDisplayType YearViewDefaultStatusDisplayType = AppointmentStatusDisplayType.None;
		public YearViewAppointmentDisplayOptionsEx()
			: base() {
			this.StatusDisplayType = AppointmentStatusDisplayType.None;
		}
		/// <summary>
		/// Matches the None set in the constructor and Reset.
		/// </summary>
		[DefaultValue(AppointmentStatusDisplayType.None)]
		public override AppointmentStatusDisplayType StatusDisplayType {
			get { return base.StatusDisplayType; }
			set { base.StatusDisplayType = value; }
		}
		/// <summary>
		/// Hidden from property grids, designer serialization and Xtra serialization; its default
		/// here is None.
		/// </summary>
		[Description(""), EditorBrowsable(EditorBrowsableState.Never), Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
		public override AppointmentContinueArrowDisplayType ContinueArrowDisplayType {
			get { return base.ContinueArrowDisplayType; }
			set { base.ContinueArrowDisplayType = value; }
		}
		internal override AppointmentContinueArrowDisplayType DefaultContinueArrowDisplayType { get { return AppointmentContinueArrowDisplayType.None; } }
		public override void Reset() {
			// Runs after base.Reset, so the status display ends as None rather than the value the
			// base restores.
			base.Reset();
			this.StatusDisplayType = AppointmentStatusDisplayType.None;
		}
	}
}
