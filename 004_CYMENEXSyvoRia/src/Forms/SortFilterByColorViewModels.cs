/*
 * Four color dialog view models that differ from their shared base only in the localized caption
 * and operation text they return. The sort and filter variants for the same color source reuse one
 * caption string, so the operation text alone tells sorting from filtering.
 */
#region Using Directives

using System.Collections.Generic;
using System.Drawing;
using CYMENEX.SyvoRia.Localization;

#endregion

namespace CYMENEX.SyvoRia.Forms {
	/// <summary>
	/// Passes the control and candidate colors unchanged to the base; the cell color caption is
	/// shared with FilterByCellColorViewModel.
	/// </summary>
	public class SortByCellColorViewModel : SortFilterByColorViewModel {
		public SortByCellColorViewModel(ISpreadsheetControl control, List<Color> availableColors)
			: base(control, availableColors) {
		}
		public override string Caption {
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.SortFilterByColorForm_CellColorCaption); }
		}
		public override string TypeOperationText {
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.SortFilterByColorForm_SortByCellColorTypeOperation); }
		}
		public override void ApplyChanges() {
		}
	}
	/// <summary>
	/// Shares its font color caption with FilterByFontColorViewModel; only the operation text
	/// string differs.
	/// </summary>
	public class SortByFontColorViewModel : SortFilterByColorViewModel {
		public SortByFontColorViewModel(ISpreadsheetControl control, List<Color> availableColors)
			: base(control, availableColors) {
		}
		public override string Caption {
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.SortFilterByColorForm_FontColorCaption); }
		}
		public override string TypeOperationText {
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.SortFilterByColorForm_SortByFontColorTypeOperation); }
		}
		public override void ApplyChanges() {
		}
	}
	/// <summary>
	/// Same caption as SortByCellColorViewModel, paired with the filter operation text.
	/// </summary>
	public class FilterByCellColorViewModel : SortFilterByColorViewModel {
		public FilterByCellColorViewModel(ISpreadsheetControl control, List<Color> availableColors)
			: base(control, availableColors) {
		}
		public override string Caption {
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.SortFilterByColorForm_CellColorCaption); }
		}
		public override string TypeOperationText {
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.SortFilterByColorForm_FilterByCellColorTypeOperation); }
		}
		public override void ApplyChanges() {
		}
	}
	public class FilterByFontColorViewModel : SortFilterByColorViewModel {
		public FilterByFontColorViewModel(ISpreadsheetControl control, List<Color> availableColors)
			: base(control, availableColors) {
		}
		public override string Caption {
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.SortFilterByColorForm_FontColorCaption); }
		}
		public override string TypeOperationText {
			// Both strings are fetched from the localizer on every read rather than cached.
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.SortFilterByColorForm_FilterByFontColorTypeOperation); }
		}
		public override void ApplyChanges() {
		}
	}
}
