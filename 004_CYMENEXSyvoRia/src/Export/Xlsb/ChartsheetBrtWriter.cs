/*
 * Serializes one chartsheet into an XLSB binary part as a sequence of BRT command records, opened
 * and closed through BeginCommand/EndCommand pairs so that records nest. WriteContentCore fixes
 * the record order inside the chartsheet block: properties, views, protection, margins, page
 * setup, header/footer, drawings and then the two legacy VML references. Several steps call back
 * into the exporter, which registers printer settings, drawings and VML parts and returns the
 * relation id or file name the record stores. Optional records are skipped when their data is
 * empty or default.
 */
using System.IO;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using DXPaperKind = CYMENEX.Drawing.Printing.DXPaperKind;
namespace CYMENEX.SyvoRia.Export.Xlsb {
    /// <summary>
    /// Holds the chartsheet being written; some steps read it through Sheet and others through the
    /// exporter's ActiveChartsheet.
    /// </summary>
    public class ChartsheetBrtWriter : BrtWriterBase {
        #region Properties
        public Chartsheet Sheet { get; }
        #endregion
        public ChartsheetBrtWriter(XlsbExporter exporter, BinaryWriter streamWriter, Chartsheet chartsheet) : base(streamWriter, exporter) {
            Sheet = chartsheet;
        }
        /// <summary>
        /// Returns the chartsheet-specific initial record to the base class.
        /// </summary>
        protected override XlsbBeginCommand GetInitialCommand() {
            return new XlsbChartsheetInitialCommand();
        }
        /// <summary>
        /// The calls below give the record order in the output; the BeginCommand here is balanced
        /// by the final EndCommand, so every record written in between lands inside the chartsheet
        /// block.
        /// </summary>
        protected override void WriteContentCore() {
            BeginCommand(new XlsbChartsheetCommand());

            WriteProperties();
            WriteViews();
            // Only one protection path runs: WriteProtectionIso returns true after writing its
            // records, which include a legacy protection record, and only a false result leads to
            // WriteProtection.
            if (!WriteProtectionIso())
                WriteProtection();
            WriteMargins();
            WritePageSetup();
            WriteHeaderFooter();
            WriteDrawings();
            WriteLegacyDrawing();
            WriteLegacyDrawingHF();

            EndCommand();
        }
        void WriteProperties() {
            ChartsheetProperties properties = Exporter.ActiveChartsheet.Properties;
            XlsbChartsheetPropertiesCommand command = new XlsbChartsheetPropertiesCommand();
            command.SetCodeName(properties.CodeName);
            // The tab color is stored as an index into the workbook's color cache and is resolved
            // here to the cached color info for the record.
            command.ColorInfo = Exporter.Workbook.Cache.ColorModelInfoCache[properties.TabColorIndex];
            WriteCommand(command);
        }
        void WriteViews() {
            BeginCommand(new XlsbBeginChartsheetViewsCommand());
            WriteView();
            EndCommand();
        }
        /// <summary>
        /// Writes one view as an empty begin/end pair, with all settings carried on the begin
        /// record; the enclosing views block is opened by WriteViews.
        /// </summary>
        void WriteView() {
            ChartsheetView view = Sheet.Properties.ChartsheetView;
            XlsbBeginChartsheetViewCommand command = new XlsbBeginChartsheetViewCommand();
            command.Selected = view.TabSelected;
            command.ZoomScale = view.ZoomScale;
            command.ZoomToFit = view.ZoomToFit;
            command.WorkbookViewId = view.WorkbookViewId;
            BeginCommand(command);
            EndCommand();
        }
        bool WriteProtectionIso() {
            ChartsheetProtectionOptions protection = Sheet.Properties.Protection;
            ProtectionCredentials credentials = protection.Credentials;
            // Without cryptographic hash data the ISO record has nothing to hold, so returning
            // false sends WriteContentCore to WriteProtection instead.
            if (credentials.CryptographicProtection == null)
                return false;

            XlsbChartsheetProtectionIsoCommand command = new XlsbChartsheetProtectionIsoCommand();
            // Hash and salt are passed through as stored; the algorithm enum is turned into its
            // name through the importer's translation table, with HashAlgorithmType.None given as
            // the fallback argument.
            command.PasswordData = new IsoPasswordData(credentials.CryptographicProtection.HashValue, credentials.CryptographicProtection.SaltValue,
                RelationBasedImporter.HashAlgorithmTypeTranslationTable.GetStringValue(credentials.CryptographicProtection.AlgorithmType, HashAlgorithmType.None));
            command.SpinCount = credentials.CryptographicProtection.SpinCount;
            command.SheetLocked = protection.SheetLocked;
            command.ObjectsLocked = protection.ObjectsLocked;
            WriteCommand(command);

            XlsbChartsheetProtectionCommand protectCommand = new XlsbChartsheetProtectionCommand();
            // The password hash travels in the ISO record written above, so this companion legacy
            // record carries a zero password and only the lock flags.
            protectCommand.Password = 0x0000;
            protectCommand.Locked = protection.SheetLocked;
            protectCommand.Objects = protection.ObjectsLocked;
            WriteCommand(protectCommand);
            return true;
        }
        void WriteProtection() {
            ChartsheetProtectionOptions protection = Exporter.ActiveChartsheet.Properties.Protection;
            XlsbChartsheetProtectionCommand command = new XlsbChartsheetProtectionCommand();
            command.Locked = protection.ContentLocked;
            command.Objects = protection.ObjectsLocked;
            // Uses the stored legacy password verifier when one exists and 0 otherwise, cast to
            // short for the record.
            command.Password = (short)(protection.Credentials.PasswordVerifier != null ? protection.Credentials.PasswordVerifier.Value : 0);
            WriteCommand(command);
        }
        void WriteMargins() {
            XlsbMarginsCommand command = new XlsbMarginsCommand();
            Margins margins = Sheet.Properties.Margins;
            // Model margins are converted to inches as floats before writing, with the same
            // conversion for all six edges.
            command.Left = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Left);
            command.Right = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Right);
            command.Top = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Top);
            command.Bottom = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Bottom);
            command.Header = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Header);
            command.Footer = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Footer);
            WriteCommand(command);
        }
        void WritePageSetup() {
            ChartsheetPrintSetup printSetup = Exporter.ActiveChartsheet.Properties.PrintSetup;
            // The record is omitted only when the print setup is all defaults and no printer
            // settings are attached; either one alone forces it to be written.
            if (printSetup.IsDefault() && Exporter.ActiveChartsheet.Properties.PrinterSettings == null)
                return;
            XlsbChartsheetPageSetupCommand command = new XlsbChartsheetPageSetupCommand();
            // The exporter produces the printer settings entry and returns the relation id this
            // record points to.
            command.SetRelationId(Exporter.GeneratePrinterSettings(Exporter.ActiveChartsheet.Properties));
            // When the paper size comes from the device mode data, the record's paper kind is set
            // to Custom instead of the model's PaperKind.
            if (printSetup.PaperSizeFromDevMode)
                command.PaperKind = DXPaperKind.Custom;
            else
                command.PaperKind = printSetup.PaperKind;
            command.HorizontalResolution = printSetup.HorizontalDpi;
            command.VerticalResolution = printSetup.VerticalDpi;
            command.CopiesNumber = printSetup.Copies;
            // FirstPageNumber is cast to short for the record.
            command.PageStart = (short)printSetup.FirstPageNumber;
            command.Landscape = printSetup.Orientation == ModelPageOrientation.Landscape;
            command.NoColor = printSetup.BlackAndWhite;
            command.NoOrient = printSetup.UsePrinterDefaults;
            command.UsePage = printSetup.UseFirstPageNumber;
            command.Draft = printSetup.Draft;
            WriteCommand(command);
        }
        /// <summary>
        /// Written as an empty begin/end pair; all strings and flags go on the begin record.
        /// </summary>
        void WriteHeaderFooter() {
            HeaderFooterOptions headerFooter = Sheet.Properties.HeaderFooter;
            if (!ShouldWriteHeaderFooter(headerFooter))
                return;

            XlsbHeaderFooterCommand command = new XlsbHeaderFooterCommand();
            command.AlignWithMargins = headerFooter.AlignWithMargins;
            command.DifferentFirst = headerFooter.DifferentFirst;
            command.DifferentOddEven = headerFooter.DifferentOddEven;
            command.ScaleWithDoc = headerFooter.ScaleWithDoc;
            command.Header = headerFooter.OddHeader;
            command.Footer = headerFooter.OddFooter;
            command.EvenHeader = headerFooter.EvenHeader;
            command.EvenFooter = headerFooter.EvenFooter;
            command.FirstHeader = headerFooter.FirstHeader;
            command.FirstFooter = headerFooter.FirstFooter;
            BeginCommand(command);
            EndCommand();
        }
        /// <summary>
        /// True when any of the six header or footer strings is non-null and non-empty; flags such
        /// as AlignWithMargins alone never cause the record to be written.
        /// </summary>
        bool ShouldWriteHeaderFooter(HeaderFooterOptions headerFooter) {
            return !string.IsNullOrEmpty(headerFooter.FirstHeader) || !string.IsNullOrEmpty(headerFooter.EvenHeader) 
                || !string.IsNullOrEmpty(headerFooter.OddHeader) || !string.IsNullOrEmpty(headerFooter.FirstFooter)
                || !string.IsNullOrEmpty(headerFooter.EvenFooter) || !string.IsNullOrEmpty(headerFooter.OddFooter);
        }
        /// <summary>
        /// Written unconditionally, unlike the legacy drawing records; the exporter builds the
        /// drawings table for the sheet and returns the relation stored here.
        /// </summary>
        void WriteDrawings() {
            XlsbDrawingCommand command = new XlsbDrawingCommand();
            command.SetRelation(Exporter.PopulateDrawingsTable(Sheet));
            WriteCommand(command);
        }

        void WriteLegacyDrawing() {
            if (!Exporter.ShouldExportVmlDrawing(Sheet))
                return;
            // Shape ids for the sheet are populated first, then the VML drawing is registered and
            // the returned name becomes the record's relation id.
            Exporter.VmlShapeExportHelper.PopulateVmlShapeIdTable(Sheet);
            string fileName = Exporter.RegisterVmlDrawing(Sheet);
            XlsbLegacyDrawingCommand command = new XlsbLegacyDrawingCommand();
            command.RelID = new XLNullableWideString(fileName);
            WriteCommand(command);
        }

        /// <summary>
        /// Same pattern as WriteLegacyDrawing, but the check and registration are keyed on the
        /// header/footer options rather than on the sheet.
        /// </summary>
        void WriteLegacyDrawingHF() {
            if (!Exporter.ShouldExportVmlDrawingHF(Sheet.Properties.HeaderFooter))
                return;
            string fileName = Exporter.RegisterVmlDrawingHF(Sheet.Properties.HeaderFooter);
            XlsbLegacyDrawingHFCommand command = new XlsbLegacyDrawingHFCommand();
            command.RelID = new XLNullableWideString(fileName);
            WriteCommand(command);
        }
    }
}
