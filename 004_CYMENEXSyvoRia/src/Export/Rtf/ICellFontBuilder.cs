/*
 * Builds LayoutCellFont values for RTF export, either from a run's RunFontInfo or for the whole
 * cell.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.Commands;
using System.Drawing.Text;
using CYMENEX.SyvoRia.Fonts;
using CYMENEX.SyvoRia.Drawing.Shape;

namespace CYMENEX.SyvoRia.Export.Rtf {
    #region ICellFontBuilder
    public interface ICellFontBuilder {
        LayoutCellFont GetLayoutFontFromRunFont(RunFontInfo runFont);
        LayoutCellFont GetCellLayoutFont();
    }
    #endregion
}
