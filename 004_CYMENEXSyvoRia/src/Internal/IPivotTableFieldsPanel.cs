/*
 * Pivot field list panel contract: it is positioned, shown or re-bound with a view model, hidden,
 * and raises load, closing and deferred-layout events.
 */
using System;
using System.Drawing;
using CYMENEX.SyvoRia.Forms;

namespace CYMENEX.SyvoRia.Internal {
	#region IPivotTableFieldsPanel
	public interface IPivotTableFieldsPanel {
		void SetStartPosition(SpreadsheetPivotTableFieldListStartPosition position, Point location);
		void ChangeViewModel(FieldListPanelPivotTableViewModel viewModel);
		void Show(FieldListPanelPivotTableViewModel viewModel);
		void Hide();
		Point Location { get; set; }
		Size Size { get; set; }
		/// <summary>
		/// This is read-only here; DeferLayoutUpdateChanged reports when it changes.
		/// </summary>
		bool DeferLayoutUpdate { get; }
		event EventHandler Load;
		event EventHandler Closing;
		event EventHandler DeferLayoutUpdateChanged;
	}
	#endregion
}
