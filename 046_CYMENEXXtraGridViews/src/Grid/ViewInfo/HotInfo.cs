namespace CYMENEX.XtraGrid.Views.Grid.ViewInfo {
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using CYMENEX.Utils;
	using CYMENEX.Data;
	using CYMENEX.XtraGrid.Columns;
	using CYMENEX.Drawing;
	using CYMENEX.XtraGrid.Drawing;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Helpers;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.XtraGrid.Views.Base;
	using CYMENEX.Utils.Text;
}
