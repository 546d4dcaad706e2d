/*
 * Tile-view option enums: background color source, separator drawing, focused tile highlight,
 * Kanban print mode, editing mode, custom-draw stages and layout mode.
 */
namespace CYMENEX.XtraGrid.Views.Tile {
	using System.Collections.Generic;

	public enum BackgroundColorMode {
		Default,
		Skin,
		ItemBackground
	}

	public enum DrawItemSeparatorsMode {
		None,
		Horizontal,
		Vertical,
		All
	}

	public enum HighlightFocusedTileStyle {
		Default,
		Border,
		BorderAndContent,
		Content,
		None
	}

	public enum KanbanPrintMode {
		Standard,
		Board
	}

	public enum TileViewEditingMode {
		Disabled,
		EditForm,
		HtmlTemplate
	}

	/// <summary>
	/// Stages of drawing an item: the tile, the check mark and the selection.
	/// </summary>
	public enum TileViewItemCustomDrawProcess {
		DrawTile,
		DrawCheckMark,
		DrawSelection
	}

	public enum TileViewLayoutMode {
		Default,
		Kanban,
		List
	}
}
