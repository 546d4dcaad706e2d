using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing
{
	#region YearViewIntermediateViewInfosCalculator
	/// <summary>
	/// Holds no state and no behaviour; constructing it has no effect.
	/// </summary>
	internal class YearViewIntermediateViewInfosCalculator {
		public YearViewIntermediateViewInfosCalculator() { }
	}
	#endregion
}
