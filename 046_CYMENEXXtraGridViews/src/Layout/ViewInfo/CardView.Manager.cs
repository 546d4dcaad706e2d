namespace CYMENEX.XtraGrid.Views.Layout.ViewInfo {
	using CYMENEX.Utils;
	using CYMENEX.XtraGrid.Views.Card.ViewInfo;
	using CYMENEX.Data.Filtering;
	using CYMENEX.XtraGrid.Columns;
	using CYMENEX.XtraGrid.Drawing;
	using CYMENEX.Data;
	using CYMENEX.XtraGrid.UserDesigner;
	using CYMENEX.XtraLayout;
	using CYMENEX.XtraLayout.Customization;
	using CYMENEX.XtraLayout.Converter;
	using CYMENEX.XtraGrid.Views.Layout.Controls;
	using CYMENEX.XtraGrid.Views.Layout;
	using CYMENEX.Data.Filter;
	using CYMENEX.XtraLayout.Filtering;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors;
}
