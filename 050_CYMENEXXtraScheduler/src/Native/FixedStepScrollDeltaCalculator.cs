/*
 * Converts a physical scroll offset into whole logical steps and the pixel distance those steps
 * cover, with one step equal to the screen's horizontal DPI times the configured step.
 */
using System.Drawing;

namespace CYMENEX.XtraScheduler.Native {
	public class FixedStepScrollDeltaCalculator {
		int physicalOffsetStep;
		public FixedStepScrollDeltaCalculator(int physicalOffsetStep) { 
			this.physicalOffsetStep = physicalOffsetStep;
		}
		int PhysicalOffsetStep { get { return physicalOffsetStep; } }
		public ScrollDeltaInfo CalculateDelta(int physicalOffset) {
			ScrollDeltaInfo info = new ScrollDeltaInfo();
			SizeF dpi = GetDpi();
			int singleStepLogicalShiftCorrected = (int)dpi.Width * PhysicalOffsetStep;
			// Integer division truncates and the sign is flipped: with DPI 96, step 1 and offset
			// -200, LogicalDelta is 2 and PhysicalDelta becomes 192.
			info.LogicalDelta = -physicalOffset / singleStepLogicalShiftCorrected;
			info.PhysicalDelta += info.LogicalDelta * singleStepLogicalShiftCorrected;
			return info;
		}
		protected SizeF GetDpi() {
			// A Graphics for the screen is created only to read DPI and is disposed at once.
			using (Graphics gr = Graphics.FromHwnd(System.IntPtr.Zero)) {
				return new SizeF(gr.DpiX, gr.DpiY);
			}
		}
	}
}
