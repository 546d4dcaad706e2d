namespace CYMENEX.XtraGrid.Views.Layout.ViewInfo {
	using CYMENEX.Utils;
	using CYMENEX.XtraGrid.Columns;
	using CYMENEX.XtraGrid.Drawing;
	using CYMENEX.XtraLayout.ViewInfo;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Filtering.Columns;
}
