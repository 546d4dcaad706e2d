namespace CYMENEX.XtraGrid.Views.Grid {
	using System.Windows.Forms;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.XtraGrid.Columns;
	using CYMENEX.XtraGrid.Drawing;
	using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
	using CYMENEX.Data.Filter;
	using CYMENEX.Data;
	using CYMENEX.Drawing;
	using CYMENEX.Data.Filtering;
	using CYMENEX.Data.Filtering.Compiler;
	using CYMENEX.XtraPrinting;
	using CYMENEX.XtraGrid.Views.Base.ViewInfo;
	using CYMENEX.Data.Helpers;
	using CYMENEX.Utils;

	using CYMENEX.Utils.Text;
}
