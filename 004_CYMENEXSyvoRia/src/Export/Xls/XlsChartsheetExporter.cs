/*
 * Writes a chartsheet to a binary XLS stream by extending the chart exporter. The base class
 * writes the inner chart, and this class adds sheet-level records around it: tab colour and
 * header/footer pictures come before the chart content, and view, zoom and code name come after
 * it. The page-setup and protection hooks are overridden so that the base sequence pulls its
 * values from the chartsheet's properties rather than from the chart. All records go to the base
 * class's StreamWriter in the order WriteContentCore fixes.
 */
using System.IO;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.Xls
{
    #region XlsChartsheetExporter
    public class XlsChartsheetExporter : XlsChartExporter
    {
        /// <summary>
        /// The base constructor receives only the inner chart, so every sheet-level value
        /// (protection, print setup, view, code name) is read through this field.
        /// </summary>
        readonly Model.Chartsheet chartsheet;
        public XlsChartsheetExporter(BinaryWriter writer, Chartsheet chartsheet, ExportXlsStyleSheet exportStyleSheet, XlsRPNContext rpnContext)
            : base(writer, chartsheet.InnerChart, exportStyleSheet, rpnContext)
        {
            this.chartsheet = chartsheet;
        }
        /// <summary>
        /// Tab colour and header/footer pictures are written before the base chart content, and
        /// view, scale and code name after it; reordering these calls changes the record sequence
        /// in the stream.
        /// </summary>
        protected override void WriteContentCore()
        {
            WriteSheetExtensions();
            WriteHFPictures();
            base.WriteContentCore();
            WriteChartsheetView();
            WriteViewScale();
            WriteCodeName();
        }
        void WriteSheetExtensions()
        {
            // An index of zero means no tab colour, so no sheet-extensions record is written at
            // all.
            if (chartsheet.Properties.TabColorIndex == 0)
                return;
            XlsCommandSheetExtensions command = new XlsCommandSheetExtensions();
            // The model colour is mapped to the closest entry of the document's palette, because
            // the record stores a palette index rather than the colour itself.
            command.ColorIndex = DocumentModel.StyleSheet.Palette.GetNearestColorIndex(chartsheet.Properties.GetTabColor());
            command.Write(StreamWriter);
        }
        void WriteHFPictures()
        {
            // The static check decides whether any header/footer picture exists; when it says no,
            // nothing is written.
            if (!XlsHeaderFooterPicturesExporter.ShouldWriteHFPicture(chartsheet))
                return;
            XlsHeaderFooterPicturesExporter exporter = new XlsHeaderFooterPicturesExporter(chartsheet, this);
            exporter.WriteContent();
        }
        protected override void WritePageHeaderFooter()
        {
            WritePageHeaderFooterCore(chartsheet.Properties.HeaderFooter);
        }
        protected override void WritePageAlignment()
        {
            WritePageAlignmentCore(chartsheet.Properties.PrintSetup);
        }
        protected override void WritePageMargins()
        {
            WritePageMarginsCore(chartsheet.Properties.Margins);
        }
        protected override void WriteHeaderFooter()
        {
            WriteHeaderFooterCore(chartsheet.Properties.HeaderFooter);
        }
        protected override void WritePageSetup()
        {
            // The printer-settings data, when present, is written just before the page-setup
            // record.
            WritePrinterSettings();
            WritePageSetupCore(chartsheet.Properties.PrintSetup, chartsheet.Properties.Margins);
        }
        void WritePrinterSettings()
        {
            if (chartsheet.Properties.PrinterSettings == null)
                return;
            XlsCommandPrinterSettings printerSettings = new XlsCommandPrinterSettings();
            XlsCommandContinue continueCommand = new XlsCommandContinue();
            // The chunk writer is given both the printer-settings command and a continue command
            // along with the stream; the using block disposes it once the settings data has been
            // passed in.
            using (XlsChunkWriter chunkWriter = new XlsChunkWriter(StreamWriter, printerSettings, continueCommand))
            {
                chunkWriter.Write(chartsheet.Properties.PrinterSettings);
            }
        }
        protected override void WritePrintSize()
        {
            // A chartsheet always reports the whole-page print size, whatever the chart holds.
            WritePrintSizeCore(XlsChartPrintSize.AllPage);
        }
        protected override void WriteChartProtection()
        {
            // The order is content lock, objects lock, then password verifier; each of the three
            // writes nothing when its setting is off.
            WriteChartsheetProtection();
            WriteObjectsProtection();
            WritePasswordVerifier();
        }
        void WriteChartsheetProtection()
        {
            // The record is only written when the flag is true, so the Value set below is always
            // true.
            if (!chartsheet.Properties.Protection.ContentLocked)
                return;
            XlsCommandProtected command = new XlsCommandProtected();
            command.Value = chartsheet.Properties.Protection.ContentLocked;
            command.Write(StreamWriter);
        }
        void WriteObjectsProtection()
        {
            if (!chartsheet.Properties.Protection.ObjectsLocked)
                return;
            XlsCommandObjectsProtected command = new XlsCommandObjectsProtected();
            command.Value = chartsheet.Properties.Protection.ObjectsLocked;
            command.Write(StreamWriter);
        }
        void WritePasswordVerifier()
        {
            ProtectionCredentials protectionCredentials = chartsheet.Properties.Protection.Credentials;
            // Two checks apply: credentials must be non-empty, and they must also carry a password
            // verifier.
            if (protectionCredentials.IsEmpty)
                return;
            ProtectionByPasswordVerifier passVerifier = protectionCredentials.PasswordVerifier;
            if (passVerifier == null)
                return;
            XlsCommandPasswordVerifier command = new XlsCommandPasswordVerifier();
            command.Value = (short)passVerifier.Value;
            command.Write(StreamWriter);
        }
        protected override void WriteViewScale()
        {
            XlsCommandSheetViewScale command = new XlsCommandSheetViewScale();
            command.Numerator = chartsheet.Properties.ChartsheetView.ZoomScale;
            // A fixed denominator of 100 makes the zoom a percentage; a ZoomScale of 75 is written
            // as 75/100.
            command.Denominator = 100;
            command.Write(StreamWriter);
        }
        void WriteChartsheetView()
        {
            XlsCommandSheetViewInformation command = new XlsCommandSheetViewInformation();
            command.SheetTabIsSelected = chartsheet.Properties.ChartsheetView.TabSelected;
            // This flag marks the view record as belonging to a chartsheet rather than a
            // worksheet.
            command.IsChartSheetCommand = true;
            command.Write(StreamWriter);
        }
        void WriteCodeName()
        {
            string codeName = chartsheet.Properties.CodeName;
            // A null or empty code name writes no record.
            if(string.IsNullOrEmpty(codeName))
                return;
            XlsCommandCodeName command = new XlsCommandCodeName();
            command.Name = codeName;
            command.Write(StreamWriter);
        }
        protected override void WriteChartSpaceProps()
        {
                XlsCommandChartSpaceProperties chartSpaceProperties = new XlsCommandChartSpaceProperties();
                // These three flags are set to true no matter what the model holds; only the blank
                // display mode, the size-with-window flag and plot-visible-only come from the
                // chart.
                chartSpaceProperties.ManualSeriesAllocation = true;
                chartSpaceProperties.ManualPlotArea = true;
                chartSpaceProperties.AlwaysAutoPlotArea = true;
                chartSpaceProperties.DispBlankAs = chartsheet.InnerChart.DispBlanksAs;
                // The value is the inverse of ZoomToFit: a view that zooms to fit gives
                // NotSizeWith false, and one that does not gives true.
                chartSpaceProperties.NotSizeWith = !chartsheet.ActiveView.ZoomToFit;
                chartSpaceProperties.PlotVisibleOnly = chartsheet.InnerChart.PlotVisibleOnly;
                chartSpaceProperties.Write(StreamWriter);
        }
    }
    #endregion
}
