namespace CYMENEX.XtraGrid.Views.Layout.ViewInfo {
	using CYMENEX.Utils;
	using CYMENEX.XtraLayout;
	using CYMENEX.XtraLayout.ViewInfo;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.XtraGrid.Views.Card.ViewInfo;
	using CYMENEX.XtraGrid.Drawing;
	using CYMENEX.XtraGrid.Repository;
	using CYMENEX.Data;
	using CYMENEX.XtraGrid.Columns;
	using CYMENEX.XtraGrid.Views.Layout.Events;
	using DC = CYMENEX.Data.PDataColumnConstants;
	using ColumnView = CYMENEX.XtraGrid.Views.Grid.ColumnView;
	using CYMENEX.Data.Selection;
	using CYMENEX.Data.Constants;
	using CYMENEX.XtraGrid.Views.Base;
	using SData = CYMENEX.Data.Utils.Data.ClassicReflection.Types.J2SAgent;
}
