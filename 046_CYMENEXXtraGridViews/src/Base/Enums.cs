/*
 * Option enums shared by the views: scroll-bar and filter-panel visibility, editor buttons,
 * synchronization and row-update results.
 */
namespace CYMENEX.XtraGrid.Views.Base {

	public enum ScrollVisibility { Never, Always, Auto }
	public enum ShowButtonModeEnum {
		Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell,
		ShowOnlyInEditor
	}

	public enum ShowFilterPanelMode { Default, ShowAlways, Never }

	/// <summary>
	/// Flags: Full equals Data | Visual, which is 3.
	/// </summary>
	[System.Flags]
	public enum SynchronizationMode { None = 0, Data = 1, Visual = 2, Full = Data | Visual }
	public enum UpdateRowResult { Updated, Error, Canceled }
}
