namespace CYMENEX.XtraGrid.Views.Grid {
	using System.Windows.Forms;
	using CYMENEX.XtraGrid.UserDesigner;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraGrid.Drawing;
	using CYMENEX.XtraGrid.Columns;
	using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
	using CYMENEX.XtraGrid.Views.Layout;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.Data;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Text;
	using CYMENEX.XtraGrid.Views.Base;
	using CYMENEX.Data.Selection;
}
