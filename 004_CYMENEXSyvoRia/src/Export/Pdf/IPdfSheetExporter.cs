/*
 * Defines a PDF sheet exporter. It exports one Page's content per call, supplies a converter for
 * layout units, and reports whether output is black and white.
 */
using CYMENEX.SyvoRia.TileLayout.Print;
using CYMENEX.XtraExport;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Fonts;
using CYMENEX.SyvoRia.Caching;
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.Internal;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Model.FormulaCalculation;
using CYMENEX.SyvoRia.PivotTables;
using CYMENEX.SyvoRia.Drawing.Shape;
using CYMENEX.SyvoRia.Utils;
using System.Drawing.Text;
using CYMENEX.SyvoRia.Drawing.Chart;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Images;

namespace CYMENEX.SyvoRia.Export.Pdf {
    #region IPdfSheetExporter
    public interface IPdfSheetExporter {
        void ExportPageContent(Page page);
        DocumentLayoutUnitConverter LayoutUnitConverter { get; }
        /// <summary>
        /// Only a getter is declared, so the black-and-white setting is fixed by the implementation
        /// and can't be changed through this interface.
        /// </summary>
        bool BlackAndWhiteMode { get; }
    }
    #endregion
}
