/*
 * Declares drawing callbacks and painter contracts: DrawDelegate and DrawAtPageDelegate hand a
 * GraphicsCache to drawing code, the first also with a custom mark exporter. IDecoratorPainter
 * draws decorators across page view infos, and IHeaderFooterDecoratorPainterOwner supplies offsets
 * and colors for header and footer lines and marks.
 */
#pragma warning disable 1591

namespace CYMENEX.IxriVik.Painters {
	#region DrawDelegate
    using CYMENEX.IxriVik.Layout.Export;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Office.Drawing;
    using System.Drawing;
    using CYMENEX.IxriVik.Internal.PrintLayout;

    public delegate void DrawDelegate(GraphicsCache cache, ICustomMarkExporter customMarkExporter);
	#endregion

	#region DrawAtPageDelegate
	public delegate void DrawAtPageDelegate(GraphicsCache cache);
	#endregion

	#region IDecoratorPainter
	public interface IDecoratorPainter {
        void DrawDecorators(Painter painter, PageViewInfoCollection viewInfos);
    }
	#endregion
	public interface IHeaderFooterDecoratorPainterOwner {
		int LeftHeaderFooterLineOffset { get; }
		int RightHeaderFooterLineOffset { get; }
		Color HeaderFooterLineColor { get; }
		Color HeaderFooterMarkBackColor { get; }
		Color HeaderFooterMarkTextColor { get; }
	}
}

#pragma warning restore 1591
