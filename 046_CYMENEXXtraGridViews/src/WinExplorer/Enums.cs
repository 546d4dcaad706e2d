/*
 * WinExplorer view enums: icon selection trigger, selection drawing area, column types, and field
 * types including check box and image.
 */
namespace CYMENEX.XtraGrid.Views.WinExplorer {
	using System.ComponentModel;
	using System.Drawing;

	public enum IconItemSelectionMode { None, Press, Click, Hover }
	public enum SelectionDrawMode { AroundItem, AroundImage }

	public enum WinExplorerViewColumnType { Text, Description }
	public enum WinExplorerViewFieldType { Text, Description, CheckBox, Image }
}
