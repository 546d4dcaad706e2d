/*
 * Turns cell fills into printing bricks for one pane of a worksheet export. DrawItemBackground
 * chooses a cell's fill in this order: its display-format fill, then a tile range format that has
 * a fill, then the default fill. ExportFill then emits a gradient, solid or pattern brick. Cell
 * fills go unclipped into the pane's shared clip brick. A range fill is sized to the whole range
 * but placed in a new clip brick cut to the cell, so each cell paints only its own slice. Skin
 * colors used to resolve fill colors come from the base exporter through the provider interface.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Printing;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;

namespace CYMENEX.SyvoRia.Printing;

public class FillExporter : IDocumentModelSkinColorProvider
{
    private readonly WorksheetExporter baseExporter;
    private readonly PaneInfo paneInfo;
    /// <summary>
    /// Used when the cell is null or has neither a display-format fill nor a range format with a
    /// fill, and always by DrawDefaultBackground.
    /// </summary>
    private readonly LayoutCellFill defaultFill;

    #region Init

    public FillExporter(WorksheetExporter baseExporter, PaneInfo paneInfo, LayoutCellFill defaultFill)
    {
        this.baseExporter = baseExporter;
        this.paneInfo = paneInfo;
        this.defaultFill = defaultFill;
    }

    #endregion

    private DocumentModel DocumentModel
    {
        get { return baseExporter.DocumentModel; }
    }

    #region IDocumentModelSkinColorProvider

    /// <summary>
    /// These members are implemented explicitly, so skin colors are reachable only through the
    /// interface, which is how the fill's Get...ByApplyingSkinColors(this) calls read them.
    /// </summary>
    Color IDocumentModelSkinColorProvider.SkinGridlineColor
    {
        get { return baseExporter.SkinGridlineColor; }
    }

    Color IDocumentModelSkinColorProvider.SkinForeColor
    {
        get { return baseExporter.SkinForeColor; }
    }

    Color IDocumentModelSkinColorProvider.SkinBackColor
    {
        get { return baseExporter.SkinBackColor; }
    }

    #endregion

    public void DrawItemBackground(LayoutTileCell layoutCell, Rectangle cellBounds, LayoutTile tile, LayoutPosition layoutPosition)
    {
        LayoutCellFill fill = defaultFill;
        if (layoutCell != null)
        {
            if (layoutCell.DisplayFormat != null && layoutCell.DisplayFormat.Fill != null)
                fill = layoutCell.DisplayFormat.Fill;
            else if (layoutCell.HasRangeFormat)
            {
                // The predicate returns only a range format whose Fill is set, so a range format
                // without a fill falls through to the default fill.
                LayoutRangeFormat rangeFormat = tile.GetRangeFormat(layoutPosition, (value) => value.Fill != null);
                if (rangeFormat != null)
                {
                    // The early return keeps DrawCellBackground from also painting the default
                    // fill under the range fill.
                    ExportRangeFormatBackground(rangeFormat, cellBounds);
                    return;
                }
            }
        }
        // Reached with the display-format fill, or with the default fill when the cell is null or
        // no filled range format exists.
        DrawCellBackground(fill, cellBounds);
    }

    public void DrawDefaultBackground(Rectangle cellBounds)
    {
        DrawCellBackground(defaultFill, cellBounds);
    }

    private void ExportRangeFormatBackground(LayoutRangeFormat rangeFormat, Rectangle cellBounds)
    {
        // The range's absolute bounds are shifted by the cell origin. For example, a range at
        // X=100 and a cell at X=130 give X=-30, so the range starts 30 units left of the cell
        // inside the cell's clip brick.
        Rectangle bounds = baseExporter.Layout.GetAbsoluteBounds(rangeFormat.TopLeft, rangeFormat.BottomRight, paneInfo.Pane);
        bounds.Offset(-cellBounds.X, -cellBounds.Y);

        // The clip brick covers only the cell, minus the pane location, and is registered with the
        // pane. ExportFill passes noClip=false so the oversized range rectangle is cut to that
        // cell.
        Rectangle fillBounds = paneInfo.ExcludePaneLocation(cellBounds);
        PanelBrick clipBrick = baseExporter.CreateClipBrick(fillBounds, false);
        paneInfo.AddClipBrickToPane(clipBrick);
        ExportFill(rangeFormat.Fill, clipBrick, bounds, false);
    }

    private void DrawCellBackground(LayoutCellFill fill, Rectangle cellBounds)
    {
        Rectangle bounds = paneInfo.ExcludePaneLocation(cellBounds);
        ExportFill(fill, paneInfo.PaneClipBrick, bounds, true);
    }

    /// <summary>
    /// A gradient fill takes priority over a pattern fill. If the fill has neither, nothing is
    /// added.
    /// </summary>
    public void ExportFill(LayoutCellFill fill, PanelBrick panelBrik, Rectangle fillBounds, bool noClip)
    {
        // Only the all-zero rectangle is skipped; a zero-size rectangle at a non-zero location
        // still reaches the brick code.
        if (fillBounds == Rectangle.Empty)
            return;
        DisplayGradientFill gradientFill = fill.GradientFill;
        if (gradientFill != null)
            ExportGradientFill(gradientFill, panelBrik, fillBounds, noClip);
        else
        {
            LayoutCellPatternFill patternFill = fill.PatternFill;
            if (patternFill != null)
                ExportPatternFill(patternFill, panelBrik, fillBounds, noClip);
        }
    }

    private void ExportPatternFill(LayoutCellPatternFill fill, PanelBrick panelBrik, Rectangle brickBounds, bool noClip)
    {
        // A None pattern draws nothing, not even the back color.
        if (fill.PatternType == XlPatternType.None)
            return;
        Color backColor = fill.GetBackColorByApplyingSkinColors(this);
        // A solid pattern becomes a plain rectangle in the back color. Any other pattern type also
        // needs the fore color for its pattern brick.
        if (fill.PatternType == XlPatternType.Solid)
            ExportBackground(backColor, panelBrik, brickBounds, noClip);
        else
            ExportPatternFillBrick(fill.PatternType, backColor, fill.GetForeColorByApplyingSkinColors(this), panelBrik, brickBounds, noClip);
    }

    private void ExportGradientFill(DisplayGradientFill gradientFill, PanelBrick panelBrik, Rectangle brickBounds, bool noClip)
    {
        GradientRectBrick brick = baseExporter.CreateGradientRectBrick(GetGradientFillInfo(DocumentModel, gradientFill.OwnerFormatCacheIndex, gradientFill.IsDifferential), brickBounds);
        brick.NoClip = noClip;
        panelBrik.Bricks.Add(brick);
    }

    private void ExportBackground(Color color, PanelBrick panelBrik, Rectangle bounds, bool noClip)
    {
        // A transparent or empty color adds no brick, leaving whatever lies beneath visible.
        if (DXColor.IsTransparentOrEmpty(color))
            return;
        OfficeRectBrick brick = baseExporter.CreateOfficeRectBrick(bounds);
        brick.BackColor = color;
        brick.NoClip = noClip;
        panelBrik.Bricks.Add(brick);
    }

    private void ExportPatternFillBrick(XlPatternType type, Color backColor, Color foreColor, PanelBrick panelBrik, Rectangle brickBounds, bool noClip)
    {
        PatternRectBrick brick = baseExporter.CreatePatternRectBrick(type, backColor, foreColor, brickBounds);
        brick.NoClip = noClip;
        panelBrik.Bricks.Add(brick);
    }

    /// <summary>
    /// The same index selects from the differential-format cache when the fill is differential, and
    /// from the cell-format cache otherwise.
    /// </summary>
    private IGradientFillInfo GetGradientFillInfo(DocumentModel documentModel, int ownerFormatCacheIndex, bool isDifferential)
    {
        if (isDifferential)
            return documentModel.Cache.DifferentialFormatCache[ownerFormatCacheIndex];
        return documentModel.Cache.CellFormatCache[ownerFormatCacheIndex];
    }
}
