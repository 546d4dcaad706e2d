/*
 * Declares export contracts: flags for drawing paragraph borders, exporters for custom marks and
 * for table borders and corners, and an internal per-page export callback together with the
 * exporter that receives it.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Export {
	#region IPageFloatingObjectExporter
	/// <summary>
	/// These flags combine; for example, IgnoreTopBorder together with UseBetweenBorderAtBottom is
	/// 0x9.
	/// </summary>
	[Flags]
	public enum DrawParagraphBordersFlags {
		None = 0x0,
		IgnoreTopBorder = 0x1,
		IgnoreBottomBorder = 0x2,
		UseBetweenBorderAtTop = 0x4,
		UseBetweenBorderAtBottom = 0x8
	}
	public interface ICustomMarkExporter {
		void ExportCustomMarkBox(CustomMark customMark, Rectangle bounds);
		CustomMarkVisualInfoCollection CustomMarkVisualInfoCollection { get; }
	}
	public interface ITableBorderExporter {
		void ExportTableBorder(TableBorderViewInfoBase border, Rectangle cellBounds);
		void ExportTableBorderCorner(TableLayout.CornerViewInfoBase corner, int x, int y);
	}
	#endregion
	internal delegate void ExportPageAction(Page page);
	internal interface IPageFloatingObjectExporter {
		void ExportPageAreaCore(Page page, PieceTable pieceTable, ExportPageAction action);
	}
}
