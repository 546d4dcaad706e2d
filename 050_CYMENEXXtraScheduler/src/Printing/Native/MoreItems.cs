/*
 * Variant of the More button for printed output. It always shows the localized More string in one
 * shared appearance: black, near-aligned, word-trimmed and vertically centered. It can also report
 * the size that text needs before any instance exists.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler.Printing.Native {
	public class MoreItems : MoreButton {
		/// <summary>
		/// Shared by every instance, so changing it changes all printed More items.
		/// </summary>
		static readonly AppearanceObject staticAppearance;
		static MoreItems() {
			staticAppearance = new AppearanceObject();
			staticAppearance.ForeColor = Color.Black;
			staticAppearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			staticAppearance.TextOptions.Trimming = CYMENEX.Utils.Trimming.Word;
			staticAppearance.TextOptions.VAlignment = VertAlignment.Center;
		}
		public override string Text {
			// Looked up on each read, so it follows the current localization.
			get { return GetLocalizedText(); }
		}
		public override AppearanceObject Appearance {
			get { return staticAppearance; }
		}
		#region public static methods
		public static Size CalculateMinSize(GraphicsInfo gInfo) {
			// The maximum width is Int32.MaxValue, so the width is not constrained. Four pixels of
			// padding are added, so a text 30.2 wide rounds up to 31 and the result is 35 wide.
			Size textSize = Size.Ceiling(staticAppearance.CalcTextSize(gInfo.Cache, GetLocalizedText(), Int32.MaxValue));
			return new Size(textSize.Width + 4, textSize.Height);
		}
		#endregion
		#region static string GetLocalizedText()
		static string GetLocalizedText() {
			return SchedulerLocalizer.GetString(SchedulerStringId.More);
		}
		#endregion
	}
}
