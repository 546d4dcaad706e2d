#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using BaseModel = CYMENEX.Office.Model;
using CYMENEX.Office;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Export.Xls;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Services.Implementation;

#endregion

namespace CYMENEX.SyvoRia.Export.Xlsb {
	/// <summary>
	/// Writer for a single worksheet part, built around one Worksheet and the exporter that owns
	/// the stream, the style tables and the relation tables. It keeps per-sheet state between the
	/// main pass and the extension pass, so each sheet needs its own instance.
	/// </summary>
	[System.Runtime.Versioning.SupportedOSPlatform("windows")]
	public class WorksheetBrtWriter : BrtWriterBase {
		#region Fields
		/// <summary>
		/// Used both as a cap in twips and as a count limit. WriteWorksheetFormatInfo and
		/// WriteRowHeader clamp heights to this value. NeedProtection14,
		/// GetDataValidationRecordCount and PrepareDataValidationRanges compare the number of range
		/// areas against the same 8192.
		/// </summary>
		internal const int MaxRowHeightInTwips = 8192;

		/// <summary>
		/// Keyed by SharedFormulaRef.HostFormulaIndex; the value is the cell where that shared
		/// formula was first written. A missing key makes the current cell the first one, which
		/// writes the full shared-formula record; later cells only write a reference to the stored
		/// position.
		/// </summary>
		readonly Dictionary<int, CellPosition> exportedSharedFormulas = new Dictionary<int, CellPosition>();
		/// <summary>
		/// Conditional formats to be repeated in the extension block, each with the Guid that
		/// identifies its extended rule. RemoveIncompatibleRules adds rules that exist only in the
		/// extension block. WriteDataBarConditionFormatting adds data bars that are written in both
		/// places, and the main rule carries the same Guid so the two records can be matched.
		/// </summary>
		readonly Dictionary<ConditionalFormatting, Guid> cfToExtension = new Dictionary<ConditionalFormatting, Guid>();
		/// <summary>
		/// Indices into Worksheet.DataValidations that go to the extended data-validation block and
		/// not the main one. GetDataValidationRecordCount fills the list and WriteDataValidation14
		/// reads it, so the main writer must run first.
		/// </summary>
		readonly List<int> indexesOfDValsToExtension = new List<int>();

		/// <summary>
		/// True when the workbook holds binary metadata. It is set again at the start of each
		/// WriteContentCore and controls whether per-cell metadata records are written in
		/// WriteRowCells.
		/// </summary>
		bool hasBinaryMetadata = false;
		#endregion

		/// <summary>
		/// Keeps the worksheet to export. The writer and the exporter are handed to the base class,
		/// which supplies WriteCommand, BeginCommand, EndCommand, Exporter and DocumentModel.
		/// </summary>
		public WorksheetBrtWriter(XlsbExporter exporter, BinaryWriter streamWriter, Worksheet worksheet) : base(streamWriter, exporter) {
			Worksheet = worksheet;
		}

		#region Properties
		public Worksheet Worksheet { get; }
		#endregion

		/// <summary>
		/// Supplies the record the base writer begins the part with.
		/// </summary>
		protected override XlsbBeginCommand GetInitialCommand() {
			return new XlsbWorksheetInitialCommand();
		}

		/// <summary>
		/// Record order matters to readers of the format, so the calls below must stay in this
		/// sequence.
		/// </summary>
		protected override void WriteContentCore() {
			// Checked once per sheet here so each cell in WriteRowCells only reads a bool.
			hasBinaryMetadata = Worksheet.Workbook.MetadataBinaryContent != null;
			BeginCommand(new XlsbWorksheetCommand());
			// Makes this worksheet current while formulas are converted, so sheet-relative
			// references resolve against it. The finally block pops it even when cancellation or a
			// conversion error throws. The closing EndCommand sits outside the finally, so on an
			// exception the worksheet record is left open.
			Worksheet.DataContext.PushCurrentWorksheet(Worksheet);
			try {
				WriteWorksheetProperties();
				WriteWorksheetDimension();
				// In clipboard mode the view, default-format and column records are left out. So
				// is everything else guarded by the same flag below, including conditional formats
				// and data validations, which means the extension pass finds nothing to write for
				// them.
				if (!Exporter.Options.ClipboardMode) {
					WriteWorksheetViews();
					WriteWorksheetFormatInfo();
					WriteColumns();
				}
				// Cell data follows WriteWorksheetFormatInfo because WriteRowHeader falls back to
				// the default row height that method stores on the exporter.
				WriteWorksheetData();
				WriteWorksheetCalculationProperties();
				// A sheet with hash-based (ISO) protection gets both the ISO record and a plain
				// protection record from WriteWorksheetProtectionIso. The plain writer runs only
				// when no hash data exists.
				if (!WriteWorksheetProtectionIso())
					WriteWorksheetProtection();
				if (!Exporter.Options.ClipboardMode)
					WriteRangeProtection();
				WriteScenarioManager();
				WriteAutofilters(Worksheet.AutoFilter);
				WriteMergedCells();
				if (!Exporter.Options.ClipboardMode) {
					WriteConditionalFormattings();
					WriteDataValidation();
				}
				WriteHyperlinks();
				if (!Exporter.Options.ClipboardMode) {
					WritePrintOptions();
					WriteMargins();
					WritePageSetup();
				}
				WriteHeaderFooter();
				WriteRowBreaks();
				WriteColumnBreaks();
				if (!Exporter.Options.ClipboardMode)
					WriteIgnoredErrors();
				// WriteLegacyDrawing fills the VML shape id table before WriteActiveXGroup reads
				// shape ids from it in WriteActiveX.
				WriteDrawings();
				WriteLegacyDrawing();
				WriteLegacyDrawingHF();
				WriteActiveXGroup();
				WriteListParts();
				// Must stay last: it writes the extension blocks gathered by the
				// conditional-format and data-validation passes above.
				WriteFRTWorksheet();
			}
			finally {
				Worksheet.DataContext.PopCurrentWorksheet();
			}
			EndCommand();
		}

		/// <summary>
		/// Writes the future-record (FRT) extension blocks in a fixed order. Each callee returns
		/// without output when it has nothing to write.
		/// </summary>
		void WriteFRTWorksheet() {
			WriteConditionalFormattingsExtension();
			WriteDataValidation14();
			WriteSparklineGroups();
			WritePivotSlicerIds();
			WriteTableSlicerIds();
			WriteTimelineIds();
		}

		/// <summary>
		/// Fills the sheet properties record from outline settings, the active view, print setup
		/// and transition options. Dialog is always written as false.
		/// </summary>
		void WriteWorksheetProperties() {
			XlsbWorksheetPropertiesCommand command = new XlsbWorksheetPropertiesCommand();
			command.Dialog = false;
			command.ColSumsBelow = Worksheet.Properties.GroupAndOutlineProperties.ShowColumnSumsRight;
			command.RowSumsBelow = Worksheet.Properties.GroupAndOutlineProperties.ShowRowSumsBelow;
			command.ShowOutlineSymbols = Worksheet.ActiveView.ShowOutlineSymbols;
			command.CodeName = new XLWideString(Worksheet.Properties.CodeName);
			command.ShowAutoBreaks = Worksheet.PrintSetup.AutoPageBreaks;
			command.FitToPage = Worksheet.PrintSetup.FitToPage;
			command.ApplyStyles = Worksheet.Properties.GroupAndOutlineProperties.ApplyStyles;

			command.SyncVert = Worksheet.ActiveView.SynchronizeVerticalScrolling;
			command.SyncHoriz = Worksheet.ActiveView.SynchronizeHorizontalScrolling;

			command.AltFormulaEntry = Worksheet.Properties.TransitionOptions.TransitionFormulaEntry;
			command.AltExprEval = Worksheet.Properties.TransitionOptions.TransitionFormulaEvaluation;
			// A tab color index of 0 is treated as no explicit color and written as an automatic
			// color. Any other index is resolved through GetTabColorInfo.
			if (Worksheet.Properties.TabColorIndex == 0) {
				command.TabColor = new BaseModel.ColorModelInfo();
				command.TabColor.Auto = true;
			}
			else {
				command.TabColor = Worksheet.Properties.GetTabColorInfo();
			}
			// The filter flag is set when the autofilter has non-default content or the sheet is
			// already in filter mode; either condition is enough.
			command.AutoFilter = Worksheet.AutoFilter.IsNonDefault || Worksheet.Properties.FilterMode;
			WriteCommand(command);
		}

		/// <summary>
		/// Reads merged cells from Exporter.ActiveWorksheet and not from the Worksheet property. A
		/// sheet with no merges writes no merge block at all.
		/// </summary>
		void WriteMergedCells() {
			MergedCellCollection mergedCells = Exporter.ActiveWorksheet.MergedCells;
			if (mergedCells.Count == 0)
				return;
			XlsbBeginMergedCellsCommand beginCommand = new XlsbBeginMergedCellsCommand();
			// The enclosing record states how many merge records follow, so it must match the
			// number of ranges written in the loop.
			beginCommand.Count = mergedCells.Count;
			BeginCommand(beginCommand);

			// One command object is reused for every range. All four bounds are overwritten on
			// each pass, so no value from an earlier range carries over.
			XlsbMergedCellCommand command = new XlsbMergedCellCommand();
			foreach (CellRange range in mergedCells) {
				// Cancellation is checked once per range so that large merge sets can be stopped
				// part way through.
				Exporter.CancellationProvider.ThrowIfCancellationRequested();
				command.ColumnFirst = range.LeftColumnIndex;
				command.ColumnLast = range.RightColumnIndex;
				command.RowFirst = range.TopRowIndex;
				command.RowLast = range.BottomRowIndex;
				WriteCommand(command);
			}
			EndCommand();
		}

		/// <summary>
		/// Writes nothing when the sheet has no ignored-error entries. Otherwise it writes one
		/// enclosing record and one child record per entry.
		/// </summary>
		void WriteIgnoredErrors() {
			if (Worksheet.IgnoredErrors.Count == 0)
				return;

			XlsbCellIgnoreECsCommand beginCommand = new XlsbCellIgnoreECsCommand();
			BeginCommand(beginCommand);
			XlsbCellIgnoreECCommand cellIgnoreCommand = new XlsbCellIgnoreECCommand();
			foreach (IgnoredError ignoredError in Worksheet.IgnoredErrors)
				WriteIgnoredError(ignoredError, cellIgnoreCommand);
			EndCommand();
		}

		/// <summary>
		/// Copies every flag and the range onto the shared command before each write, so the reused
		/// command keeps nothing from the previous entry.
		/// </summary>
		void WriteIgnoredError(IgnoredError ignoredError, XlsbCellIgnoreECCommand cellIgnoreCommand) {
			cellIgnoreCommand.CalcError = ignoredError.EvaluateToError;
			cellIgnoreCommand.DataValidation = ignoredError.ListDataValidation;
			cellIgnoreCommand.EmptyCellRef = ignoredError.EmptyCellReferences;
			cellIgnoreCommand.InconsistColumnFormula = ignoredError.InconsistentColumnFormula;
			cellIgnoreCommand.InconsistFmla = ignoredError.InconsistentFormula;
			cellIgnoreCommand.InconsistRange = ignoredError.FormulaRangeError;
			cellIgnoreCommand.NumStoredAsText = ignoredError.NumberAsText;
			cellIgnoreCommand.TextDateInsuff = ignoredError.TwoDigitTextYear;
			cellIgnoreCommand.UnprotectedFormula = ignoredError.UnlockedFormula;
			cellIgnoreCommand.Sqrfxu = new UncheckedSqRfx(ignoredError.Range);
			WriteCommand(cellIgnoreCommand);
		}

		/// <summary>
		/// Writes the sheet's used bounds. When the exporter exports an OLE object range, that
		/// range's first cell is used as the start. If that range is the whole sheet, the used
		/// range supplies the end. In every other case the start and end both come from the used
		/// range.
		/// </summary>
		void WriteWorksheetDimension() {
			XlsbWorksheetDimensionCommand command = new XlsbWorksheetDimensionCommand();
			if (Exporter.OleObjectRange != null) {
				command.ColumnFirst = Exporter.OleObjectRange.First.Column;
				command.RowFirst = Exporter.OleObjectRange.First.Row;
				if (Exporter.OleObjectRange.IsWholeSheet()) {
					CellRange range = Worksheet.GetUsedRange();
					command.ColumnLast = range.BottomRight.Column;
					command.RowLast = range.BottomRight.Row;
				}
				else {
					command.ColumnLast = Exporter.OleObjectRange.Last.Column;
					command.RowLast = Exporter.OleObjectRange.Last.Row;
				}
			}
			else {
				CellRange dimensionRectangle = Worksheet.GetUsedRange();
				command.ColumnFirst = dimensionRectangle.TopLeft.Column;
				command.RowFirst = dimensionRectangle.TopLeft.Row;
				command.ColumnLast = dimensionRectangle.BottomRight.Column;
				command.RowLast = dimensionRectangle.BottomRight.Row;
			}
			WriteCommand(command);
		}

		void WriteWorksheetCalculationProperties() {
		}

		/// <summary>
		/// Writes the plain protection record only when a password verifier exists. Without a
		/// verifier no protection record is written, whatever the lock options say.
		/// </summary>
		void WriteWorksheetProtection() {
			WorksheetProtectionOptions options = Worksheet.Properties.Protection;
			ProtectionCredentials credentials = options.Credentials;
			if (credentials.PasswordVerifier == null)
				return;
			XlsbSheetProtectionCommand command = new XlsbSheetProtectionCommand();
			if (credentials.PasswordVerifier != null)
				command.PasswordVerifier = credentials.PasswordVerifier.Value;
			command.ProtectionFlags = PrepareProtectionFlags(options);
			WriteCommand(command);
		}

		/// <summary>
		/// Returns false without writing anything when there is no cryptographic protection.
		/// Otherwise it writes the ISO record with hash, salt, algorithm name and spin count, then
		/// a plain protection record with verifier 0 and the same flags, and returns true.
		/// </summary>
		bool WriteWorksheetProtectionIso() {
			WorksheetProtectionOptions options = Worksheet.Properties.Protection;
			ProtectionCredentials credentials = options.Credentials;

			if (credentials.CryptographicProtection == null)
				return false;

			XlsbSheetProtectionIsoCommand command = new XlsbSheetProtectionIsoCommand();
			// The algorithm type is turned into its name through the importer's translation table,
			// with HashAlgorithmType.None as the fallback argument for types not in the table.
			command.PasswordData = new IsoPasswordData(
				credentials.CryptographicProtection.HashValue,
				credentials.CryptographicProtection.SaltValue,
				RelationBasedImporter.HashAlgorithmTypeTranslationTable.GetStringValue(credentials.CryptographicProtection.AlgorithmType, HashAlgorithmType.None));
			command.SpinCount = credentials.CryptographicProtection.SpinCount;

			command.ProtectionFlags = PrepareProtectionFlags(options);
			WriteCommand(command);

			XlsbSheetProtectionCommand verCommand = new XlsbSheetProtectionCommand();
			verCommand.PasswordVerifier = 0;
			verCommand.ProtectionFlags = command.ProtectionFlags;
			WriteCommand(verCommand);
			return true;
		}

		/// <summary>
		/// Packs the lock options into a 16-bit mask. Bit 0x0001 is set when the sheet IS locked,
		/// while every other bit is set when its option is NOT locked. Example: SheetLocked true,
		/// SortLocked false and all other options locked gives 0x0001 | 0x1000 = 0x1001.
		/// </summary>
		ushort PrepareProtectionFlags(WorksheetProtectionOptions options) {
			ushort flags = 0x0000;
			if (options.SheetLocked)
				flags |= 0x0001;
			if (!options.ObjectsLocked)
				flags |= 0x0002;
			if (!options.ScenariosLocked)
				flags |= 0x0004;
			if (!options.FormatCellsLocked)
				flags |= 0x0008;
			if (!options.FormatColumnsLocked)
				flags |= 0x0010;
			if (!options.FormatRowsLocked)
				flags |= 0x0020;
			if (!options.InsertColumnsLocked)
				flags |= 0x0040;
			if (!options.InsertRowsLocked)
				flags |= 0x0080;
			if (!options.InsertHyperlinksLocked)
				flags |= 0x0100;
			if (!options.DeleteColumnsLocked)
				flags |= 0x0200;
			if (!options.DeleteRowsLocked)
				flags |= 0x0400;
			if (!options.SelectLockedCellsLocked)
				flags |= 0x0800;
			if (!options.SortLocked)
				flags |= 0x1000;
			if (!options.AutoFiltersLocked)
				flags |= 0x2000;
			if (!options.PivotTablesLocked)
				flags |= 0x4000;
			if (!options.SelectUnlockedCellsLocked)
				flags |= 0x8000;
			return flags;
		}

		/// <summary>
		/// For each protected range the ISO writer is tried first. The legacy writer runs only when
		/// the range has no cryptographic data, and it returns silently when there is no verifier
		/// either, so such a range produces no record.
		/// </summary>
		void WriteRangeProtection() {
			foreach (ModelProtectedRange protectedRange in Worksheet.ProtectedRanges) {
				if (!WriteRangeProtectionIsoCore(protectedRange))
					WriteRangeProtectionCore(protectedRange);
			}
		}

		/// <summary>
		/// Returns false when the range has no cryptographic protection. Otherwise it writes an ISO
		/// record followed by a legacy record with verifier 0 that shares the same title and
		/// security descriptor. Ranges with many areas use the extended variants inside an FRT
		/// block.
		/// </summary>
		bool WriteRangeProtectionIsoCore(ModelProtectedRange protectedRange) {
			ProtectionCredentials credentials = protectedRange.Credentials;

			if (credentials.CryptographicProtection == null)
				return false;
			XlsbRangeProtectionIsoCommand isoCommand;
			XlsbRangeProtectionCommand command;

			bool needProtection14 = NeedProtection14(protectedRange);
			UncheckedSqRfx cellRange = new UncheckedSqRfx(protectedRange.CellRange);

			// Extended form: the area list travels in an FRT header, and one header object is
			// attached to both records. The FRT block opened here is closed by the EndCommand at
			// the end of the method.
			if (needProtection14) {
				XlsbFRTBeginCommand frtBegin = new XlsbFRTBeginCommand();
				frtBegin.ProductVersion = XlsbExporter.ProductVersion;
				BeginCommand(frtBegin);

				isoCommand = new XlsbRangeProtectionIso14Command();
				command = new XlsbRangeProtection14Command();
				FRTHeader header = new FRTHeader();
				header.SquareRefExist = true;
				header.SquareRanges = new FRTSqrefs();
				header.SquareRanges.Elements.Add(new FRTSqref() { Ranges = cellRange });
				((XlsbRangeProtectionIso14Command)isoCommand).Header = header;
				((XlsbRangeProtection14Command)command).Header = header;
			}
			else {
				isoCommand = new XlsbRangeProtectionIsoCommand();
				command = new XlsbRangeProtectionCommand();
				// Plain form: the area list is set directly on both records.
				isoCommand.CellRanges = cellRange;
				command.CellRanges = cellRange;
			}

			// When a security descriptor string is present it is parsed as SDDL and written in
			// binary form; otherwise the descriptor stays null.
			byte[] securityDescriptor = null;
			if (protectedRange.SecurityDescriptor != null) {
				RangeSecurity security = new RangeSecurity();
				security.SetSecurityDescriptorSddlForm(protectedRange.SecurityDescriptor);
				securityDescriptor = security.GetSecurityDescriptorBinaryForm();
			}
			isoCommand.RangeDescriptor = new RangeProtectionTitleSDRel(protectedRange.Name, securityDescriptor);
			isoCommand.PasswordData = new IsoPasswordData(
				credentials.CryptographicProtection.HashValue,
				credentials.CryptographicProtection.SaltValue,
				RelationBasedImporter.HashAlgorithmTypeTranslationTable.GetStringValue(credentials.CryptographicProtection.AlgorithmType, HashAlgorithmType.None));
			isoCommand.SpinCount = credentials.CryptographicProtection.SpinCount;
			WriteCommand(isoCommand);

			// The legacy companion record reuses the ISO record's title and descriptor object and
			// writes 0 as its verifier.
			command.RangeDescriptor = isoCommand.RangeDescriptor;
			command.PasswordVerifier = 0;
			WriteCommand(command);

			// Closes the FRT block only if one was opened above, which keeps begin and end calls
			// matched for both layouts.
			if (needProtection14)
				EndCommand();

			return true;
		}

		/// <summary>
		/// Legacy range protection. It returns without writing when there is no password verifier.
		/// Otherwise it writes one record, plain or extended depending on the area count, carrying
		/// the verifier, the range title and an optional binary security descriptor.
		/// </summary>
		void WriteRangeProtectionCore(ModelProtectedRange protectedRange) {
			ProtectionCredentials credentials = protectedRange.Credentials;
			if (credentials.PasswordVerifier == null)
				return;
			XlsbRangeProtectionCommand command = new XlsbRangeProtectionCommand();

			bool needProtection14 = NeedProtection14(protectedRange);
			UncheckedSqRfx cellRange = new UncheckedSqRfx(protectedRange.CellRange);

			// The extended layout wraps the record in an FRT block and puts the areas into an FRT
			// header, as in the ISO writer.
			if (needProtection14) {
				XlsbFRTBeginCommand frtBegin = new XlsbFRTBeginCommand();
				frtBegin.ProductVersion = XlsbExporter.ProductVersion;
				BeginCommand(frtBegin);

				command = new XlsbRangeProtection14Command();
				FRTHeader header = new FRTHeader();
				header.SquareRefExist = true;
				header.SquareRanges = new FRTSqrefs();
				header.SquareRanges.Elements.Add(new FRTSqref() { Ranges = cellRange });
				((XlsbRangeProtection14Command)command).Header = header;
			}
			else {
				command = new XlsbRangeProtectionCommand();
				command.CellRanges = cellRange;
			}

			command.PasswordVerifier = credentials.PasswordVerifier.Value;
			byte[] securityDescriptor = null;
			if (protectedRange.SecurityDescriptor != null) {
				RangeSecurity security = new RangeSecurity();
				security.SetSecurityDescriptorSddlForm(protectedRange.SecurityDescriptor);
				securityDescriptor = security.GetSecurityDescriptorBinaryForm();
			}
			command.RangeDescriptor = new RangeProtectionTitleSDRel(protectedRange.Name, securityDescriptor);
			WriteCommand(command);
			if (needProtection14)
				EndCommand();
		}

		/// <summary>
		/// Chooses the extended layout when the range has at least 8192 areas, the value of
		/// MaxRowHeightInTwips. Example: 8192 areas use the extended records, 8191 use the plain
		/// ones.
		/// </summary>
		bool NeedProtection14(ModelProtectedRange protectedRange) {
			return protectedRange.CellRange.AreasCount >= MaxRowHeightInTwips;
		}

		/// <summary>
		/// Written as a begin and end pair with no children. The record is left out entirely when
		/// all six header and footer strings are empty.
		/// </summary>
		void WriteHeaderFooter() {
			HeaderFooterOptions headerFooter = Worksheet.Properties.HeaderFooter;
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
		/// Returns true as soon as any of the six header or footer strings is non-empty. Null and
		/// empty strings count the same, so a sheet whose strings are all null or "" gets no
		/// record.
		/// </summary>
		bool ShouldWriteHeaderFooter(HeaderFooterOptions headerFooter) {
			if (!(string.IsNullOrEmpty(headerFooter.FirstHeader) &&
				string.IsNullOrEmpty(headerFooter.EvenHeader) &&
				string.IsNullOrEmpty(headerFooter.OddHeader) &&
				string.IsNullOrEmpty(headerFooter.FirstFooter) &&
				string.IsNullOrEmpty(headerFooter.EvenFooter)) ||
				!string.IsNullOrEmpty(headerFooter.OddFooter))
				return true;
			return false;
		}

		/// <summary>
		/// Groups the sheet's conditional formats, removes rules that cannot be written or that
		/// belong in the extension block, then writes each group that still has rules.
		/// RemoveIncompatibleGroups also fills cfToExtension as a side effect.
		/// </summary>
		void WriteConditionalFormattings() {
			ConditionalFormattingGroupCollection groupCollection = new ConditionalFormattingGroupCollection();
			foreach (ConditionalFormatting cf in Worksheet.ConditionalFormattings)
				groupCollection.Register(cf);
			int count = groupCollection.Count;
			if (count == 0)
				return;
			RemoveIncompatibleGroups(groupCollection);
			// The count is read again because RemoveIncompatibleGroups may have deleted groups
			// that were emptied.
			count = groupCollection.Count;
			for (int i = 0; i < count; i++)
				WriteConditionalFormattingGroup(groupCollection[i]);
		}

		/// <summary>
		/// Writes one group: an enclosing record with the rule count, the pivot flag and the range,
		/// all taken from the group or its first entry, then one rule per entry. A rule of none of
		/// the four known kinds throws ArgumentException.
		/// </summary>
		void WriteConditionalFormattingGroup(List<ConditionalFormatting> group) {
			Exporter.CancellationProvider.ThrowIfCancellationRequested();
			XlsbBeginConditionalFormattingCommand command = new XlsbBeginConditionalFormattingCommand();
			command.CFRuleCount = group.Count;
			command.IsOnlyPivot = group[0].IsPivot;
			command.Ranges = new UncheckedSqRfx(group[0].CellRange);
			BeginCommand(command);
			// One rule command is reused for every entry, and Clear resets it after each write so
			// that fields such as StrParam or formulas from one rule never leak into the next.
			XlsbBeginCFRuleCommand beginCFRuleCommand = new XlsbBeginCFRuleCommand();
			foreach (ConditionalFormatting cf in group) {
				beginCFRuleCommand.Priority = cf.Priority;
				// Each writer receives an `as` cast and returns false for null, so exactly one
				// writer in the chain handles a given rule.
				bool res = WriteFormulaConditionalFormatting(cf as FormulaConditionalFormatting, beginCFRuleCommand);
				if (!res)
					res = WriteColorScaleConditionFormatting(cf as ColorScaleConditionalFormatting, beginCFRuleCommand);
				if (!res)
					res = WriteDataBarConditionFormatting(cf as DataBarConditionalFormatting, beginCFRuleCommand);
				if (!res)
					res = WriteIconSetConditionalFormatting(cf as IconSetConditionalFormatting, beginCFRuleCommand);
				if (!res)
					throw new ArgumentException("Unknown conditional formatting type!");
				beginCFRuleCommand.Clear();
			}
			EndCommand();
		}

		/// <summary>
		/// Returns false when cf is not a formula rule. Otherwise the matching overload fills the
		/// rule type, template and formulas. The differential format index is then mapped to its
		/// exported id, and int.MinValue is written as -1. The record is written as an empty begin
		/// and end pair.
		/// </summary>
		bool WriteFormulaConditionalFormatting(FormulaConditionalFormatting cf, XlsbBeginCFRuleCommand command) {
			if (cf == null)
				return false;
			bool result = PrepareConditionalFormattingContent(cf as ExpressionFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as RangeFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as TextFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as SpecialFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as TimePeriodFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as AverageFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as RankFormulaConditionalFormatting, command);
			if (!result)
				throw new ArgumentException("Unknown conditional formatting type!");
			command.DXFId = Exporter.ExportStyleSheet.GetDifferentialFormatId(cf.DifferentialFormatIndex);
			if (command.DXFId == int.MinValue)
				command.DXFId = -1;
			command.StopIfTrue = cf.StopIfTrue;
			// Only the text rule sets StrParam, so every other formula rule gets an empty nullable
			// string here before writing.
			if (command.StrParam == null)
				command.StrParam = new XLNullableWideString();
			BeginCommand(command);
			EndCommand();
			return true;
		}

		/// <summary>
		/// Expression rule. Shared-formula processing and the range's top-left cell are pushed so
		/// relative references are encoded against that cell. The finally block pops them in
		/// reverse order even if conversion throws. ExpressionIsTrue writes the expression as is;
		/// any other condition writes a compare rule with the mapped operator and the parsed value.
		/// </summary>
		bool PrepareConditionalFormattingContent(ExpressionFormulaConditionalFormatting cf, ICFRuleCommand command) {
			if (cf == null)
				return false;

			XlsbRPNContext rpnContext = Exporter.RPNContextXlsb;
			rpnContext.WorkbookContext.PushSharedFormulaProcessing(true);
			if (cf.CellRange != null)
				rpnContext.WorkbookContext.PushCurrentCell(cf.CellRange.TopLeft);
			try {
				if (cf.Condition == ConditionalFormattingExpressionCondition.ExpressionIsTrue) {
					command.RuleType = ConditionalFormattingRuleType.ExpressionIsTrue;
					command.RuleTemplate = XlsCFRuleTemplate.Formula;
					command.SetFirstFormula(cf.ValueExpression, rpnContext);
				}
				else {
					command.RuleType = ConditionalFormattingRuleType.CompareWithFormulaResult;
					command.RuleTemplate = XlsCFRuleTemplate.CompareOperator;
					command.Params = XlsbCFHelper.ModelOperatorToCFOperCode(cf.Operator);
					command.SetFirstFormula(XlsParsedThingConverter.GetParsedExpression(cf.Value, rpnContext), rpnContext);
				}
			}
			finally {
				if (cf.CellRange != null)
					rpnContext.WorkbookContext.PopCurrentCell();
				rpnContext.WorkbookContext.PopSharedFormulaProcessing();
			}
			return true;
		}

		/// <summary>
		/// Range rule: Inside maps to the Between operator and any other condition to NotBetween.
		/// Value and Value2 become the first and second formulas.
		/// </summary>
		bool PrepareConditionalFormattingContent(RangeFormulaConditionalFormatting cf, ICFRuleCommand command) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.CompareWithFormulaResult;
			if (cf.Condition == ConditionalFormattingRangeCondition.Inside)
				command.Params = XlsbCFHelper.ModelOperatorToCFOperCode(ConditionalFormattingOperator.Between);
			else
				command.Params = XlsbCFHelper.ModelOperatorToCFOperCode(ConditionalFormattingOperator.NotBetween);
			command.RuleTemplate = XlsCFRuleTemplate.CompareOperator;
			XlsbRPNContext rpnContext = Exporter.RPNContextXlsb;
			command.SetFirstFormula(XlsParsedThingConverter.GetParsedExpression(cf.Value, rpnContext), rpnContext);
			command.SetSecondFormula(XlsParsedThingConverter.GetParsedExpression(cf.Value2, rpnContext), rpnContext);
			return true;
		}

		/// <summary>
		/// Text rule. Params holds the condition as an integer. StrParam holds the literal text
		/// when the first token of the value expression is a variant value, and an empty string
		/// otherwise. The formula itself comes from XlsbCFHelper.GetTextCFFormulaRule.
		/// </summary>
		bool PrepareConditionalFormattingContent(TextFormulaConditionalFormatting cf, XlsbBeginCFRuleCommand command) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.ExpressionIsTrue;
			command.RuleTemplate = XlsCFRuleTemplate.SpecialText;
			command.Params = (int)cf.Condition;
			if (cf.ValueExpression[0] is ParsedThingVariantValue)
				command.StrParam = new XLNullableWideString((cf.ValueExpression[0] as ParsedThingVariantValue).Value.ToText(DocumentModel.DataContext).InlineTextValue);
			else
				command.StrParam = new XLNullableWideString();
			command.SetFirstFormula(XlsbCFHelper.GetTextCFFormulaRule(cf), Exporter.RPNContextXlsb);
			return true;
		}

		/// <summary>
		/// Special rules carry only a rule type and a template chosen by XlsCFExportHelper; no
		/// formula or parameter is set here.
		/// </summary>
		bool PrepareConditionalFormattingContent(SpecialFormulaConditionalFormatting cf, ICFRuleCommand command) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.ExpressionIsTrue;
			command.RuleTemplate = XlsCFExportHelper.GetRuleTemplate(cf);
			return true;
		}

		/// <summary>
		/// Time-period rule: the period is mapped to an operator code in Params, and the formula
		/// comes from XlsCFExportHelper.GetRuleFormula.
		/// </summary>
		bool PrepareConditionalFormattingContent(TimePeriodFormulaConditionalFormatting cf, ICFRuleCommand command) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.ExpressionIsTrue;
			command.RuleTemplate = XlsCFExportHelper.GetRuleTemplate(cf);
			command.Params = XlsbCFHelper.TimePeriodToCFDataOperCode(cf.TimePeriod);
			command.SetFirstFormula(XlsCFExportHelper.GetRuleFormula(cf), Exporter.RPNContextXlsb);
			return true;
		}

		/// <summary>
		/// Average rule. Above is set only for the AboveAverage and AboveOrEqualToAverage
		/// templates, and Params carries the standard-deviation count.
		/// </summary>
		bool PrepareConditionalFormattingContent(AverageFormulaConditionalFormatting cf, ICFRuleCommand command) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.ExpressionIsTrue;
			command.RuleTemplate = XlsCFExportHelper.GetRuleTemplate(cf);
			if (command.RuleTemplate == XlsCFRuleTemplate.AboveAverage || command.RuleTemplate == XlsCFRuleTemplate.AboveOrEqualToAverage)
				command.Above = true;
			command.Params = cf.StdDev;
			return true;
		}

		/// <summary>
		/// Top/bottom rule. Percent is set for both percent conditions, and Bottom for any
		/// condition other than Top and TopByPercent. Example: BottomByPercent gives Percent true
		/// and Bottom true; Top gives both false; TopByPercent gives Percent true and Bottom false.
		/// </summary>
		bool PrepareConditionalFormattingContent(RankFormulaConditionalFormatting cf, ICFRuleCommand command) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.TopOrBottomValue;
			command.RuleTemplate = XlsCFRuleTemplate.TopTenAndAverage;
			command.Params = cf.Rank;
			command.Percent = cf.Condition == ConditionalFormattingRankCondition.BottomByPercent || cf.Condition == ConditionalFormattingRankCondition.TopByPercent;
			command.Bottom = cf.Condition != ConditionalFormattingRankCondition.TopByPercent && cf.Condition != ConditionalFormattingRankCondition.Top;
			return true;
		}

		/// <summary>
		/// Color-scale rule: the rule record encloses a color-scale record that holds the value
		/// objects first and then the colors. The Scale3 template is used for two- and three-color
		/// scales alike. A two-color scale writes two value objects and two colors; Color3 adds the
		/// middle point to each list. The two EndCommand calls close the scale and the rule.
		/// </summary>
		bool WriteColorScaleConditionFormatting(ColorScaleConditionalFormatting cf, XlsbBeginCFRuleCommand command) {
			if (cf == null)
				return false;
			command.DXFId = -1;
			command.RuleType = ConditionalFormattingRuleType.ColorScale;
			command.RuleTemplate = XlsCFRuleTemplate.Scale3;
			command.StrParam = new XLNullableWideString();
			BeginCommand(command);
			BeginCommand(new XlsbBeginColorScaleCommand());
			WriteCFVO(cf.LowPointValue);
			if (cf.ScaleType == ColorScaleType.Color3)
				WriteCFVO(cf.MiddlePointValue);
			WriteCFVO(cf.HighPointValue);
			WriteColor(cf.LowPointColorIndex);
			if (cf.ScaleType == ColorScaleType.Color3)
				WriteColor(cf.MiddlePointColorIndex);
			WriteColor(cf.HighPointColorIndex);
			EndCommand();
			EndCommand();
			return true;
		}

		/// <summary>
		/// Data-bar rule. A fresh Guid is registered in cfToExtension so the extension pass writes
		/// a matching extended rule. The rule record encloses the data-bar record (low bound, high
		/// bound, color), followed by an FRT block that holds only the Guid link. The last two
		/// EndCommand calls close the FRT block and the rule.
		/// </summary>
		bool WriteDataBarConditionFormatting(DataBarConditionalFormatting cf, XlsbBeginCFRuleCommand command) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.DataBar;
			command.RuleTemplate = XlsCFRuleTemplate.DataBar;
			command.DXFId = -1;
			command.StrParam = new XLNullableWideString();
			Guid extGuid = Guid.NewGuid();
			cfToExtension.Add(cf, extGuid);
			BeginCommand(command);
			XlsbBeginDatabarCommand beginDatabarCommand = new XlsbBeginDatabarCommand();
			// MinLength and MaxLength are cast to byte, so they are expected to fit in 0–255.
			beginDatabarCommand.MinCellWidth = (byte)cf.MinLength;
			beginDatabarCommand.MaxCellWidth = (byte)cf.MaxLength;
			beginDatabarCommand.ShowValue = cf.ShowValue;
			BeginCommand(beginDatabarCommand);
			WriteCFVO(cf.LowBound);
			WriteCFVO(cf.HighBound);
			WriteColor(cf.ColorIndex);
			EndCommand();
			XlsbFRTBeginCommand frtBegin = new XlsbFRTBeginCommand();
			frtBegin.ProductVersion = XlsbExporter.ProductVersion;
			BeginCommand(frtBegin);
			WriteCFExtensionRule(extGuid);
			EndCommand();
			EndCommand();
			return true;
		}

		/// <summary>
		/// Icon-set rule: one value object per point, where ExpectedPointsNumber gives the count
		/// for the set. IconsOnly is the inverse of ShowValue.
		/// </summary>
		bool WriteIconSetConditionalFormatting(IconSetConditionalFormatting cf, XlsbBeginCFRuleCommand command) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.IconSet;
			command.RuleTemplate = XlsCFRuleTemplate.IconSet;
			command.DXFId = -1;
			command.StrParam = new XLNullableWideString();
			BeginCommand(command);
			XlsbBeginIconSetCommand iconSetCommand = new XlsbBeginIconSetCommand();
			iconSetCommand.IconSet = cf.IconSet;
			iconSetCommand.IconsOnly = !cf.ShowValue;
			iconSetCommand.Reverse = cf.Reversed;
			BeginCommand(iconSetCommand);
			for (int i = 0; i < cf.ExpectedPointsNumber; i++)
				WriteCFVO(cf.GetPointValue(i));
			EndCommand();
			EndCommand();
			return true;
		}

		/// <summary>
		/// Converts a model value object to its binary form with the shared formula context, so any
		/// formula threshold is encoded like the other formulas.
		/// </summary>
		void WriteCFVO(ConditionalFormattingValueObject valueObject) {
			XlsbCFVOCommand command = new XlsbCFVOCommand();
			command.ValueObject = XlsbCFValueObject.FromModelCFValueObject(valueObject, Exporter.RPNContextXlsb);
			WriteCommand(command);
		}

		/// <summary>
		/// Resolves a model color index through the document's color cache and writes it as a color
		/// record.
		/// </summary>
		void WriteColor(int colorIndex) {
			BaseModel.ColorModelInfo colorInfo = DocumentModel.Cache.ColorModelInfoCache[colorIndex];
			XlsbCFColorCommand command = new XlsbCFColorCommand();
			command.ColorInfo = colorInfo;
			WriteCommand(command);
		}

		/// <summary>
		/// Walks the groups from the end so that RemoveAt does not shift groups that have not been
		/// visited yet. A group left with no rules is removed.
		/// </summary>
		void RemoveIncompatibleGroups(ConditionalFormattingGroupCollection groupCollection) {
			int count = groupCollection.Count;
			for (int i = count - 1; i >= 0; i--) {
				List<ConditionalFormatting> group = groupCollection[i];
				RemoveIncompatibleRules(group);
				if (group.Count == 0)
					groupCollection.RemoveAt(i);
			}
		}

		/// <summary>
		/// Walks the rules from the end for the same index-shifting reason. A rule with any
		/// expression that cannot be written in XLSB is dropped and not exported at all. A rule
		/// that needs the extended format is given a Guid and moved to cfToExtension, so it appears
		/// only in the extension block.
		/// </summary>
		void RemoveIncompatibleRules(List<ConditionalFormatting> group) {
			int count = group.Count;
			for (int i = count - 1; i >= 0; i--) {
				List<ParsedExpression> expressions = XlsCFExpressionsHelper.GetExpressions(group[i], Exporter.RPNContextXlsb);
				if (IsNotCompatibleExpressions(expressions)) {
					group.RemoveAt(i);
				}
				else {
					if (XlsbCFHelper.NeedExtension(group[i], expressions)) {
						cfToExtension.Add(group[i], Guid.NewGuid());
						group.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// Returns true on the first expression that is not XLSB-compliant; an empty list returns
		/// false.
		/// </summary>
		bool IsNotCompatibleExpressions(List<ParsedExpression> expressions) {
			foreach (ParsedExpression parsedExpresion in expressions) {
				if (!XlsbCFHelper.IsXlsbFormulaCompliant(parsedExpresion))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Writes the extension link record that holds the Guid, which ties a main-block rule to
		/// its extended copy.
		/// </summary>
		void WriteCFExtensionRule(Guid guid) {
			XlsbCFRuleExtCommand command = new XlsbCFRuleExtCommand();
			command.Guid = guid;
			WriteCommand(command);
		}

		/// <summary>
		/// Writes the extended conditional-format block inside an FRT block, regrouping the rules
		/// stored in cfToExtension. It writes nothing when no rule was set aside.
		/// </summary>
		void WriteConditionalFormattingsExtension() {
			if (cfToExtension.Count == 0)
				return;
			XlsbFRTBeginCommand frtBegin = new XlsbFRTBeginCommand();
			frtBegin.ProductVersion = XlsbExporter.ProductVersion;
			BeginCommand(frtBegin);
			BeginCommand(new XlsbBeginConditionalFormattingsCommand());
			ConditionalFormattingGroupCollection groupCollection = new ConditionalFormattingGroupCollection();
			foreach (ConditionalFormatting cf in cfToExtension.Keys)
				groupCollection.Register(cf);
			for (int i = 0; i < groupCollection.Count; i++)
				WriteConditionalFormatting14Group(groupCollection[i]);
			EndCommand();
			EndCommand();
		}

		/// <summary>
		/// Writes one extended group. The group range goes into an FRT header built from the first
		/// entry. Each rule gets its priority, a DXF id (int.MinValue becomes -1), UseGuid and the
		/// Guid stored in cfToExtension, so it matches the link written in the main block. Pivot
		/// rules are also recorded in the exporter's PivotCondFmtTable, keyed by sheet id and
		/// priority.
		/// </summary>
		void WriteConditionalFormatting14Group(List<ConditionalFormatting> formats) {
			XlsbBeginConditionalFormatting14Command command = new XlsbBeginConditionalFormatting14Command();
			command.IsOnlyPivot = formats[0].IsPivot;
			command.Count = formats.Count;
			FRTHeader header = new FRTHeader();
			header.SquareRefExist = true;
			header.SquareRanges = new FRTSqrefs();
			FRTSqref square = new FRTSqref();
			square.Ranges = new UncheckedSqRfx(formats[0].CellRange);
			header.SquareRanges.Elements.Add(square);
			command.Header = header;
			BeginCommand(command);
			XlsbBeginCFRule14Command beginCFRuleCommand = new XlsbBeginCFRule14Command();
			foreach (ConditionalFormatting cf in formats) {
				beginCFRuleCommand.Priority = cf.Priority;
				beginCFRuleCommand.DXFId = Exporter.ExportStyleSheet.GetDifferentialFormatId(cf.DifferentialFormatIndex);
				if (beginCFRuleCommand.DXFId == int.MinValue)
					beginCFRuleCommand.DXFId = -1;
				beginCFRuleCommand.UseGuid = true;
				beginCFRuleCommand.ExtendedGuid = cfToExtension[cf];
				beginCFRuleCommand.StrParam = String.Empty;
				// Each writer begins the rule record and leaves it open; the EndCommand after the
				// chain closes it. A type none of them accepts throws ArgumentException.
				bool res = WriteFormulaCF14(beginCFRuleCommand, cf as FormulaConditionalFormatting);
				if (!res)
					res = WriteCFRule14(beginCFRuleCommand, cf as DataBarConditionalFormatting);
				if (!res)
					res = WriteCFRule14(beginCFRuleCommand, cf as IconSetConditionalFormatting);
				if (!res)
					res = WriteCFRule14(beginCFRuleCommand, cf as ColorScaleConditionalFormatting);
				if (!res)
					throw new ArgumentException("Not supported CF");
				if (cf.IsPivot) {
					// The key uses cf.Priority and not the command's Priority, which the data-bar
					// writer overwrites with -1.
					Exporter.PivotCondFmtTable.Add(new PivotCondFmtKey(Worksheet.SheetId, cf.Priority), beginCFRuleCommand.ExtendedGuid);
				}
				// Closes the rule record that the dispatched writer began. Clear then resets the
				// reused command for the next rule.
				EndCommand();
				beginCFRuleCommand.Clear();
			}
			EndCommand();
		}

		/// <summary>
		/// Extended counterpart of WriteFormulaConditionalFormatting: same dispatch chain, but it
		/// only begins the rule record. The caller ends it and has already set the DXF id, so only
		/// the int.MinValue case is mapped to -1 here.
		/// </summary>
		bool WriteFormulaCF14(XlsbBeginCFRule14Command command, FormulaConditionalFormatting cf) {
			if (cf == null)
				return false;
			bool result = PrepareConditionalFormattingContent(cf as ExpressionFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as RangeFormulaConditionalFormatting, command);
			// Because command is typed XlsbBeginCFRule14Command, overload resolution picks the
			// text overload that takes that type.
			if (!result)
				result = PrepareConditionalFormattingContent(cf as TextFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as SpecialFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as TimePeriodFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as AverageFormulaConditionalFormatting, command);
			if (!result)
				result = PrepareConditionalFormattingContent(cf as RankFormulaConditionalFormatting, command);
			if (!result)
				throw new ArgumentException("Unknown conditional formatting type!");
			if (command.DXFId == int.MinValue)
				command.DXFId = -1;
			command.StopIfTrue = cf.StopIfTrue;
			BeginCommand(command);
			return true;
		}

		/// <summary>
		/// Extended text rule. Like the main form, except the literal is written as a second
		/// formula taken from ValueExpression instead of as StrParam.
		/// </summary>
		bool PrepareConditionalFormattingContent(TextFormulaConditionalFormatting cf, XlsbBeginCFRule14Command command) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.ExpressionIsTrue;
			command.RuleTemplate = XlsCFRuleTemplate.SpecialText;
			command.Params = (int)cf.Condition;
			command.StopIfTrue = cf.StopIfTrue;
			XlsbRPNContext rpnContext = Exporter.RPNContextXlsb;
			command.SetFirstFormula(XlsbCFHelper.GetTextCFFormulaRule(cf), rpnContext);
			command.SetSecondFormula(cf.ValueExpression, rpnContext);
			return true;
		}

		/// <summary>
		/// Extended data bar. The template, DXF id 0 and priority -1 overwrite what the caller set,
		/// and the rule gets an empty FRT header. The data-bar record holds the two bounds and then
		/// only the optional colors that apply, in this order: border, negative fill, negative
		/// border, axis. The data-bar record is closed here and the rule is left for the caller.
		/// </summary>
		bool WriteCFRule14(XlsbBeginCFRule14Command command, DataBarConditionalFormatting cf) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.DataBar;
			command.RuleTemplate = XlsCFRuleTemplate.CompareOperator;
			command.DXFId = 0;
			command.Priority = -1;
			command.Header = new FRTHeader();
			BeginCommand(command);
			XlsbBeginDatabar14Command beginDatabarCommand = new XlsbBeginDatabar14Command();
			beginDatabarCommand.MinCellWidth = (byte)cf.MinLength;
			beginDatabarCommand.MaxCellWidth = (byte)cf.MaxLength;
			beginDatabarCommand.ShowValue = cf.ShowValue;
			beginDatabarCommand.AxisPosition = cf.AxisPosition;
			beginDatabarCommand.Direction = cf.Direction;
			beginDatabarCommand.Gradient = cf.GradientFill;
			beginDatabarCommand.HasBorder = cf.IsBorderColorAssigned;
			beginDatabarCommand.CustomNegativeBorderColor = !cf.IsNegativeBorderColorSameAsPositive;
			beginDatabarCommand.CustomNegativeFillColor = !cf.IsNegativeColorSameAsPositive;
			BeginCommand(beginDatabarCommand);
			WriteCFVO14(cf.LowBound);
			WriteCFVO14(cf.HighBound);
			// Each color is written only when its flag is set on the record above, so readers
			// expect a color exactly when the matching flag is true.
			if (beginDatabarCommand.HasBorder)
				WriteColor14(cf.BorderColorIndex);
			if (beginDatabarCommand.CustomNegativeFillColor)
				WriteColor14(cf.NegativeValueColorIndex);
			if (beginDatabarCommand.CustomNegativeBorderColor)
				WriteColor14(cf.NegativeValueBorderColorIndex);
			if (beginDatabarCommand.AxisPosition != ConditionalFormattingDataBarAxisPosition.Automatic)
				WriteColor14(cf.AxisColorIndex);
			EndCommand();
			return true;
		}

		/// <summary>
		/// Extended icon set: one value object per point, then one custom icon per point when the
		/// set is custom. The icon-set record is closed here and the rule is left open for the
		/// caller.
		/// </summary>
		bool WriteCFRule14(XlsbBeginCFRule14Command command, IconSetConditionalFormatting cf) {
			if (cf == null)
				return false;
			command.RuleType = ConditionalFormattingRuleType.IconSet;
			command.RuleTemplate = XlsCFRuleTemplate.IconSet;
			command.DXFId = -1;
			command.Header = new FRTHeader();
			BeginCommand(command);
			XlsbBeginIconSet14Command beginIconSetCommand = new XlsbBeginIconSet14Command();
			beginIconSetCommand.IconSet = cf.IconSet;
			beginIconSetCommand.IconsOnly = !cf.ShowValue;
			beginIconSetCommand.Reverse = cf.Reversed;
			beginIconSetCommand.Custom = cf.IsCustom;
			BeginCommand(beginIconSetCommand);
			for (int i = 0; i < cf.ExpectedPointsNumber; i++)
				WriteCFVO14(cf.GetPointValue(i));
			if (cf.IsCustom) {
				for (int i = 0; i < cf.ExpectedPointsNumber; i++)
					WriteIcon(cf.GetIcon(i));
			}
			EndCommand();
			return true;
		}

		/// <summary>
		/// Extended color scale with the same layout as the main one: low, optional middle and high
		/// value objects, then the colors in the same order. The scale record is closed here and
		/// the rule is left open for the caller.
		/// </summary>
		bool WriteCFRule14(XlsbBeginCFRule14Command command, ColorScaleConditionalFormatting cf) {
			if (cf == null)
				return false;
			command.DXFId = -1;
			command.RuleType = ConditionalFormattingRuleType.ColorScale;
			command.RuleTemplate = XlsCFRuleTemplate.Scale3;
			command.Header = new FRTHeader();
			BeginCommand(command);
			BeginCommand(new XlsbBeginColorScale14Command());
			WriteCFVO14(cf.LowPointValue);
			if (cf.ScaleType == ColorScaleType.Color3)
				WriteCFVO14(cf.MiddlePointValue);
			WriteCFVO14(cf.HighPointValue);
			WriteColor14(cf.LowPointColorIndex);
			if (cf.ScaleType == ColorScaleType.Color3)
				WriteColor14(cf.MiddlePointColorIndex);
			WriteColor14(cf.HighPointColorIndex);
			EndCommand();

			return true;
		}

		/// <summary>
		/// Extended form of WriteCFVO: the same conversion, written as the extended value-object
		/// record.
		/// </summary>
		void WriteCFVO14(ConditionalFormattingValueObject valueObject) {
			XlsbCFVO14Command command = new XlsbCFVO14Command();
			command.ValueObject = XlsbCFValueObject.FromModelCFValueObject(valueObject, Exporter.RPNContextXlsb);
			WriteCommand(command);
		}

		/// <summary>
		/// Extended form of WriteColor, resolving the index through the same color cache.
		/// </summary>
		void WriteColor14(int colorIndex) {
			BaseModel.ColorModelInfo colorInfo = DocumentModel.Cache.ColorModelInfoCache[colorIndex];
			XlsbCFColor14Command command = new XlsbCFColor14Command();
			command.ColorInfo = colorInfo;
			WriteCommand(command);
		}

		/// <summary>
		/// Converts a model custom icon to its binary form and writes it as an icon record.
		/// </summary>
		void WriteIcon(ConditionalFormattingCustomIcon icon) {
			XlsbCFIconCommand command = new XlsbCFIconCommand();
			command.Icon = XlsbCFIcon.FromModelCustomIcon(icon);
			WriteCommand(command);
		}

		/// <summary>
		/// One record per hyperlink. For an external link, the text before the first '#' becomes a
		/// new external relationship in this sheet's relation collection and the text after it
		/// becomes Location. Example: "book.xlsx#Sheet2!A1" gives target "book.xlsx" and Location
		/// "Sheet2!A1". A target with more than one '#' keeps only the second part as Location.
		/// </summary>
		void WriteHyperlinks() {
			foreach (ModelHyperlink hyperlink in Worksheet.Hyperlinks) {
				Exporter.CancellationProvider.ThrowIfCancellationRequested();
				XlsbHyperlinkCommand command = new XlsbHyperlinkCommand();
				command.Display = new XLWideString(hyperlink.DisplayText);
				command.Tooltip = new XLWideString(hyperlink.TooltipText);
				command.Range = new UncheckedRfx(hyperlink.Range);
				if (hyperlink.IsExternal) {
					string[] uriParts = hyperlink.TargetUri.Split('#');
					OpenXmlRelationCollection collection = Exporter.SheetRelationsTable[Worksheet.Name];
					string id = Exporter.GenerateIdByCollection(collection);
					collection.Add(new OpenXmlRelation(id, uriParts[0], "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", "External"));
					if (uriParts.Length == 1)
						command.Location = new XLWideString(string.Empty);
					else
						command.Location = new XLWideString(uriParts[1]);
					command.RelID = new XLNullableWideString(id);
				}
				else {
					// Internal links get no relationship: RelID is empty and the whole target text
					// is written as Location.
					command.RelID = new XLNullableWideString(string.Empty);
					command.Location = new XLWideString(hyperlink.TargetUri);
				}
				WriteCommand(command);
			}
		}

		#region DataValidation
		/// <summary>
		/// Writes the main data-validation block for the indices GetDataValidationRecordCount
		/// returns. That call also sets aside the entries meant for the extension block, so it must
		/// run before WriteDataValidation14. Writing stops after 65534 records.
		/// </summary>
		void WriteDataValidation() {
			DataValidationCollection dataValidations = Worksheet.DataValidations;
			List<int> dataValidationCount = GetDataValidationRecordCount(dataValidations);
			if (dataValidationCount.Count == 0)
				return;
			XlsbBeginDataValidationsCommand beginCommand = new XlsbBeginDataValidationsCommand();
			beginCommand.RecordCount = dataValidationCount.Count;
			BeginCommand(beginCommand);

			int counter = 0;
			XlsbDataValidationCommand command = new XlsbDataValidationCommand();
			foreach (int index in dataValidationCount) {
				Exporter.CancellationProvider.ThrowIfCancellationRequested();
				// WriteDataValidation returns false for an entry with no ranges; such an entry is
				// not written and not counted.
				if (WriteDataValidation(dataValidations[index], command)) {
					++counter;
					WriteCommand(command);
					if (counter == 65534) {
						//skip the rest
						break;
					}
					command.Clear();
				}
			}
			EndCommand();
		}
		/// <summary>
		/// Sorts each validation into one of three sets. Entries that are not XLSB-compliant are
		/// left out. Entries with more than 8192 areas, or with either formula needing the extended
		/// form, go to indexesOfDValsToExtension. All others are returned for the main block.
		/// </summary>
		List<int> GetDataValidationRecordCount(DataValidationCollection dataValidations) {
			List<int> result = new List<int>();
			for (int i = 0; i < dataValidations.Count; i++) {
				DataValidation dataValidation = dataValidations[i];
				if (!XlsbDValHelper.IsXlsbCompliant(dataValidation)) {
				}
				else if (dataValidation.CellRange.AreasCount > MaxRowHeightInTwips || XlsbCFHelper.NeedExtensionDVal(dataValidation.Expression1) ||
					XlsbCFHelper.NeedExtensionDVal(dataValidation.Expression2))
					indexesOfDValsToExtension.Add(i);
				else
					result.Add(i);
			}
			return result;
		}

		/// <summary>
		/// Writes the extended data-validation block inside an FRT block from the indices set aside
		/// earlier. Each record also gets an FRT header and extra flags before it is written, and
		/// the same 65534-record limit applies.
		/// </summary>
		void WriteDataValidation14() {
			int count = indexesOfDValsToExtension.Count;
			if (count == 0)
				return;
			XlsbFRTBeginCommand frtBegin = new XlsbFRTBeginCommand();
			frtBegin.ProductVersion = XlsbExporter.ProductVersion;
			BeginCommand(frtBegin);
			XlsbBeginDataValidations14Command beginCommand = new XlsbBeginDataValidations14Command();
			beginCommand.RecordCount = count;
			BeginCommand(beginCommand);

			count = 0;
			XlsbDataValidation14Command command = new XlsbDataValidation14Command();
			DataValidationCollection dataValidations = Worksheet.DataValidations;
			foreach (int index in indexesOfDValsToExtension) {
				if (WriteDataValidation(dataValidations[index], command)) {
					++count;
					// The header and flags are built only after WriteDataValidation has filled the
					// ranges and formulas that they read from the command.
					command.CreateHeader(Exporter.RPNContextXlsb);
					command.ApplyAdditionalFlags();
					WriteCommand(command);
					if (count == 65534) {
						//skip the rest
						break;
					}
					command.Clear();
				}
			}
			EndCommand();
			EndCommand();
		}

		/// <summary>
		/// Fills a validation command and returns false when the range yields no areas. Text is cut
		/// to 32 characters for titles, 255 for the prompt and 225 for the error message. Both
		/// formulas are encoded relative to the range's top-left cell, and the finally block pops
		/// the context in reverse order.
		/// </summary>
		bool WriteDataValidation(DataValidation dataValidation, XlsbDataValidationCommand command) {
			PrepareDataValidationRanges(command, dataValidation.CellRange);
			if (command.Ranges.RangeCount == 0)
				return false;
			command.ValidationType = dataValidation.Type;
			command.ErrorStyle = dataValidation.ErrorStyle;
			command.AllowBlank = dataValidation.AllowBlank;
			command.SuppressCombo = dataValidation.SuppressDropDown;
			command.ShowInputMessage = dataValidation.ShowInputMessage;
			command.ShowErrorMessage = dataValidation.ShowErrorMessage;
			command.ImeMode = dataValidation.ImeMode;
			command.ValidationOperator = dataValidation.ValidationOperator;
			command.PromptTitle = CheckLength(dataValidation.PromptTitle, 32);
			command.ErrorTitle = CheckLength(dataValidation.ErrorTitle, 32);
			command.Prompt = CheckLength(dataValidation.Prompt, 255);
			command.Error = CheckLength(dataValidation.Error, 225);
			XlsbRPNContext rpnContext = Exporter.RPNContextXlsb;
			// The relative-to-current-cell mode and the top-left cell are pushed so that relative
			// references inside the validation formulas are encoded from that cell.
			rpnContext.WorkbookContext.PushRelativeToCurrentCell(true);
			rpnContext.WorkbookContext.PushCurrentCell(dataValidation.CellRange.TopLeft);
			try {
				command.SetFormula1(dataValidation.Expression1, rpnContext);
				command.SetFormula2(dataValidation.Expression2, rpnContext);
			}
			finally {
				rpnContext.WorkbookContext.PopCurrentCell();
				rpnContext.WorkbookContext.PopRelativeToCurrentCell();
			}
			return true;
		}

		/// <summary>
		/// Always starts with a new, empty range list. A union range contributes at most its first
		/// 8192 inner ranges; any other range is added as a single entry.
		/// </summary>
		void PrepareDataValidationRanges(XlsbDataValidationCommand command, CellRangeBase cellRange) {
			command.Ranges = new UncheckedSqRfx();
			if (cellRange.RangeType == CellRangeType.UnionRange) {
				CellUnion cellUnion = cellRange as CellUnion;
				int index = 0;
				foreach (CellRangeBase item in cellUnion.InnerCellRanges) {
					if (index >= MaxRowHeightInTwips)
						break;
					command.Ranges.Add(item);
					++index;
				}
			}
			else
				command.Ranges.Add(cellRange);
		}

		/// <summary>
		/// Returns null or empty input unchanged and cuts longer text to maxLength characters.
		/// Example: "Warning" with a limit of 4 becomes "Warn".
		/// </summary>
		string CheckLength(string value, int maxLength) {
			if (string.IsNullOrEmpty(value) || value.Length <= maxLength)
				return value;
			return value.Substring(0, maxLength);
		}
		#endregion
		/// <summary>
		/// Copies centering, gridline and heading print flags into a single record.
		/// </summary>
		void WritePrintOptions() {
			XlsbPrintOptionsCommand command = new XlsbPrintOptionsCommand();
			PrintSetup ps = Worksheet.PrintSetup;
			command.HCenter = ps.CenterHorizontally;
			command.VCenter = ps.CenterVertically;
			command.PrintGrid = ps.PrintGridLines;
			command.PrintHeaders = ps.PrintHeadings;
			WriteCommand(command);
		}

		/// <summary>
		/// The margin record stores inches, so each model-unit margin is converted with the
		/// document's unit converter.
		/// </summary>
		void WriteMargins() {
			XlsbMarginsCommand command = new XlsbMarginsCommand();
			Margins margins = Worksheet.Margins;
			command.Left = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Left);
			command.Right = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Right);
			command.Top = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Top);
			command.Bottom = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Bottom);
			command.Header = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Header);
			command.Footer = DocumentModel.UnitConverter.ModelUnitsToInchesF(margins.Footer);
			WriteCommand(command);
		}

		/// <summary>
		/// A print setup that reports itself as default writes no page-setup record. Otherwise
		/// paper, scale, resolution, fit and order settings are copied, along with the printer
		/// settings the exporter generates.
		/// </summary>
		void WritePageSetup() {
			PrintSetup ps = Worksheet.PrintSetup;

			if (ps.IsDefault())
				return;
			XlsbPageSetupCommand command = new XlsbPageSetupCommand();

			// When paper size came from the printer device mode, Custom is written in place of the
			// stored paper kind.
			if (ps.PaperSizeFromDevMode)
				command.PaperKind = CYMENEX.Drawing.Printing.DXPaperKind.Custom;
			else
				command.PaperKind = ps.PaperKind;
			command.Scale = ps.Scale;
			command.Res = ps.HorizontalDpi;
			command.VRes = ps.VerticalDpi;
			command.Copies = ps.Copies;
			command.PageStart = ps.FirstPageNumber;
			command.FitWidth = ps.FitToWidth;
			command.FitHeight = ps.FitToHeight;
			command.LeftToRight = (ps.PagePrintOrder == PagePrintOrder.OverThenDown);
			// NoOrient is set for the Default orientation or an orientation taken from the device
			// mode, and Landscape is also true whenever NoOrient is set.
			command.NoOrient = ps.Orientation == ModelPageOrientation.Default || ps.OrientationFromDevMode;
			command.Landscape = command.NoOrient || ps.Orientation == ModelPageOrientation.Landscape;
			command.NoColor = ps.BlackAndWhite;
			command.Draft = ps.Draft;
			// Notes and EndNotes follow the comment print mode: None clears both, AtEnd sets both,
			// and any other mode sets only Notes.
			command.Notes = ps.CommentsPrintMode != ModelCommentsPrintMode.None;
			command.EndNotes = command.Notes && ps.CommentsPrintMode == ModelCommentsPrintMode.AtEnd;
			command.UsePage = ps.UseFirstPageNumber;
			command.ErrorsPrintMode = ps.ErrorsPrintMode;
			command.PrinterSettings = new XLNullableWideString(Exporter.GeneratePrinterSettings(Worksheet.Properties));

			WriteCommand(command);
		}

		/// <summary>
		/// Row breaks are written with 16383 as the end index of every break.
		/// </summary>
		void WriteRowBreaks() {
			WritePageBreaksCore(Worksheet.RowBreaks, new XlsbBeginRowBreakCommand(), new XlsbRowBreakCommand(), 16383);
		}

		/// <summary>
		/// Column breaks are written with 1048575 as the end index of every break.
		/// </summary>
		void WriteColumnBreaks() {
			WritePageBreaksCore(Worksheet.ColumnBreaks, new XlsbBeginColumnBreakCommand(), new XlsbColumnBreakCommand(), 1048575);
		}

		/// <summary>
		/// Writes nothing for an empty collection. Otherwise every break is written as manual and
		/// not pivot-generated, so the total and manual counts in the enclosing record are both the
		/// collection count. The break command is reused and fully overwritten on each pass.
		/// </summary>
		void WritePageBreaksCore(PageBreakCollection collection, XlsbBeginBreakCommand beginCommand, XlsbBreakCommandBase command, int endIndex) {
			if (collection.Count == 0)
				return;
			beginCommand.BreaksCount = collection.Count;
			beginCommand.ManualBreaksCount = collection.Count;
			BeginCommand(beginCommand);
			foreach (int item in collection.InnerList) {
				command.BreakIndex = item;
				command.StartIndex = 0;
				command.EndIndex = endIndex;
				command.IsManual = true;
				command.ByPivotTable = false;
				WriteCommand(command);
			}
			EndCommand();
		}

		#region Drawings

		/// <summary>
		/// A drawing record is written only when the visitor finds drawing objects to export. The
		/// exporter registers the drawing part and returns the relation id the record refers to.
		/// </summary>
		void WriteDrawings() {
			if (ShouldExportDrawing(Worksheet)) {
				XlsbDrawingCommand command = new XlsbDrawingCommand();
				command.SetRelation(Exporter.PopulateDrawingsTable(Worksheet));
				WriteCommand(command);
			}
		}

		/// <summary>
		/// Asks a ShouldExportDrawingsVisitor whether the container has drawing objects to export.
		/// </summary>
		protected internal bool ShouldExportDrawing(IDrawingObjectsContainer drawingObjectsContainer) {
			ShouldExportDrawingsVisitor shouldExportDrawingsVisitor = new ShouldExportDrawingsVisitor(Exporter);
			return shouldExportDrawingsVisitor.ShouldExportDrawingFromContainer(drawingObjectsContainer);
		}

		/// <summary>
		/// Fills the VML shape id table before registering the VML part. WriteActiveX later reads
		/// shape ids from that table, so this method runs before WriteActiveXGroup.
		/// </summary>
		void WriteLegacyDrawing() {
			if (!Exporter.ShouldExportVmlDrawing(Worksheet))
				return;
			Exporter.VmlShapeExportHelper.PopulateVmlShapeIdTable(Worksheet);
			string id = Exporter.RegisterVmlDrawing(Worksheet);

			XlsbLegacyDrawingCommand command = new XlsbLegacyDrawingCommand();
			command.RelID = new XLNullableWideString(id);
			WriteCommand(command);
		}

		/// <summary>
		/// A separate VML part holds header/footer pictures. It is registered, and the record
		/// written, only when the exporter says such a part is needed.
		/// </summary>
		void WriteLegacyDrawingHF() {
			if (!Exporter.ShouldExportVmlDrawingHF(Worksheet.Properties.HeaderFooter))
				return;

			string id = Exporter.RegisterVmlDrawingHF(Worksheet.Properties.HeaderFooter);

			XlsbLegacyDrawingHFCommand command = new XlsbLegacyDrawingHFCommand();
			command.RelID = new XLNullableWideString(id);
			WriteCommand(command);
		}
		#endregion

		#region FormatInfo
		/// <summary>
		/// Writes the sheet's default format record and stores the final default row height on the
		/// exporter for WriteRowHeader to use later.
		/// </summary>
		void WriteWorksheetFormatInfo() {
			SheetFormatProperties formatInfo = Worksheet.Properties.FormatProperties;
			XlsbWorksheetFmtInfoCommand command = new XlsbWorksheetFmtInfoCommand();
			float width = formatInfo.DefaultColumnWidth;
			// A positive default width is stored in 1/256 of a character, truncated. When enhanced
			// column widths are off, AddGaps first adjusts the width. Example: a width of 8.5
			// after AddGaps is written as 2176. A zero or negative width is written as -1.
			if (width > 0) {
				if (!Worksheet.Workbook.CompatibilityOptions.EnhancedColumnWidth) {
					IColumnWidthCalculationService calculationService = Worksheet.Workbook.GetService<IColumnWidthCalculationService>();
					width = calculationService.AddGaps(width, Worksheet.Workbook.MaxDigitWidthInPixels);
				}
				command.DefaultColumnWidth = (int)(width * 256f);
			}

			else
				command.DefaultColumnWidth = -1;
			command.AlternativeDefColWidth = (short)formatInfo.BaseColumnWidth;
			command.Unsynced = formatInfo.IsCustomHeight;

			// A default row height of 0 means none was set. The height is then calculated, in one
			// of two ways depending on EnhancedRowHeight, and the custom-height (Unsynced) flag is
			// cleared.
			if (formatInfo.DefaultRowHeight == 0) {
				command.Unsynced = false;
				command.DefaultRowHeightInTwips = DocumentModel.CompatibilityOptions.EnhancedRowHeight ? (short)DocumentModel.UnitConverter.ModelUnitsToTwipsF(DocumentModel.RowHeightCalculator.CalculateDefaultRowHeight(Worksheet)) : (short)DocumentModel.CalculateDefaultRowHeightInTwips(Worksheet);
			}
			else
				command.DefaultRowHeightInTwips = (short)DocumentModel.UnitConverter.ModelUnitsToTwipsF(formatInfo.DefaultRowHeight);
			// The default height is capped at 8192 twips before it is written and before it is
			// shared with the exporter.
			if (command.DefaultRowHeightInTwips > MaxRowHeightInTwips)
				command.DefaultRowHeightInTwips = MaxRowHeightInTwips;
			Exporter.DefaultRowHeightInTwips = command.DefaultRowHeightInTwips;
			// ZeroHeight is set when more than half of all rows are hidden. WriteWorksheetData
			// uses the same majority test to decide which missing rows it must write.
			command.ZeroHeight = Worksheet.Rows.RowsVisibility.GetHiddenRowsCount(0, IndicesChecker.MaxRowCount - 1) > (IndicesChecker.MaxRowCount / 2);
			command.ThickBottomBorder = formatInfo.ThickBottomBorder;
			command.ThickTopBorder = formatInfo.ThickTopBorder;
			command.OutLevelCol = (byte)(formatInfo.OutlineLevelCol);
			command.OutLevelRw = (byte)(formatInfo.OutlineLevelRow);
			WriteCommand(command);
		}

		#endregion

		/// <summary>
		/// Only the active view is exported, as the single child of the views record.
		/// </summary>
		void WriteWorksheetViews() {
			BeginCommand(new XlsbBeginWorksheetViewsCommand());
			WriteWorksheetView();
			EndCommand();
		}

		/// <summary>
		/// The view record encloses the pane, the selection records and an optional pivot
		/// selection, in that order.
		/// </summary>
		void WriteWorksheetView() {
			XlsbBeginWorksheetViewCommand command = new XlsbBeginWorksheetViewCommand();
			PrepareSheetViewsParameters(command);
			BeginCommand(command);
			WritePane();
			WriteSelections();
			WritePivotSelection();
			EndCommand();
		}

		/// <summary>
		/// Fills the view record from the active view. A gridline color equal to the default index
		/// only sets the default flag; any other color is stored by index.
		/// </summary>
		void PrepareSheetViewsParameters(XlsbBeginWorksheetViewCommand command) {
			ModelWorksheetView activeView = Worksheet.ActiveView;
			int gridlinesColorIndex = Exporter.GetGridlinesColorIndex(activeView.GridlinesColor);
			if (gridlinesColorIndex == OpenXmlExporter.defaultGridlineColorIndex)
				command.GridlinesHaveDefaultColor = true;
			else {
				command.GridlinesHaveDefaultColor = false;
				command.GridlinesColorIndex = gridlinesColorIndex;
			}
			command.ViewType = activeView.ViewType;
			command.ShowBlocked = activeView.WindowProtection;
			// Dialog sheets always hide formulas, headings, zero values and outline symbols, and
			// show the ruler, whatever the view says.
			if (Worksheet.Properties.IsDialog) {
				command.ShowFormulas = false;
				command.ShowHeadings = false;
				command.ShowZeroValues = false;
				command.ShowRuler = true;
				command.ShowOutlinedSymbols = false;
				command.GridlinesHaveDefaultColor = false;
			}
			else {
				command.ShowFormulas = activeView.ShowFormulas;
				command.ShowHeadings = activeView.ShowRowColumnHeaders;
				command.ShowZeroValues = activeView.ShowZeroValues;
				command.ShowRuler = activeView.ShowRuler;
				command.ShowOutlinedSymbols = activeView.ShowOutlineSymbols;
			}
			// Macro sheets force the ruler on and the gridline default flag off, even after the
			// branch above.
			if (Worksheet.SheetType == SheetType.MacroSheet) {
				command.ShowRuler = true;
				command.GridlinesHaveDefaultColor = false;
			}
			command.ShowGridlines = activeView.ShowGridlines;
			command.RightToLeft = activeView.RightToLeft;
			command.IsSelected = activeView.TabSelected;
			command.HideMarginsHeadersFooters = !activeView.ShowWhiteSpace;
			command.ViewTopRow = activeView.TopLeftCell.Row;
			command.ViewLeftColumn = activeView.TopLeftCell.Column;
			command.SheetViewScale = activeView.ZoomScale;
			// A zoom of 100 is written as 0 for the normal, page-break and page-layout scales; any
			// other value is written as is.
			command.NormalViewScale = (activeView.ZoomScaleNormal == 100) ? 0 : activeView.ZoomScaleNormal;
			command.PageBreakPreviewScale = (activeView.ZoomScaleSheetLayoutView == 100) ? 0 : activeView.ZoomScaleSheetLayoutView;
			command.PageLayoutPreviewScale = (activeView.ZoomScalePageLayoutView == 100) ? 0 : activeView.ZoomScalePageLayoutView;
			command.AssociatedWorkbookViewIndex = activeView.WorkbookViewId;
		}

		/// <summary>
		/// Writes a pane record only when the exporter decides the view needs one. In a Split state
		/// the split positions are converted from model units to twips; in any other state they are
		/// copied unchanged.
		/// </summary>
		private void WritePane() {
			ModelWorksheetView activeView = Worksheet.ActiveView;
			if (!Exporter.ShouldGenerateSheetViewPane(activeView))
				return;
			XlsbPaneCommand command = new XlsbPaneCommand();
			command.ActivePane = activeView.ActivePaneType;
			command.SplitState = activeView.SplitState;
			command.LeftColumnOfLowerRightPane = activeView.SplitTopLeftCell.Column;
			command.TopRowOfLowerRightPane = activeView.SplitTopLeftCell.Row;
			if (activeView.SplitState == ViewSplitState.Split) {
				command.HorizontalSplit = Worksheet.Workbook.UnitConverter.ModelUnitsToTwips(activeView.HorizontalSplitPosition);
				command.VerticalSplit = Worksheet.Workbook.UnitConverter.ModelUnitsToTwips(activeView.VerticalSplitPosition);
			}
			else {
				command.HorizontalSplit = activeView.HorizontalSplitPosition;
				command.VerticalSplit = activeView.VerticalSplitPosition;
			}
			WriteCommand(command);
		}

		/// <summary>
		/// Writes one selection per visible pane: top-left always, top-right when there is a column
		/// split, bottom-left when there is a row split, and bottom-right when both exist. Example:
		/// a split at column 2, row 0 gives top-left and top-right only.
		/// </summary>
		void WriteSelections() {
			ModelWorksheetView activeView = Worksheet.ActiveView;
			CellPosition splitPosition = activeView.GetSplitPosition(Worksheet);
			bool columnSplit = splitPosition.Column > 0;
			bool rowSplit = splitPosition.Row > 0;
			PrepareSelection(ViewPaneType.TopLeft, splitPosition);
			if (columnSplit) {
				PrepareSelection(ViewPaneType.TopRight, splitPosition);
			}
			if (rowSplit) {
				PrepareSelection(ViewPaneType.BottomLeft, splitPosition);
				if (columnSplit)
					PrepareSelection(ViewPaneType.BottomRight, splitPosition);
			}
		}

		/// <summary>
		/// Writes the pivot selection only when one is tied to a pivot table. The record encloses
		/// the pivot area. RelationId is null when the exporter has no pivot relation table.
		/// </summary>
		void WritePivotSelection() {
			PivotSelection selection = Worksheet.PivotSelection;
			if (selection.PivotTable == null)
				return;
			XlsbBeginSxSelectCommand command = new XlsbBeginSxSelectCommand();
			command.Pane = selection.Pane;
			command.IsLabel = selection.IsLabel;
			command.IsDataSelection = selection.IsDataSelection;
			command.IsShowHeader = selection.IsShowHeader;
			command.IsExtendable = selection.IsExtendable;
			command.Axis = selection.Axis;
			command.Dimension = selection.Dimension;
			command.LineStart = selection.Start;
			command.LineMinimum = selection.Minimum;
			command.LineMaximum = selection.Maximum;
			command.ActiveRow = selection.ActiveRow;
			command.ActiveColumn = selection.ActiveColumn;
			command.PreviousRow = selection.PreviousRow;
			command.PreviousColumn = selection.PreviousColumn;
			command.ClickCount = selection.CountClick;
			command.RelationId = Exporter.PivotTablesRelationId?[selection.PivotTable];
			BeginCommand(command);
			XlsbBeginPivotRuleCommand pivRuleCommand = new XlsbBeginPivotRuleCommand();
			WritePivotAreaContent(selection.PivotArea, pivRuleCommand);
			EndCommand();
		}

		/// <summary>
		/// The active pane receives the sheet's real selection. Every other pane gets a one-cell
		/// selection at its own first cell, derived from the split position. Example: a split at
		/// column 3, row 5 puts top-right at (3,0), bottom-left at (0,5) and bottom-right at (3,5).
		/// </summary>
		void PrepareSelection(ViewPaneType paneType, CellPosition splitPosition) {
			ModelWorksheetView activeView = Worksheet.ActiveView;
			if (paneType == activeView.ActivePaneType) {
				WriteSelection(paneType, Worksheet.Selection.ActiveCell, Worksheet.Selection.ActiveRangeIndex, Worksheet.Selection.SelectedRanges);
			}
			else {
				CellPosition activeCell;
				switch (paneType) {
					case ViewPaneType.TopRight:
						activeCell = new CellPosition(splitPosition.Column, 0);
						break;
					case ViewPaneType.BottomLeft:
						activeCell = new CellPosition(0, splitPosition.Row);
						break;
					case ViewPaneType.BottomRight:
						activeCell = splitPosition;
						break;
					case ViewPaneType.TopLeft:
						activeCell = new CellPosition(0, 0);
						break;
					default:
						activeCell = activeView.GetTopLeftCell();
						break;
				}
				CellRange range = new CellRange(Worksheet, activeCell, activeCell);
				WriteSelection(paneType, activeCell, 0, new CellRange[] { range });
			}
		}
		/// <summary>
		/// The selection is written as its pane, the active cell, the index of the active range and
		/// the full list of selected ranges.
		/// </summary>
		void WriteSelection(ViewPaneType activePane, CellPosition activeCell, int activeRangeIndex, IEnumerable<CellRange> ranges) {
			XlsbSelectionCommand command = new XlsbSelectionCommand();
			command.ActivePane = activePane;
			command.ActiveCellRow = activeCell.Row;
			command.ActiveCellColumn = activeCell.Column;
			command.ActiveRangeIndex = activeRangeIndex;
			command.Ranges = new UncheckedSqRfx(ranges);
			WriteCommand(command);
		}

		/// <summary>
		/// Writes one row record and its cells for each row between the first and last index that
		/// needs one. The span starts with the rows that exist and widens to the first and last
		/// indices yielded by the visibility enumerables. Example: stored rows 10–20 with hidden
		/// rows reported at 3 and 50 gives a loop over 3–50. Cancellation is checked once per row.
		/// </summary>
		void WriteWorksheetData() {
			BeginCommand(new XlsbBeginWorksheetData());
			int firstRowIndex = Worksheet.Rows.First?.RowIndex ?? 0;
			int lastRowIndex = Worksheet.Rows.Last?.RowIndex ?? 0;
			// True when more than 524288 of the rows from 0 to 1048575 are hidden. In that case
			// hidden is the sheet default, and visible rows are the ones that need explicit
			// records.
			bool showHiddenRows = Worksheet.Rows.RowsVisibility.GetHiddenRowsCount(0, 1048575) > 524288;
			if (Worksheet.Rows.RowsVisibility.HasHiddenRows) {
				IEnumerator<int> firstHidden = Worksheet.Rows.RowsVisibility.GetRowIndexEnumerable(0, 1048575, showHiddenRows).GetEnumerator();
				IEnumerator<int> firstHiddenFromEnd = Worksheet.Rows.RowsVisibility.GetRowIndexEnumerable(1048575, 0, showHiddenRows).GetEnumerator();
				// The sentinels 1048576 and 0 leave the bounds unchanged when an enumerable yields
				// nothing.
				int firstHiddenRow = firstHidden.MoveNext() ? firstHidden.Current : 1048576;
				int firstHiddenFromEndRow = firstHiddenFromEnd.MoveNext() ? firstHiddenFromEnd.Current : 0;
				if (firstRowIndex > firstHiddenRow)
					firstRowIndex = firstHiddenRow;
				if (lastRowIndex < firstHiddenFromEndRow)
					lastRowIndex = firstHiddenFromEndRow;
			}
			for (int i = firstRowIndex; i <= lastRowIndex; i++) {
				Exporter.CancellationProvider.ThrowIfCancellationRequested();
				// Despite its name, hidden is true when the row's visibility matches the sheet
				// default. With few hidden rows a visible row gets true; with most rows hidden a
				// hidden row gets true. Such a row can be left out if it also has no content.
				bool hidden = Worksheet.IsRowVisible(i) != showHiddenRows;

				Row row = Worksheet.Rows.TryGetRow(i);
				if (row != null)
					Exporter.IncrementProgress();

				// A row is written when it is stored, non-default and within XLSB limits, or when
				// its visibility differs from the default. In the second case a missing row is
				// created empty so that the row header can carry that state.
				if (!SkipRow(row) || !hidden) {
					if (row == null)
						row = new Row(i, Worksheet);
					WriteRowHeader(row);
					WriteRowCells(row);
				}
				else {
					// A warning is logged only for a row that is skipped and lies beyond XLSB
					// limits.
					if (OutOfLimits(row)) {
						string msg = string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_RowFirstColumnOutOfXLSRange), row.RowIndex + 1);
						LogMessage(CYMENEX.Office.Services.LogCategory.Warning, msg);
					}
				}
			}
			EndCommand();
		}

		/// <summary>
		/// Null rows, default rows and rows beyond XLSB limits are candidates for skipping;
		/// WriteWorksheetData skips them only when their visibility matches the default.
		/// </summary>
		bool SkipRow(Row row) {
			if (row == null) {
				return true;
			}
			else
				return row.IsDefault() || row.OutOfXlsbLimits();
		}

		bool OutOfLimits(Row row) {
			if (row == null)
				return false;
			else
				return row.OutOfXlsbLimits();
		}

		/// <summary>
		/// Builds the column spans for the row header by cutting the used columns into 1024-column
		/// blocks. Example: columns 1000–2100 give spans 1000–1023, 1024–2047 and 2048–2100. A row
		/// spanning fewer than 1024 columns gets one span even across a block edge, so 1000–1100
		/// stays a single span.
		/// </summary>
		void WriteRowHeader(Row row) {
			XlsbRowHeaderCommand command = new XlsbRowHeaderCommand();

			if (row.IsEmpty) {
				command.BrtColSpans = new List<BrtColSpan>();
				command.ColSpanNumber = 0;
			}
			else {
				int firstColSpanPartIndex = row.FirstColumnIndex / 1024;
				int firstColumnIndexInPart = row.FirstColumnIndex;
				command.BrtColSpans = new List<BrtColSpan>();
				if (row.LastColumnIndex - row.FirstColumnIndex < 1024)
					command.BrtColSpans.Add(BrtColSpan.FromColumns(firstColumnIndexInPart, row.LastColumnIndex));
				else {
					for (int i = row.FirstColumnIndex; i <= row.LastColumnIndex; i++) {
						int curPartIndex = i / 1024;
						if (curPartIndex != firstColSpanPartIndex) {
							int lastColumnIndexInPart = i - 1;
							command.BrtColSpans.Add(BrtColSpan.FromColumns(firstColumnIndexInPart, lastColumnIndexInPart));
							firstColumnIndexInPart = i;
							firstColSpanPartIndex = curPartIndex;
						}
					}
					command.BrtColSpans.Add(BrtColSpan.FromColumns(firstColumnIndexInPart, row.LastColumnIndex));
				}
				command.ColSpanNumber = command.BrtColSpans.Count;
			}
			command.HasFormatting = row.ApplyStyle;

			// With enhanced row heights the calculator gives the height and the custom flag.
			// Otherwise the export helpers do, and a zero height falls back to the default height
			// stored by WriteWorksheetFormatInfo, with the custom flag cleared.
			if (DocumentModel.CompatibilityOptions.EnhancedRowHeight) {
				command.HeightInTwips = (int)DocumentModel.UnitConverter.ModelUnitsToTwipsF(DocumentModel.RowHeightCalculator.GetActualRowHeight(row));
				command.IsCustomHeight = RowHeightHelper.GetIsCustomHeight(row);
			}
			else {
				command.HeightInTwips = (int)DocumentModel.UnitConverter.ModelUnitsToTwipsF(RowExportHelper.GetRowHeight(row, Worksheet));
				command.IsCustomHeight = RowExportHelper.GetIsCustomHeight(row, Worksheet);
				if (command.HeightInTwips == 0) {
					if (command.IsCustomHeight)
						command.IsCustomHeight = false;
					command.HeightInTwips = Exporter.DefaultRowHeightInTwips;
				}
			}
			// Row heights are capped at 8192 twips, the same cap as the default height.
			if (command.HeightInTwips > MaxRowHeightInTwips)
				command.HeightInTwips = MaxRowHeightInTwips;
			command.RowId = row.RowIndex;
			command.IsCollapsed = row.IsCollapsed;
			command.IsHidden = row.IsHidden;
			command.OutlineLevel = row.OutlineLevel;
			command.HasThickBorder = row.IsThickTopBorder;
			command.HasMediumBorder = row.IsThickBottomBorder;
			// Every row format must already be in the exported cell-format table; a missing entry
			// raises an internal exception instead of writing a wrong index.
			if (!Exporter.ExportStyleSheet.CellFormatTable.TryGetValue(row.FormatIndex, out var formatIndex))
				Exceptions.ThrowInternalException();
			command.FormatIndex = formatIndex;
			WriteCommand(command);
		}

		/// <summary>
		/// Writes each cell in row order. A metadata record comes first when the workbook has
		/// binary metadata and the cell's metadata index is above 0. Formula cells go through
		/// WriteFormula; other cells are dispatched on value type, and unhandled types write
		/// nothing.
		/// </summary>
		void WriteRowCells(Row row) {
			foreach (ICell cell in row.Cells) {
				if (hasBinaryMetadata && cell.CellMetadataIndex > 0)
					WriteCellMetadata(cell);
				if (cell.HasFormula)
					WriteFormula(cell);
				else {
					switch (cell.Value.Type) {
						case VariantValueType.None:
							WriteBlankCell(cell);
							break;
						case VariantValueType.Numeric:
							WriteNumericCell(cell);
							break;
						case VariantValueType.Boolean:
							WriteBooleanCell(cell);
							break;
						case VariantValueType.Error:
							WriteErrorCell(cell);
							break;
						case VariantValueType.SharedString:
							WriteSharedStringCell(cell);
							break;
						case VariantValueType.InlineText:
							WriteInlineStringCell(cell);
							break;
						default:
							break;
					}
				}
			}
		}

		void WriteCellMetadata(ICell cell) {
			XlsbCellMetadataCommand command = new XlsbCellMetadataCommand();
			command.Index = cell.CellMetadataIndex;
			WriteCommand(command);
		}

		void WriteBlankCell(ICell cell) {
			XlsbCellBlankCommand command = new XlsbCellBlankCommand();
			InitializeCommand(command, cell);
			WriteCommand(command);
		}

		/// <summary>
		/// Numbers that fit the compact RK form are written as RK records; all others are written
		/// as 8-byte floating-point records.
		/// </summary>
		void WriteNumericCell(ICell cell) {
			double number = cell.Value.NumericValue;
			if (RkNumber.IsRkValue(number)) {
				XlsbCellRkCommand command = new XlsbCellRkCommand();
				InitializeCommand(command, cell);
				command.Value = new RkNumber(0);
				command.Value.Value = number;
				WriteCommand(command);
			}
			else {
				XlsbCellRealCommand command = new XlsbCellRealCommand();
				InitializeCommand(command, cell);
				command.Value = number;
				WriteCommand(command);
			}
		}

		void WriteBooleanCell(ICell cell) {
			XlsbCellBoolCommand command = new XlsbCellBoolCommand();
			InitializeCommand(command, cell);
			command.Value = cell.Value.BooleanValue;
			WriteCommand(command);
		}

		void WriteErrorCell(ICell cell) {
			XlsbCellErrorCommand command = new XlsbCellErrorCommand();
			InitializeCommand(command, cell);
			command.Value = (byte)ErrorConverter.ValueToErrorCode(cell.Value);
			WriteCommand(command);
		}

		/// <summary>
		/// The model's shared-string index is mapped through the exporter's shared-strings table to
		/// the index used in the exported string table.
		/// </summary>
		protected internal virtual void WriteSharedStringCell(ICell cell) {
			XlsbCellIsstCommand command = new XlsbCellIsstCommand();
			InitializeCommand(command, cell);
			int index = cell.Value.SharedStringIndexValue.ToInt();
			command.Isst = Exporter.ExportStyleSheet.SharedStringsTable[index];
			WriteCommand(command);
		}

		void WriteInlineStringCell(ICell cell) {
			XlsbCellStCommand command = new XlsbCellStCommand();
			InitializeCommand(command, cell);
			WriteStringValue(command, cell.Value.InlineTextValue);
			WriteCommand(command);
		}

		/// <summary>
		/// Text longer than 32767 characters is cut to that length; null or empty text is wrapped
		/// unchanged.
		/// </summary>
		void WriteStringValue(XlsbCellStCommand command, string text) {
			if (!string.IsNullOrEmpty(text)) {
				if (text.Length > 32767)
					text = text.Substring(0, 32767);
			}
			command.Value = new XLWideString(text);
		}

		/// <summary>
		/// Chooses the record layout from the formula type after custom functions may have been
		/// replaced. Normal formulas are converted to bytes here. Shared, array and array-part
		/// formulas write reference records plus, for the first or anchor cell, the full formula
		/// record. Other types write nothing.
		/// </summary>
		void WriteFormula(ICell cell) {
			FormulaBase formula = ReplaceCustomFunctions(cell);
			switch (formula.Type) {
				case FormulaType.Shared:
					WriteSharedFormula(cell, formula as SharedFormulaRef);
					break;
				case FormulaType.Array:
					WriteArrayFormula(cell);
					break;
				case FormulaType.ArrayPart:
					WriteArrayPart(cell, formula as ArrayFormulaPart);
					break;
				case FormulaType.Normal:
					byte[] formulaData = formula.Expression.ToXlsExpression(Exporter.RPNContextXlsb).ResultFormulaBytes;
					WriteNormalFormula(cell, formulaData);
					break;
			}
		}

		/// <summary>
		/// The record type follows the cell's cached value type; a formula whose cached value is
		/// None or of another type writes no record.
		/// </summary>
		void WriteNormalFormula(ICell cell, byte[] formulaData) {
			switch (cell.Value.Type) {
				case VariantValueType.SharedString:
					WriteSharedStringFormula(cell, formulaData);
					break;
				case VariantValueType.InlineText:
					WriteInlineTextFormula(cell, formulaData);
					break;
				case VariantValueType.Numeric:
					WriteNumFormula(cell, formulaData);
					break;
				case VariantValueType.Boolean:
					WriteBoolFormula(cell, formulaData);
					break;
				case VariantValueType.Error:
					WriteErrorFormula(cell, formulaData);
					break;
			}
		}

		void WriteInlineTextFormula(ICell cell, byte[] formulaData) {
			XlsbFmlaStringCommand command = new XlsbFmlaStringCommand();
			InitializeCommand(command, cell);
			WriteStringValue(command, cell.Value.InlineTextValue);
			command.CalculateAlways = cell.Formula.CalculateAlways;
			command.ByteFormula = formulaData;
			WriteCommand(command);
		}

		/// <summary>
		/// Unlike plain shared-string cells, the cached result here is written as text, read from
		/// the workbook's shared-string table.
		/// </summary>
		void WriteSharedStringFormula(ICell cell, byte[] formulaData) {
			XlsbFmlaStringCommand command = new XlsbFmlaStringCommand();
			InitializeCommand(command, cell);
			WriteStringValue(command, (cell.Worksheet.Workbook.SharedStringTable[cell.Value.SharedStringIndexValue]).Content);
			command.CalculateAlways = cell.Formula.CalculateAlways;
			command.ByteFormula = formulaData;
			WriteCommand(command);
		}

		void WriteNumFormula(ICell cell, byte[] formulaData) {
			XlsbFmlaNumCommand command = new XlsbFmlaNumCommand();
			InitializeCommand(command, cell);
			command.Value = cell.Value.NumericValue;
			command.CalculateAlways = cell.Formula.CalculateAlways;
			command.ByteFormula = formulaData;
			WriteCommand(command);
		}

		void WriteBoolFormula(ICell cell, byte[] formulaData) {
			XlsbFmlaBoolCommand command = new XlsbFmlaBoolCommand();
			InitializeCommand(command, cell);
			command.Value = cell.Value.BooleanValue;
			command.CalculateAlways = cell.Formula.CalculateAlways;
			command.ByteFormula = formulaData;
			WriteCommand(command);
		}

		void WriteErrorFormula(ICell cell, byte[] formulaData) {
			XlsbFmlaErrorCommand command = new XlsbFmlaErrorCommand();
			InitializeCommand(command, cell);
			command.Value = (byte)ErrorConverter.ValueToErrorCode(cell.Value);
			command.CalculateAlways = cell.Formula.CalculateAlways;
			command.ByteFormula = formulaData;
			WriteCommand(command);
		}

		/// <summary>
		/// The first cell written for a shared formula writes the full formula; every later cell
		/// writes only a reference to that first cell's position, taken from
		/// exportedSharedFormulas.
		/// </summary>
		void WriteSharedFormula(ICell cell, SharedFormulaRef formula) {
			CellPosition exportedPosition;
			if (exportedSharedFormulas.TryGetValue(formula.HostFormulaIndex, out exportedPosition))
				WriteNonFirstCellInSharedFormula(cell, formula, exportedPosition);
			else
				WriteFirstCellInSharedFormula(cell, formula);
		}

		/// <summary>
		/// Builds a one-token expression that points at the given position and writes it as the
		/// cell's formula, with the cell's own cached value.
		/// </summary>
		void WriteNonFirstCellInSharedFormula(ICell cell, SharedFormulaRef formula, CellPosition position) {
			SharedFormula sharedFormula = Worksheet.SharedFormulas[formula.HostFormulaIndex];
			ParsedExpression expression = new ParsedExpression();
			ParsedThingExp refThing = new ParsedThingExp();
			refThing.Position = position;
			expression.Add(refThing);
			WriteNormalFormula(cell, Exporter.RPNContextXlsb.ExpressionToBinary(expression));
		}

		/// <summary>
		/// The cell's own record comes first, pointing at itself, and is followed by the
		/// shared-formula record with the whole range and the encoded expression. Context is pushed
		/// for the current cell, shared-formula mode and a lazily built log description, then
		/// popped in finally. The position is stored only after both records are written.
		/// </summary>
		void WriteFirstCellInSharedFormula(ICell cell, SharedFormulaRef formula) {
			WriteNonFirstCellInSharedFormula(cell, formula, cell.Position);
			SharedFormula sharedFormula = Worksheet.SharedFormulas[formula.HostFormulaIndex];
			XlsbSharedFormulaCommand command = new XlsbSharedFormulaCommand();
			command.Range = new UncheckedRfx(sharedFormula.Range);

			XlsbRPNContext rpnContext = Exporter.RPNContextXlsb;
			rpnContext.WorkbookContext.PushCurrentCell(cell);
			rpnContext.WorkbookContext.PushSharedFormulaProcessing(true);
			rpnContext.PushCurrentSubject(() => XlsLogServiceHelper.GetDescription(cell, sharedFormula));
			try {
				ParsedExpression expression = sharedFormula.Expression;
				expression = expression.ToXlsExpression(rpnContext).ResultExpression;
				command.FormulaBytes = rpnContext.ExpressionToBinary(expression);
			}
			finally {
				rpnContext.WorkbookContext.PopSharedFormulaProcessing();
				rpnContext.WorkbookContext.PopCurrentCell();
				rpnContext.PopCurrentSubject();
			}
			WriteCommand(command);
			exportedSharedFormulas.Add(formula.HostFormulaIndex, cell.Position);
		}

		/// <summary>
		/// The anchor cell writes a reference to itself and then the array-formula record with the
		/// range and the expression, encoded in array-formula mode. The context is popped in
		/// finally as for shared formulas.
		/// </summary>
		void WriteArrayFormula(ICell cell) {
			ParsedExpression expression = new ParsedExpression();
			ParsedThingExp refThing = new ParsedThingExp();
			refThing.Position = cell.Position;
			expression.Add(refThing);
			WriteNormalFormula(cell, Exporter.RPNContextXlsb.ExpressionToBinary(expression));

			XlsbArrayFormulaCommand command = new XlsbArrayFormulaCommand();
			ArrayFormula arrayFormula = Worksheet.ArrayFormulas.GetByCellPosition(cell.Position);
			command.Range = new UncheckedRfx(arrayFormula.Range);
			XlsbRPNContext rpnContext = Exporter.RPNContextXlsb;
			rpnContext.WorkbookContext.PushCurrentCell(cell);
			rpnContext.WorkbookContext.PushArrayFormulaProcessing(true);
			rpnContext.PushCurrentSubject(() => XlsLogServiceHelper.GetDescription(cell, arrayFormula));
			try {
				command.FormulaBytes = arrayFormula.Expression.ToXlsExpression(rpnContext).ResultFormulaBytes;
			}
			finally {
				rpnContext.WorkbookContext.PopArrayFormulaProcessing();
				rpnContext.WorkbookContext.PopCurrentCell();
				rpnContext.PopCurrentSubject();
			}
			WriteCommand(command);
		}

		/// <summary>
		/// Every other cell of an array formula writes only a reference to the array's top-left
		/// cell, with its own cached value.
		/// </summary>
		void WriteArrayPart(ICell cell, ArrayFormulaPart formula) {
			ParsedExpression expression = new ParsedExpression();
			ParsedThingExp refThing = new ParsedThingExp();
			refThing.Position = formula.TopLeftCellPosition;
			expression.Add(refThing);
			WriteNormalFormula(cell, Exporter.RPNContextXlsb.ExpressionToBinary(expression));
		}

		/// <summary>
		/// Sets the column and the exported format index shared by all cell records. The row comes
		/// from the row header written before the cells.
		/// </summary>
		protected void InitializeCommand(XlsbCommandCellBase command, ICell cell) {
			command.ColumnIndex = cell.ColumnIndex;
			command.FormatIndex = Exporter.ExportStyleSheet.CellFormatTable[(int)cell.FormatIndex];
		}

		/// <summary>
		/// In ExportValue mode custom functions are removed from the formula. Array parts keep
		/// their formula because they only reference the anchor cell.
		/// </summary>
		FormulaBase ReplaceCustomFunctions(ICell cell) {
			if (DocumentModel.DocumentExportOptions.CustomFunctionExportMode == XlsCustomFunctionExportMode.ExportValue &&
				cell.FormulaInfo.FormulaType != FormulaType.ArrayPart)
				return cell.GetFormulaWithoutCustomFunctions(false);
			else
				return cell.Formula;
		}

		/// <summary>
		/// Writes one record per stored column block. Processing stops at the first block starting
		/// at column 16384 or later, and an end index of 16383 or more is written as 16384. The
		/// width is stored in 1/256 of a character, truncated.
		/// </summary>
		void WriteColumns() {
			ColumnCollection columns = Worksheet.Columns;
			if (columns.Count > 0) {
				BeginCommand(new XlsbBeginColInfosCommand());
				IList<Column> columnList = columns.InnerList;
				XlsbColInfoCommand command = new XlsbColInfoCommand();
				IColumnWidthCalculationService svc = null;
				float defWidth = 0;
				// With enhanced widths off, the calculation service and the sheet's default width
				// are fetched once before the loop.
				if (!DocumentModel.CompatibilityOptions.EnhancedColumnWidth) {
					svc = DocumentModel.GetService<IColumnWidthCalculationService>();
					defWidth = svc.CalculateDefaultColumnWidthInChars(Worksheet, DocumentModel.MaxDigitWidthInPixels);
				}
				int lastIndex = -1;
				foreach (Column column in columnList) {
					if (column.StartIndex >= 16384)
						break;
					command.FirstColumn = column.StartIndex;
					if (column.EndIndex >= 16383)
						command.LastColumn = 16384;
					else
						command.LastColumn = column.EndIndex;
					lastIndex = command.LastColumn;
					float colWidth;
					if (DocumentModel.CompatibilityOptions.EnhancedColumnWidth)
						colWidth = DocumentModel.ColumnWidthCalculator.GetColumnWidth(column);
					else {
						// A zero width that is not custom falls back to the default width. AddGaps
						// adjusts it, and the result is capped at 255. Example: 10.5 after
						// adjustment is written as 2688.
						colWidth = ((column.Width > 0 || column.IsCustomWidth) ? column.Width : defWidth);
						colWidth = Math.Min(255f, svc.AddGaps(colWidth, Worksheet.Workbook.MaxDigitWidthInPixels));
					}
					command.ColumnWidth = (int)(colWidth * 256);
					// As for rows, a column format that is missing from the exported format table
					// raises an internal exception.
					if (!Exporter.ExportStyleSheet.CellFormatTable.TryGetValue(column.FormatIndex, out var formatIndex))
						Exceptions.ThrowInternalException();
					command.FormatIndex = formatIndex;
					command.BestFit = column.BestFit;
					command.Hidden = column.IsHidden;
					command.CustomWidth = column.IsCustomWidth;
					command.Collapsed = column.IsCollapsed;
					command.OutlineLevel = column.OutlineLevel;
					WriteCommand(command);
				}
				EndCommand();
			}
		}

		/// <summary>
		/// Writes one list-part record per table. Each holds the relation id of the table part the
		/// exporter registers with a .bin extension, and the enclosing record carries the table
		/// count.
		/// </summary>
		void WriteListParts() {
			int count = Worksheet.Tables.Count;
			if (count == 0)
				return;
			BeginCommand(new XlsbBeginListPartsCommand(count));
			foreach (Table table in Worksheet.Tables) {
				string id = Exporter.PopulateTablesTable(table, ".bin");
				WriteCommand(new XlsbListPartCommand() { RelID = new XLNullableWideString(id) });
			}
			EndCommand();
		}

		#region Sparklines
		/// <summary>
		/// Sparklines are exported only when the document allows them, there is an active
		/// worksheet, and at least one of its groups has a sparkline.
		/// </summary>
		bool ShouldExportSparklines() {
			if (!Exporter.Workbook.DocumentCapabilities.SparklinesAllowed || Exporter.ActiveWorksheet == null)
				return false;
			SparklineGroupCollection sparklineGroups = Exporter.ActiveWorksheet.SparklineGroups;
			return sparklineGroups.Count > 0 && HasSparklines(sparklineGroups);
		}

		/// <summary>
		/// Sums sparklines across all groups and reports whether the total is above zero.
		/// </summary>
		bool HasSparklines(SparklineGroupCollection sparklineGroups) {
			int sparklinesCount = 0;
			foreach (SparklineGroup group in sparklineGroups)
				sparklinesCount += group.Sparklines.Count;
			return sparklinesCount > 0;
		}

		/// <summary>
		/// Writes all sparkline groups inside an FRT block. The three commands are built once and
		/// reused. The sparkline command is given one FRT reference holding one range, which
		/// WriteSparkline changes for each sparkline.
		/// </summary>
		void WriteSparklineGroups() {
			if (!ShouldExportSparklines())
				return;
			XlsbFRTBeginCommand frtBegin = new XlsbFRTBeginCommand();
			frtBegin.ProductVersion = XlsbExporter.ProductVersion;
			BeginCommand(frtBegin);
			BeginCommand(new XlsbBeginSparklineGroupsCommand());
			XlsbBeginSparklineGroupCommand groupCommand = new XlsbBeginSparklineGroupCommand();
			XlsbBeginSparklinesCommand sparklinesCommand = new XlsbBeginSparklinesCommand();
			XlsbSparklineCommand sparklineCommand = new XlsbSparklineCommand();
			sparklineCommand.Header = new FRTHeader();
			sparklineCommand.Header.SquareRanges = new FRTSqrefs();
			sparklineCommand.Header.SquareRanges.Elements.Add(new FRTSqref());
			sparklineCommand.Header.SquareRanges.Elements[0].Ranges.RawRanges = new List<UncheckedRfx>();
			sparklineCommand.Header.SquareRanges.Elements[0].Ranges.RawRanges.Add(new UncheckedRfx());

			foreach (SparklineGroup group in Worksheet.SparklineGroups)
			{
				WriteSparklineGroup(group, groupCommand, sparklinesCommand, sparklineCommand);
			}
			EndCommand();
			EndCommand();
		}

		/// <summary>
		/// Groups without sparklines are skipped. FormulasExist is cleared first so a date-range
		/// formula from an earlier group is not repeated. When a date range exists, its expression
		/// is made 3-D and stored as the group's header formula.
		/// </summary>
		void WriteSparklineGroup(SparklineGroup group, XlsbBeginSparklineGroupCommand groupCommand, XlsbBeginSparklinesCommand sparklinesCommand, XlsbSparklineCommand sparklineCommand) {
			SparklineCollection sparklines = group.Sparklines;
			if (sparklines.Count == 0)
				return;
			if (groupCommand.Header != null)
				groupCommand.Header.FormulasExist = false;
			PrepareSparklineGroupAttributes(group, groupCommand);
			PrepareSparklineColors(group, groupCommand);
			if (group.DateRange != null) {
				groupCommand.Header.FormulasExist = true;
				groupCommand.Header.Formulas = new FRTFormulas();
				groupCommand.Header.Formulas.Elements.Add(new FRTFormula());
				ParsedExpression expression3d = SparklineValidationHelper.ConvertExpressionTo3D(group.Expression, group.Sheet);
				PrepareFRTParsedFormula(expression3d, groupCommand.Header.Formulas.Elements[0].Formula);
			}
			BeginCommand(groupCommand);
			WriteSparklines(sparklines, sparklinesCommand, sparklineCommand);
			EndCommand();
		}

		void PrepareSparklineGroupAttributes(SparklineGroup group, XlsbBeginSparklineGroupCommand command) {
			command.ManualMax = group.MaxAxisValue;
			command.ManualMin = group.MinAxisValue;
			command.LineWeight = group.LineWeightInPoints;
			command.Type = group.Type;
			command.DateAxisSpecified = group.UseDateAxis;
			command.ShowEmptyCellAsZero = group.DisplayBlanksAs;
			command.DisplayMarkers = group.ShowMarkers;
			command.High = group.ShowHighest;
			command.Low = group.ShowLowest;
			command.First = group.ShowFirst;
			command.Last = group.ShowLast;
			command.Negative = group.ShowNegative;
			command.DisplayAxis = group.ShowXAxis;
			command.DisplayHidden = group.ShowHidden;
			command.RightToLeftManner = group.RightToLeft;
		}

		void PrepareSparklineColors(SparklineGroup group, XlsbBeginSparklineGroupCommand command) {
			command.ColorSeries = group.GetColorInfo(SparklineColorType.Series);
			command.ColorNegative = group.GetColorInfo(SparklineColorType.Negative);
			command.ColorAxis = group.GetColorInfo(SparklineColorType.Axis);
			command.ColorMarkers = group.GetColorInfo(SparklineColorType.Markers);
			command.ColorFirst = group.GetColorInfo(SparklineColorType.First);
			command.ColorLast = group.GetColorInfo(SparklineColorType.Last);
			command.ColorHigh = group.GetColorInfo(SparklineColorType.Highest);
			command.ColorLow = group.GetColorInfo(SparklineColorType.Lowest);
		}

		/// <summary>
		/// Encloses the group's sparklines in a single sparklines record.
		/// </summary>
		void WriteSparklines(SparklineCollection collection, XlsbBeginSparklinesCommand sparklinesCommand, XlsbSparklineCommand sparklineCommand) {
			BeginCommand(sparklinesCommand);
			foreach (ModelSparkline sparkline in collection)
				WriteSparkline(sparkline, sparklineCommand);
			EndCommand();
		}

		/// <summary>
		/// Points the shared range at the sparkline's cell. When there is source data, its 3-D
		/// expression fills the header formula, created once and then reused. FormulasExist is
		/// cleared first so a sparkline without source data does not take the flag of the one
		/// before.
		/// </summary>
		void WriteSparkline(ModelSparkline sparkline, XlsbSparklineCommand command) {
			command.Header.FormulasExist = false;
			UncheckedRfx rfx = command.Header.SquareRanges.Elements[0].Ranges.RawRanges[0];
			CellPosition position = sparkline.Position;
			rfx.BottomRow = position.Row;
			rfx.TopRow = position.Row;
			rfx.LeftColumn = position.Column;
			rfx.RightColumn = position.Column;
			command.Header.SquareRefExist = true;
			if (sparkline.SourceDataRange != null) {
				if (command.Header.Formulas == null) {
					command.Header.Formulas = new FRTFormulas();
					command.Header.Formulas.Elements.Add(new FRTFormula());
				}
				command.Header.FormulasExist = true;
				ParsedExpression expression3d = SparklineValidationHelper.ConvertExpressionTo3D(sparkline.Expression, sparkline.Sheet);
				PrepareFRTParsedFormula(expression3d, command.Header.Formulas.Elements[0].Formula);
			}
			WriteCommand(command);
		}

		/// <summary>
		/// Splits the binary formula into its parts. The first 4 bytes give the token size, then
		/// come the tokens, then 4 bytes giving the ancillary size, then the ancillary data.
		/// Example: size 3 means tokens at bytes 4–6, the ancillary size read at byte 7 and
		/// ancillary data from byte 11. BitConverter reads the sizes in the machine's byte order.
		/// </summary>
		void PrepareFRTParsedFormula(ParsedExpression expression3d, FRTParsedFormula formula) {
			byte[] formulaData = Exporter.RPNContextXlsb.ExpressionToBinary(expression3d);
			formula.PtgSectionSize = BitConverter.ToInt32(formulaData, 0);
			byte[] tokens = new byte[formula.PtgSectionSize];
			Array.Copy(formulaData, 4, tokens, 0, formula.PtgSectionSize);
			formula.PtgSection = tokens;
			formula.AncillaryDataSize = BitConverter.ToInt32(formulaData, 4 + formula.PtgSectionSize);
			byte[] ancillaryData = new byte[formula.AncillaryDataSize];
			Array.Copy(formulaData, 8 + formula.PtgSectionSize, ancillaryData, 0, formula.AncillaryDataSize);
			formula.AncillaryData = ancillaryData;
		}
		#endregion

		#region ActiveX
		/// <summary>
		/// Writes the ActiveX block only when the walker finds embedded controls to export on the
		/// active sheet; camera-tool objects are not counted.
		/// </summary>
		void WriteActiveXGroup() {
			if (!ShouldExportEmbeddedControls(Exporter.ActiveSheetCore, false))
				return;
			WriteActiveXGroupCore(GetEmbeddedControlsForExport(Exporter.ActiveSheetCore).FormControls);
		}

		/// <summary>
		/// The finally block closes the ActiveX record even if writing one control throws.
		/// </summary>
		void WriteActiveXGroupCore(IEnumerable<FormControlBase> controls) {
			BeginCommand(new XlsbBeginActiveXCommand());
			try {
				foreach (FormControlBase control in controls)
					WriteActiveX(control);
			}
			finally {
				EndCommand();
			}
		}

		/// <summary>
		/// Writes one ActiveX record: relation id for the control part, control name and VML shape
		/// id. Controls rejected by ShouldExportEmbeddedControl write nothing.
		/// </summary>
		void WriteActiveX(FormControlBase control) {
			if (!ShouldExportEmbeddedControl(control))
				return;
			XlsbActiveXCommand command = new XlsbActiveXCommand();
			command.SetRelationId(PopulateFormControlsTable(control));
			command.SetName(control.DrawingObject.Properties.Name);
			int id = control.DrawingObject.Properties.Id;
			command.ShapeId = Exporter.VmlShapeExportHelper.GetVmlShapeId(control);
			WriteCommand(command);
		}

		/// <summary>
		/// Accepts only ActiveX controls not yet registered in EmbeddedControlsPathsTable. A
		/// control with a class id is accepted, one with neither id nor class name is rejected, and
		/// otherwise the id is looked up by class name and then read from the binary content. A
		/// found id is written back to the control data.
		/// </summary>
		bool ShouldExportEmbeddedControl(FormControlBase control) {
			if (control.FormControlType != FormControlType.ActiveX)
				return false;
			ActiveXFormControl activeX = control as ActiveXFormControl;
			if (Exporter.EmbeddedControlsPathsTable.ContainsKey(activeX.ControlData))
				return false;
			ActiveXControlData controlData = activeX.ControlData;
			if (!String.IsNullOrEmpty(controlData.ClassId))
				return true;
			else if (String.IsNullOrEmpty(controlData.ClassName))
				return false;
			else {
				string classId;
				if (!ActiveXHelper.ActiveXClassClassIds.TryGetValue(controlData.ClassName, out classId)) {
					if (!ActiveXHelper.TryGetClassIdFromBinaryContent(controlData.BinaryContent, out classId))
						return false;
				}
				controlData.ClassId = classId;
			}
			return true;
		}

		string PopulateFormControlsTable(FormControlBase formControl) {
			ActiveXControlData controlData = ((ActiveXFormControl)formControl).ControlData;
			return PopulateActiveXControlsTable(controlData);
		}

		/// <summary>
		/// Creates the next activeX part name; the counter is incremented first, so the first part
		/// is activeX1.xml. The method adds a relation from the active sheet, records the path so
		/// the control is not exported again, and registers the part's content type override.
		/// </summary>
		string PopulateActiveXControlsTable(ActiveXControlData controlData) {
			string fileName = String.Format("activeX{0}.xml", (++Exporter.ActiveXControlCounter).ToString());
			string itemTargetUri = "../activeX/" + fileName;
			OpenXmlRelationCollection collection = Exporter.SheetRelationsTable[Exporter.ActiveSheetCore.Name];
			string id = Exporter.GenerateIdByCollection(collection);
			OpenXmlRelation relation = new OpenXmlRelation(id, itemTargetUri, RelationBasedExporter.RelsControlNamespace);
			collection.Add(relation);
			Exporter.EmbeddedControlsPathsTable.Add(controlData, fileName);
			Exporter.Builder.OverriddenContentTypes.Add("/xl/activeX/" + fileName, RelationBasedExporter.ActiveXContentType);
			return id;
		}

		/// <summary>
		/// Asks an EmbeddedControlsWalker for the sheet's exportable controls.
		/// </summary>
		EmbeddedControlInfo GetEmbeddedControlsForExport(InternalSheetBase sheet) {
			EmbeddedControlsWalker walker = new EmbeddedControlsWalker(Exporter);
			return walker.GetEmbeddedControlsForExport(sheet);
		}

		/// <summary>
		/// Asks a ShouldExportEmbeddedControlsWalker whether the container has embedded controls to
		/// export, with camera-tool objects counted only when includeCameraTool is true.
		/// </summary>
		protected internal bool ShouldExportEmbeddedControls(IDrawingObjectsContainer container, bool includeCameraTool) {
			ShouldExportEmbeddedControlsWalker walker = new ShouldExportEmbeddedControlsWalker(Exporter, includeCameraTool);
			return walker.ShouldExport(container);
		}

		#endregion
		#region Scenarios
		/// <summary>
		/// Writes the scenario manager only when there is at least one scenario. It holds the
		/// selected and last-shown indices, the result cells and one record per scenario.
		/// </summary>
		void WriteScenarioManager() {
			ScenarioCollection scenarios = Worksheet.Scenarios;
			if (scenarios != null && scenarios.Count > 0) {
				XlsbBeginScenarioManagerCommand command = new XlsbBeginScenarioManagerCommand();
				command.SelectedScenarioIndex = scenarios.SelectedIndex;
				command.LastShownScenarioIndex = scenarios.ShowIndex;
				command.ScenarioResultCells = new UncheckedSqRfx(scenarios.CellRange);
				BeginCommand(command);

				foreach (Scenario scenario in scenarios) {
					WriteScenario(scenario);
				}
				EndCommand();
			}
		}

		/// <summary>
		/// Writes a scenario record followed by its input cells. The name and comment are cut to
		/// 256 characters and the user name to 55, with Remove keeping the leading part.
		/// </summary>
		internal void WriteScenario(Scenario scenario) {
			XlsbBeginScenarioCommand command = new XlsbBeginScenarioCommand();
			command.CellCount = scenario.InputCells.Count;
			command.IsLocked = scenario.Locked;
			command.IsHidden = scenario.Hidden;
			command.Name = scenario.Name;
			command.Comment = scenario.Comment;
			command.UserName = scenario.User;
			if (command.Name.Length > 256)
				command.Name = command.Name.Remove(256);
			if (command.Comment.Length > 256)
				command.Comment = command.Comment.Remove(256);
			if (command.UserName.Length > 55)
				command.UserName = command.UserName.Remove(55);
			BeginCommand(command);

			foreach (InputCell inputCell in scenario.InputCells) {
				WriteInputCell(inputCell);
			}
			EndCommand();
		}

		/// <summary>
		/// A negative number format index is written as 0; any other is mapped to its exported id.
		/// The default value is cut to 256 characters.
		/// </summary>
		internal void WriteInputCell(InputCell cell) {
			XlsbScenarioCellCommand command = new XlsbScenarioCellCommand();
			command.Row = cell.Reference.Row;
			command.Column = cell.Reference.Column;
			if (cell.NumberFormatIndex >= 0)
				command.NumberFormatIndex = Exporter.ExportStyleSheet.GetNumberFormatId(cell.NumberFormatIndex);
			else
				command.NumberFormatIndex = 0;
			command.Value = cell.DefaultValue;
			if (command.Value.Length > 256)
				command.Value = command.Value.Remove(256);
			WriteCommand(command);
		}
		#endregion

		#region Slicers

		/// <summary>
		/// All slicers whose cache is a pivot slicer cache share one relation, written as a single
		/// slicer-id record in its own FRT block. Nothing is written when there are none.
		/// </summary>
		void WritePivotSlicerIds() {
			SlicerList slicers = new SlicerList();
			foreach (Slicer slicer in Worksheet.Slicers)
				if (slicer.Cache is PivotSlicerCache)
					slicers.Add(slicer);
			if (slicers.Count == 0)
				return;
			XlsbFRTBeginCommand frtBegin = new XlsbFRTBeginCommand();
			frtBegin.ProductVersion = XlsbExporter.ProductVersion;
			BeginCommand(frtBegin);
			XlsbBeginSlicerIdsCommand beginCommand = new XlsbBeginSlicerIdsCommand();
			BeginCommand(beginCommand);
			string relationId = Exporter.GenerateSlicerRelation(slicers, "bin");
			WriteSlicerId(relationId);
			EndCommand();
			EndCommand();
		}

		/// <summary>
		/// Same layout for slicers on table caches, in a separate FRT block. Slicers with other
		/// cache types are written by neither method.
		/// </summary>
		void WriteTableSlicerIds() {
			SlicerList slicers = new SlicerList();
			foreach (Slicer slicer in Worksheet.Slicers)
				if (slicer.Cache is TableSlicerCache)
					slicers.Add(slicer);
			if (slicers.Count == 0)
				return;
			XlsbFRTBeginCommand frtBegin = new XlsbFRTBeginCommand();
			frtBegin.ProductVersion = XlsbExporter.ProductVersion;
			BeginCommand(frtBegin);
			XlsbBeginSlicerIdsCommand beginCommand = new XlsbBeginSlicerIdsCommand();
			BeginCommand(beginCommand);
			string relationId = Exporter.GenerateSlicerRelation(slicers, "bin");
			WriteSlicerId(relationId);
			EndCommand();
			EndCommand();
		}

		/// <summary>
		/// Written as a begin and end pair that carries only the relation id.
		/// </summary>
		void WriteSlicerId(string relationId) {
			XlsbBeginSlicerIdCommand command = new XlsbBeginSlicerIdCommand();
			command.RelationId = relationId;
			BeginCommand(command);
			EndCommand();
		}

		#endregion

		/// <summary>
		/// All timelines of the sheet share one relation, written as a single timeline-id record
		/// inside the timeline-ids record and an FRT block. The three EndCommand calls close them
		/// from the innermost out.
		/// </summary>
		void WriteTimelineIds() {
			if (Worksheet.Timelines.Count == 0)
				return;
			XlsbFRTBeginCommand frtBegin = new XlsbFRTBeginCommand { ProductVersion = XlsbExporter.ProductVersion };
			BeginCommand(frtBegin);

			XlsbBeginTimelineIdsCommand beginCommand = new XlsbBeginTimelineIdsCommand();
			BeginCommand(beginCommand);

			string relationId = Exporter.GenerateTimelineRelation(Worksheet.Timelines);
			XlsbBeginTimelineIdCommand timelineIdCommand = new XlsbBeginTimelineIdCommand { RelationId = relationId };
			BeginCommand(timelineIdCommand);
			EndCommand();

			EndCommand();
			EndCommand();
		}
	}

}
