namespace CYMENEX.XtraGrid.Views.Layout.ViewInfo {
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraLayout.ViewInfo;
	using CYMENEX.XtraGrid.Drawing;
	using CYMENEX.XtraGrid.Columns;
	using CYMENEX.Drawing.Appearance;
	using SData = CYMENEX.Data.Utils.Data.ClassicReflection.Types.J2SAgent;
}
