/*
 * Paints the pick items of a time-span popup for days, hours, minutes, seconds and milliseconds.
 * Each provider subclass creates its matching painter subclass. That painter turns the item's
 * index and increment into a number and hands it to a shared PickItemsPainter for drawing, adding
 * a localized unit caption when that painter says a description should be drawn. Subclasses change
 * only the caption and, for milliseconds, the digit length passed along. The calculator's
 * Calculate method has an empty body.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.Data.DataProcessing;
using CYMENEX.Data.Filtering;
using CYMENEX.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Printing.Core.Native;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.ObjectSkins;
using CYMENEX.Utils.Drawing.ObjectSkins.GridElements;
using CYMENEX.Utils.Native;
using CYMENEX.Utils.Win;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Popups;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Skins;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Popup {
	[ToolboxItem(false)]
	public class TimeSpanElementsItemsPainter : ItemPainterBase {
		public TimeSpanElementsItemsPainter() {
			Painter = new PickItemsPainter();
		}
		/// <summary>
		/// A single PickItemsPainter is created per painter instance and does the number formatting
		/// and drawing.
		/// </summary>
		protected PickItemsPainter Painter { get; private set; }
		protected override void DrawCore(GraphicsCache cache, PickItemInfo info, IPickItemsContainerDrawInfo drawInfo) {
			// The drawn value is the index scaled by the item's increment: index 3 with increment
			// 15 gives 45. The cast means every item reaching this painter must be a
			// TimeSpanPickItemInfo, or an InvalidCastException is thrown.
			var text = Painter.ConvertIntToString(info.ItemIndex * ((TimeSpanPickItemInfo)info).Increment, StringLength);
			// The caption is empty unless the shared painter decides this item should carry a
			// description.
			var description = Painter.ShouldDrawDescription(info) ? LocalizedString : string.Empty;
			Painter.DrawItem(cache, drawInfo, info, text, description);
		}
		/// <summary>
		/// The base returns an empty caption, so a unit caption appears only through the subclass
		/// overrides below.
		/// </summary>
		protected virtual string LocalizedString {
			get { return string.Empty; }
		}
		/// <summary>
		/// Reports the raw item index, not the value scaled by the increment that DrawCore shows.
		/// </summary>
		protected internal override string GetAccessibleText(PickItemInfo info) {
			return info.ItemIndex.ToString();
		}
		/// <summary>
		/// Length passed to ConvertIntToString for every unit except milliseconds.
		/// </summary>
		protected override int StringLength {
			get { return 2; }
		}
	}

	[ToolboxItem(false)]
	public class TimeSpanItemsCalculator : IItemCalculator {
		/// <summary>
		/// Empty body, so items are left exactly as they arrive.
		/// </summary>
		void IItemCalculator.Calculate(GraphicsInfo gInfo, PickItemInfo info, object itemData) {
		}
	}

	public class TimeSpanDaysItemsProvider : TimeSpanElementsItemsProvider {
		protected override IItemPainter CreatePainter() {
			return new TimeSpanDaysItemsPainter();
		}
	}
	public class TimeSpanDaysItemsPainter : TimeSpanElementsItemsPainter {
		protected override string LocalizedString {
			get { return Localizer.Active.GetLocalizedString(StringId.Days); }
		}
	}

	public class TimeSpanHoursItemsProvider : TimeSpanElementsItemsProvider {
		protected override IItemPainter CreatePainter() {
			return new TimeSpanHoursItemsPainter();
		}
	}
	public class TimeSpanHoursItemsPainter : TimeSpanElementsItemsPainter {
		protected override string LocalizedString {
			get { return Localizer.Active.GetLocalizedString(StringId.Hours); }
		}
	}

	public class TimeSpanMinutesItemsProvider : TimeSpanElementsItemsProvider {
		protected override IItemPainter CreatePainter() {
			return new TimeSpanMinutesItemsPainter();
		}
	}
	public class TimeSpanMinutesItemsPainter : TimeSpanElementsItemsPainter {
		protected override string LocalizedString {
			get { return Localizer.Active.GetLocalizedString(StringId.Mins); }
		}
	}

	public class TimeSpanSecondsItemsProvider : TimeSpanElementsItemsProvider {
		protected override IItemPainter CreatePainter() {
			return new TimeSpanSecondsItemsPainter();
		}
	}
	public class TimeSpanSecondsItemsPainter : TimeSpanElementsItemsPainter {
		protected override string LocalizedString {
			get { return Localizer.Active.GetLocalizedString(StringId.Secs); }
		}
	}

	public class TimeSpanMillisecondsItemsProvider : TimeSpanElementsItemsProvider {
		protected override IItemPainter CreatePainter() {
			return new TimeSpanMillisecondsItemsPainter();
		}
	}
	public class TimeSpanMillisecondsItemsPainter : TimeSpanElementsItemsPainter {
		protected override string LocalizedString {
			get { return Localizer.Active.GetLocalizedString(StringId.Millisecs); }
		}
		/// <summary>
		/// Milliseconds pass 3 as the length, where the other units pass 2.
		/// </summary>
		protected override int StringLength {
			get { return 3; }
		}
	}
}
