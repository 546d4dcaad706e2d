/*
 * Lists the eight named display styles for the WinExplorer view.
 */
using System.Collections.Generic;

namespace CYMENEX.XtraGrid.Views.WinExplorer {
	public enum WinExplorerViewStyle {
		Default,
		ExtraLarge,
		Large,
		Medium,
		Small,
		Tiles,
		List,
		Content,
	}
}
