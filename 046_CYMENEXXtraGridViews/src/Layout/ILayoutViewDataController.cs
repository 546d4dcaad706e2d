/*
 * Contract that gives the layout view its card-difference tracker, its card selection controller,
 * and a flag telling whether card arrangement is locked.
 */
namespace CYMENEX.XtraGrid.Views.Layout {
	using CYMENEX.Data;
	using CYMENEX.Data.Native;
	using CYMENEX.Data.Selection;
	using CYMENEX.Data.Constants;
	using CYMENEX.Data.Helpers;
	using CYMENEX.Data.Filter;
	using DC = CYMENEX.Data.PDataColumnConstants;
	using CYMENEX.Data.Cursor;
	using CYMENEX.XtraGrid.Views.Base;
	using CYMENEX.Utils;
	using CYMENEX.Data.Extensions;

	public interface ILayoutViewDataController {
		CardDifferencesController CardDifferences { get; }
		CardSelectionController Selection { get; }
		bool IsArrangeLocked { get; }
	}
}
