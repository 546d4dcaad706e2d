/*
 * Writes the workbook part of an XLSB package as a stream of binary records. WriteContentCore
 * opens a book record, calls the section writers in record order, then closes it. Several steps
 * depend on earlier ones: WriteExternals prepares the shared RPN context that WriteDefinedNames
 * uses, and PreparePivotCacheIds fills the pivot-cache index lists that the later future-record
 * sections read. As relation ids are created they are added to Exporter.Builder.WorkbookRelations,
 * and part paths go into exporter tables that other writers look up. Every BeginCommand is closed
 * by a matching EndCommand, so nested sections must stay balanced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.External;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Export.Xlsb {
	#region WorkbookBrtWriter
	/// <summary>
	/// Holds per-export state in four lists. They are only ever appended to, so each instance
	/// writes one workbook.
	/// </summary>
	public class WorkbookBrtWriter : BrtWriterBase {
		/// <summary>
		/// Indexes into DocumentModel.PivotCaches of caches that are neither slicer nor timeline
		/// data. PreparePivotCacheIds fills it, so it is empty until WritePivotCachesIds runs.
		/// </summary>
		readonly List<int> pivotCacheIds = new List<int>();
		/// <summary>
		/// Indexes of pivot caches flagged SlicerData. It is filled together with pivotCacheIds and
		/// read later by WriteSlicerCachesPivotCacheIds.
		/// </summary>
		readonly List<int> pivotCacheIdsSlicers = new List<int>();
		/// <summary>
		/// Indexes of pivot caches flagged TimelineData. If a cache has both flags it lands in the
		/// slicer list, because that flag is tested first.
		/// </summary>
		readonly List<int> pivotCacheIdsTimelines = new List<int>();
		/// <summary>
		/// Relation ids of TableSlicerCache entries, collected by WriteSlicerCacheIds.
		/// WriteTableSlicerCacheIds reads them, which works only because WriteFrtWorkbook calls it
		/// after WriteSlicerCacheIds.
		/// </summary>
		readonly List<string> tableSlicerCachesIds = new List<string>();

		public WorkbookBrtWriter(BinaryWriter streamWriter, DocumentModel documentModel, XlsbExporter exporter)
			: base(streamWriter, exporter) {
		}
		protected override XlsbBeginCommand GetInitialCommand() {
			return new XlsbWorkbookInitialCommand();
		}
		/// <summary>
		/// The call order is the record order in the output stream. Moving a call moves its
		/// records, and the nested begin/end records must stay balanced.
		/// </summary>
		protected override void WriteContentCore() {
			BeginCommand(new XlsbBeginBookCommand());
			WriteFileVersion();
			WriteFileSharing();
			WriteWorkbookProperties();
			WriteAbsPath();
			WriteBookViews();
			WriteBundleSheets();
			WriteExternals();
			WriteDefinedNames();
			// WriteBookProtectionIso writes both the hashed and the legacy protection records and
			// returns true. The verifier-only legacy path runs only when neither hash is present.
			if (!WriteBookProtectionIso())
				WriteBookProtection();
			WriteCalculationProperties();
			WriteOleSize();
			WritePivotCachesIds();
			WriteFrtWorkbook();
			EndCommand();
		}
		void WriteFileVersion() {
			XlsbWorkbookFileVersionCommand command = new XlsbWorkbookFileVersionCommand();
			FileVersion fileVersion = DocumentModel.Properties.FileVersion;
			// Guid.ToByteArray gives the 16-byte form of the VBA type-library GUID.
			command.GuidCodeName = DocumentModel.VbaProjectContent.GuidTypeLib.ToByteArray();
			command.AppName = new XLWideString(fileVersion.ApplicationName);
			command.LastEditedVersion = new XLWideString(fileVersion.LastEditedVersion);
			command.LowestEditedVersion = new XLWideString(fileVersion.LowestEditedVersion);
			command.BuildVersion = new XLWideString(fileVersion.BuildVersion);
			WriteCommand(command);
		}
		void WriteFileSharing() {
			WorkbookSharingOptions fileSharing = DocumentModel.Properties.FileSharing;
			// An empty sharing setup writes no sharing record at all.
			if (fileSharing.IsEmpty) return;
			CryptographicProtectionInfo cryptographicProtection = fileSharing.Credentials.CryptographicProtection;
			// The hashed record goes first and only when hash data exists. The legacy record below
			// is always written after it.
			if(cryptographicProtection != null && !cryptographicProtection.IsEmpty) {
				XlsbFileSharingIsoCommand commandCrypt = new XlsbFileSharingIsoCommand();
				commandCrypt.ReadonlyRecommended = fileSharing.ReadonlyRecommended;
				commandCrypt.UserName = new XLNullableWideString(fileSharing.UserName);
				commandCrypt.SpinCount = cryptographicProtection.SpinCount;
				commandCrypt.PasswordData = new IsoPasswordData(cryptographicProtection.HashValue, cryptographicProtection.SaltValue, RelationBasedImporter.HashAlgorithmTypeTranslationTable.GetStringValue(cryptographicProtection.AlgorithmType, HashAlgorithmType.None));
				WriteCommand(commandCrypt);
			}
			XlsbFileSharingCommand command = new XlsbFileSharingCommand();
			command.ReadonlyRecommended = fileSharing.ReadonlyRecommended;
			command.UserName = new XLNullableWideString(fileSharing.UserName);
			// A missing verifier is written as 0.
			command.PasswordVerifier = fileSharing.Credentials.PasswordVerifier == null ? (ushort)0 : fileSharing.Credentials.PasswordVerifier.Value;
			WriteCommand(command);
		}
		void WriteWorkbookProperties() {
			XlsbWorkbookPropertiesCommand command = new XlsbWorkbookPropertiesCommand();
			WorkbookProperties properties = DocumentModel.Properties;
			// The flag is true only for the 1904 system. Any other DateSystem value gives false.
			command.Used1904DateSystem = properties.CalculationOptions.DateSystem == DateSystem.Date1904 ? true : false;
			command.HideBorderUnselLists = properties.ShowBordersOfUnselectedTables;
			command.Backup = properties.SaveBackup;
			command.SaveExternalLinks = properties.CalculationOptions.SaveExternalLinkValues;
			command.HidePivotTableFList = properties.HidePivotFieldList;
			command.DisplayObjects = (byte)properties.DisplayObjects;
			command.ShowPivotChartFilter = properties.ShowPivotChartFilter;
			command.RefreshAllOnLoading = properties.RefreshAllOnLoading;
			command.ThemeVersion = properties.DefaultThemeVersion;
			command.CodeName = new XLWideString(properties.CodeName);
			command.AutoCompressPictures = properties.AutoCompressPictures;
			// Always written as true, whatever the model holds.
			command.ShowInkAnnotation = true;
			command.UpdateLinks = (byte)properties.UpdateLinks;
			WriteCommand(command);
		}
		bool WriteBookProtectionIso() {
			WorkbookProtectionOptions protection = DocumentModel.Properties.Protection;
			ProtectionCredentials credentials = protection.Credentials;
			// With no hash data for either the book or its revisions, this writes nothing and
			// returns false, so the caller falls back to WriteBookProtection.
			if(credentials.CryptographicProtection == null && credentials.RevisionsCryptographicProtection == null)
				return false;
			XlsbBookProtectionIsoCommand command = new XlsbBookProtectionIsoCommand();
			if (credentials.CryptographicProtection != null) {
				command.BookPasswordData = new IsoPasswordData(credentials.CryptographicProtection.HashValue, credentials.CryptographicProtection.SaltValue, RelationBasedImporter.HashAlgorithmTypeTranslationTable.GetStringValue(credentials.CryptographicProtection.AlgorithmType, HashAlgorithmType.None));
				command.BookSpinCount = credentials.CryptographicProtection.SpinCount;
			}
			else {
				// The side without hash data gets an empty hash, empty salt, a null algorithm name
				// and a spin count of 0. Only the revisions side may be filled this way, or the
				// reverse.
				command.BookPasswordData = new IsoPasswordData(new byte[0], new byte[0], null);
				command.BookSpinCount = 0;
			}
			if(credentials.RevisionsCryptographicProtection != null) {
				command.RevisionsPasswordData = new IsoPasswordData(credentials.RevisionsCryptographicProtection.HashValue, credentials.RevisionsCryptographicProtection.SaltValue, RelationBasedImporter.HashAlgorithmTypeTranslationTable.GetStringValue(credentials.RevisionsCryptographicProtection.AlgorithmType, HashAlgorithmType.None));
				command.RevisionsSpinCount = credentials.RevisionsCryptographicProtection.SpinCount;
			}
			else {
				command.RevisionsPasswordData = new IsoPasswordData(new byte[0], new byte[0], null);
				command.RevisionsSpinCount = 0;
			}
			// Flags are built bit by bit. For example, LockStructure and LockRevisions both true
			// gives _0bLockStruct | _2bLockRevision, with the window bit left clear.
			command.BookProtectionFlags = 0;
			if (protection.LockStructure)
				command.BookProtectionFlags |= XlsbBookProtectionFlags._0bLockStruct;
			if (protection.LockWindows)
				command.BookProtectionFlags |= XlsbBookProtectionFlags._1bLockWindow;
			if (protection.LockRevisions)
				command.BookProtectionFlags |= XlsbBookProtectionFlags._2bLockRevision;
			WriteCommand(command);
			// A legacy record follows with both verifiers zeroed but the same lock flags. Lock
			// state is therefore present in both records.
			XlsbBookProtectionCommand commandOld = new XlsbBookProtectionCommand();
			commandOld.RevisionPasswordVerifier = 0;
			commandOld.BookPasswordVerifier = 0;
			commandOld.BookProtectionFlags = command.BookProtectionFlags;
			WriteCommand(commandOld);
			return true;
		}
		void WriteBookProtection() {
			WorkbookProtectionOptions protection = DocumentModel.Properties.Protection;
			ProtectionCredentials credentials = protection.Credentials;
			// If there is neither a book verifier nor a revision verifier, no record is written,
			// even when lock flags are set.
			if (credentials.PasswordVerifier == null && credentials.RevisionProtection == null)
				return;
			XlsbBookProtectionCommand command = new XlsbBookProtectionCommand();
			if(credentials.PasswordVerifier != null)
				command.BookPasswordVerifier = credentials.PasswordVerifier.Value;
			if(credentials.RevisionProtection != null)
				command.RevisionPasswordVerifier = credentials.RevisionProtection.Value;
			command.BookProtectionFlags = 0;
			if (protection.LockStructure)
				command.BookProtectionFlags |= XlsbBookProtectionFlags._0bLockStruct;
			if (protection.LockWindows)
				command.BookProtectionFlags |= XlsbBookProtectionFlags._1bLockWindow;
			if (protection.LockRevisions)
				command.BookProtectionFlags |= XlsbBookProtectionFlags._2bLockRevision;
			WriteCommand(command);
		}
		void WriteBookViews() {
			// In clipboard mode the whole section is skipped, including its begin and end records.
			if (Exporter.Options.ClipboardMode)
				return;
			BeginCommand(new XlsbBeginBookViewsCommand());
			foreach (WorkbookWindowProperties properties in DocumentModel.Properties.WorkbookWindowPropertiesList)
				WriteBookView(properties);
			EndCommand();
		}
		/// <summary>
		/// Copies one window's settings into an XLS window structure and wraps it in a book-view
		/// record. Visibility maps to two separate booleans, hidden and very hidden, and
		/// AutoFilterDateGrouping is written inverted.
		/// </summary>
		void WriteBookView(WorkbookWindowProperties properties) {
			XlsContentWorkbookWindow window = new XlsContentWorkbookWindow();
			window.HorizontalPosition = properties.HorizontalPosition;
			window.VerticalPosition = properties.VerticalPosition;
			window.WidthInTwips = properties.WidthInTwips;
			window.HeightInTwips = properties.HeightInTwips;
			window.IsMinimized = properties.Minimized;
			window.HorizontalScrollDisplayed = properties.ShowHorizontalScroll;
			window.VerticalScrollDisplayed = properties.ShowVerticalScroll;
			window.SheetTabsDisplayed = properties.ShowSheetTabs;
			window.NoAutoFilterDateGrouping = !properties.AutoFilterDateGrouping;
			window.IsHidden = properties.Visibility == SheetVisibleState.Hidden;
			window.IsVeryHidden = properties.Visibility == SheetVisibleState.VeryHidden;
			window.SelectedTabIndex = properties.SelectedTabIndex;
			window.FirstDisplayedTabIndex = properties.FirstDisplayedTabIndex;
			window.SelectedTabsCount = properties.SelectedTabsCount;
			window.TabRatio = properties.TabRatio;
			XlsbBookViewCommand command = new XlsbBookViewCommand(window);
			WriteCommand(command);
		}
		void WriteBundleSheets() {
			// Throws before any sheet record is written if the exporter reports nothing
			// exportable.
			if(!Exporter.CanExportSheets())
				SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_CannotExportEmptyWorkbook);
			BeginCommand(new XlsbBeginBundleShCommand());
			SheetOrderCollection sheetOrderCollection = DocumentModel.SheetOrderCollection;
			int sheetCount = sheetOrderCollection.Count;
			// Sheets are written in SheetOrderCollection order. WriteSheetInfo also appends each
			// name to BundleSheetNames, so that list keeps the same order.
			for (int i = 0; i < sheetCount; i++)
				WriteSheetInfo(sheetOrderCollection[i]);
			EndCommand();
		}
		void WriteSheetInfo(InternalSheetBase sheet) {
			XlsbBundleShCommand command = new XlsbBundleShCommand();
			// The exporter supplies the relation id for the sheet part while it prepares the sheet
			// for export.
			command.RelationId = Exporter.PrepareSheetInformationForExport(sheet);
			command.SheetId = sheet.SheetId;
			command.VisibleState = sheet.VisibleState;
			command.Name = sheet.Name;
			WriteCommand(command);
			Exporter.RPNContextXlsb.BundleSheetNames.Add(sheet.Name);
		}
		void WriteDefinedNames() {
			foreach (XlsDefinedNameInfo definedName in Exporter.RPNContextXlsb.DefinedNames) {
				// Entries with scope -2 skip the model lookup and are written directly as error
				// names.
				if (definedName.Scope == -2)
					WriteDefinedNameError(definedName.Name, definedName.Scope);
				else
					WriteDefinedName(definedName.Name, definedName.Scope);
			}
			// Chart-ex names are written after the ordinary names, always with sheet index -1.
			// WriteExternals must already have populated them.
			WriteChartExDefinedNames();
		}
		void WriteChartExDefinedNames() {
			foreach (DefinedName definedName in Exporter.RPNContextXlsb.ChartExDefinedNames.OfType<DefinedName>()) {
				WriteDefinedNameCore(definedName, -1);
			}
		}
		void WriteDefinedName(string name, int scope) {
			int sheetIndex = -1;
			DefinedNameCollection definedNames = DocumentModel.DefinedNames;
			// Scope -1 stays workbook level with sheet index -1, and scope 0 or more maps through
			// SheetOrderTable. The collection key is scope + 1, so scope -1 looks up key 0 and
			// scope 2 looks up key 3.
			if (scope >= 0)
				sheetIndex = Exporter.SheetOrderTable[scope];
			if (definedNames.Contains(name, scope + 1)) {
				DefinedName definedName = definedNames[name, scope + 1];
				WriteDefinedNameCore(definedName, sheetIndex);
			}
			else
				WriteDefinedNameError(name, scope);
		}
		void WriteDefinedNameCore(DefinedName definedName, int sheetIndex) {
			XlsbDefinedNameContent command = new XlsbDefinedNameContent();
			command.Name = new XLWideString(definedName.Name);
			command.SheetIndex = sheetIndex;
			// When the name is null, the else branch writes defaults. The formula code below still
			// uses definedName.
			DefinedName internalDefinedName = definedName;
			if (internalDefinedName != null) {
				command.IsHidden = internalDefinedName.IsHidden;
				command.Comment = new XLNullableWideString(internalDefinedName.Comment);
				command.IsXlmMacro = internalDefinedName.IsXlmMacro;
				command.IsVbaMacro = internalDefinedName.IsVbaMacro;
				command.IsMacro = internalDefinedName.IsMacro;
				string strValue = command.Name.Value;
				// The built-in prefix is six characters long. For example, "_xlnm.Print_Area" is
				// written as "Print_Area" with IsBuiltIn set.
				if (strValue.StartsWith("_xlnm.")) {
					command.Name.Value = strValue.Remove(0, 6);
					command.IsBuiltIn = true;
				}
				command.FunctionCategory = (short)internalDefinedName.FunctionGroupId;
				// strValue was read before the prefix was removed, so this test sees the full
				// original name.
				command.IsFutureFunction = strValue.StartsWith(WorksheetFunctionBase.FUTURE_FUNCTION_PREFIX);
			}
			else {
				command.IsHidden = false;
				command.Comment = new XLNullableWideString();
				command.IsXlmMacro = false;
				command.IsVbaMacro = false;
				command.IsMacro = false;
				command.FunctionCategory = 0;
			}
			XlsbRPNContext context = Exporter.RPNContextXlsb;
			// Defined-name, current-cell (0,0) and log-subject state is pushed onto the shared
			// context for formula conversion. The finally block pops all three so a failing
			// conversion doesn't leave them set for later records.
			context.WorkbookContext.PushDefinedNameProcessing(definedName);
			context.WorkbookContext.PushCurrentCell(0, 0);
			context.PushCurrentSubject(() => XlsLogServiceHelper.GetDescription(definedName));
			try {
				ParsedExpression parsedExpression = definedName.Expression;
				// Inner names are written as the binary form of an empty expression and not their
				// own expression.
				if (definedName.IsInner)
					command.FormulaBytes = context.ExpressionToBinary(new ParsedExpression());
				else
					command.FormulaBytes = XlsParsedThingConverter.ToXlsExpression(parsedExpression, context).ResultFormulaBytes;
			}
			finally {
				context.WorkbookContext.PopDefinedNameProcessing();
				context.WorkbookContext.PopCurrentCell();
				context.PopCurrentSubject();
			}
			WriteCommand(new XlsbDefinedNameCommand(command));
		}
		void WriteDefinedNameError(string name, int scope) {
			DefinedNameCollection definedNames = DocumentModel.DefinedNames;
			XlsbDefinedNameContent command = new XlsbDefinedNameContent();
			command.Name = new XLWideString(name);
			int internalScope;
			// TryGetValue means an unknown scope, such as -2, gives sheet index -1 instead of
			// throwing.
			command.SheetIndex = Exporter.SheetOrderTable.TryGetValue(scope, out internalScope)
				? internalScope
				: -1;
			command.FunctionCategory = 0;
			command.Comment = new XLNullableWideString();
			// The formula is written as eight zero bytes.
			command.FormulaBytes = new byte[8];
			WriteCommand(new XlsbDefinedNameCommand(command));
		}
		void WriteCalculationProperties() {
			XlsbCalcPropCommand command = new XlsbCalcPropCommand();
			CalculationOptions calculationOptions = DocumentModel.Properties.CalculationOptions;
			command.RecalcId = calculationOptions.CalculationId;
			command.CalculationMode = calculationOptions.CalculationMode;
			command.CalcCount = calculationOptions.MaximumIterations;
			command.Delta = calculationOptions.IterativeCalculationDelta;
			// The user thread count is used only when multithreading is on and a count is set.
			// Otherwise 1 is written.
			if (calculationOptions.EnableMultiThreading && calculationOptions.ThreadCount != null)
				command.UserThreadCount = (int)calculationOptions.ThreadCount;
			else
				command.UserThreadCount = 1;
			command.FullCalcOnLoad = calculationOptions.FullCalculationOnLoad;
			command.RefA1 = !DocumentModel.Properties.UseR1C1ReferenceStyle;
			command.Iter = calculationOptions.IterationsEnabled;
			// FullPrec is the inverse of the model value PrecisionAsDisplayed.
			command.FullPrec = !calculationOptions.PrecisionAsDisplayed;
			command.SaveRecalc = calculationOptions.RecalculateBeforeSaving;
			command.MTREnabled = calculationOptions.EnableMultiThreading;
			// The flag records whether a thread count was set, whether or not multithreading is
			// enabled.
			command.UserSetThreadCount = calculationOptions.ThreadCount != null;
			WriteCommand(command);
		}
		void WriteOleSize() {
			// Writes no record when there is no exporter or no OLE object range.
			if (Exporter == null || Exporter.OleObjectRange == null)
				return;
			XlsbOleSizeCommand command = new XlsbOleSizeCommand();
			command.SetRange(Exporter.OleObjectRange);
			WriteCommand(command);
		}
		void WriteFileRecovery() {
			XlsbFileRecoverCommand command = new XlsbFileRecoverCommand();
			WriteCommand(command);
		}
		void WriteExternals() {
			// Context flags are set here because WriteDefinedNames, which runs later, converts
			// formulas through this context.
			Exporter.RPNContextXlsb.NeedExportRedirectionTable = true;
			Exporter.RPNContextXlsb.ClipboardMode = Exporter.Options.ClipboardMode;
			// Clearing first means chart-ex names are repopulated on each call and not added a
			// second time. Charts must be allowed by the document capabilities for any to be
			// added.
			Exporter.RPNContextXlsb.ChartExDefinedNames.Clear();
			if (DocumentModel.DocumentCapabilities.ChartsAllowed)
				Exporter.PopulateChartExDefinedNames(Exporter.RPNContextXlsb.ChartExDefinedNames);
			Exporter.CheckExternalDefinedNames();
			Exporter.RPNContextXlsb.RegisterSheetDefinitions();
			// With no supporting books the externals section is omitted, but the context setup
			// above has already taken effect.
			if (Exporter.RPNContextXlsb.SupBooks.Count == 0)
				return;
			BeginCommand(new XlsbBeginExternalsCommand());
			WriteSupportLinks();
			WriteExternalSheets();
			EndCommand();
		}
		void WriteSupportLinks() {
			XlsbCommandBase commandSupportLink;
			XlsRPNContext context = Exporter.RPNContextXlsb;
			// Only external-workbook and data-source links advance the counter. For example,
			// SupBooks [Self, ExternalWorkbook, AddIn, DataSource] gives externalLink1.bin and
			// externalLink2.bin.
			int counter = 0;
			for (int i = 0; i < context.SupBooks.Count; i++) {
				XlsSupBookInfo info = context.SupBooks[i];
				// Link types not listed in the switch write nothing.
				switch (info.LinkType) {
					case XlsSupportingLinkType.Self:
						commandSupportLink = new XlsbSupportSelfCommand();
						WriteCommand(commandSupportLink);
						break;
					case XlsSupportingLinkType.SameSheet:
						commandSupportLink = new XlsbSupportSameCommand();
						WriteCommand(commandSupportLink);
						if (info.ExternalNames != null)
							WriteSupportBookNames(info);
						break;
					case XlsSupportingLinkType.AddIn:
						commandSupportLink = new XlsbSupportAddInCommand();
						WriteCommand(commandSupportLink);
						if (info.ExternalNames != null)
							WriteSupportBookNames(info);
						break;
					case XlsSupportingLinkType.ExternalWorkbook:
					case XlsSupportingLinkType.DataSource:
						counter++;
						WriteExternalSupportBook(info, counter);
						break;
				}
			}
		}
		/// <summary>
		/// Writes one placeholder-name record for each external name, carrying only the name.
		/// </summary>
		void WriteSupportBookNames(XlsSupBookInfo xlsSupportBook) {
			foreach (XlsDefinedNameInfo defName in xlsSupportBook.ExternalNames) {
				XlsbPlaceholderNameCommand nameCommand = new XlsbPlaceholderNameCommand();
				nameCommand.Name = new XLWideString(defName.Name);
				WriteCommand(nameCommand);
			}
		}
		void WriteExternalSupportBook(XlsSupBookInfo xlsSupportBook, int counter)
		{
			// ExternalIndex is one-based, so index 1 refers to the first entry of ExternalLinks.
			ExternalWorkbook externalWorkbook = DocumentModel.ExternalLinks[xlsSupportBook.ExternalIndex - 1].Workbook;
			// The id is generated from the current relation collection before the new relation is
			// added to it.
			string relationId = Exporter.GenerateIdByCollection(Exporter.Builder.WorkbookRelations);
			string actualHyperlinkRelationPath = String.Format("externalLink{0}.bin", counter);
			string actualHyperlinkRelativePath = "externalLinks/" + actualHyperlinkRelationPath;
			Exporter.Builder.WorkbookRelations.Add(new OpenXmlRelation(relationId, actualHyperlinkRelativePath,
				RelationBasedExporter.RelsExternalLinkNamespace));
			// Three paths are derived from one file name: a relative target for the relation, a
			// backslash store path recorded per external workbook, and a rooted forward-slash part
			// name for the content-type override.
			string actualHyperlinkStorePath = "xl\\externalLinks\\" + actualHyperlinkRelationPath;
			Exporter.ExternalReferencePathsTable.Add(externalWorkbook, actualHyperlinkStorePath);
			Exporter.Builder.OverriddenContentTypes.Add("/xl/externalLinks/" + actualHyperlinkRelationPath,
				"application/vnd.ms-excel.externalLink");

			XlsbSupportingExternalLinkCommand command = new XlsbSupportingExternalLinkCommand();
			command.RelationId = new XLNullableWideString(relationId);
			WriteCommand(command);
		}
		void WriteExternalSheets() {
			List<XlsExternInfo> externSheets = Exporter.RPNContextXlsb.ExternSheets;
			// One SupportingLinkSheets entry per extern sheet, in the same order as ExternSheets.
			// Formulas refer to these entries by position.
			List<SupportingLinkSheets> links = new List<SupportingLinkSheets>(externSheets.Count);
			for (int i = 0; i < externSheets.Count; i++) {
				XlsExternInfo extInfo = externSheets[i];
				links.Add(new SupportingLinkSheets(extInfo.SupBookIndex, extInfo.FirstSheetIndex, extInfo.LastSheetIndex));
			}
			XlsbExternalSheetCommand command = new XlsbExternalSheetCommand();
			command.SupLinkSheets = links;
			WriteCommand(command);
		}
		void WriteDataModel() {
			// The data model's raw bytes go straight into the stream inside a future-record
			// begin/end pair. Nothing is written when there is no content.
			if (DocumentModel.DataModel.DataModelBinaryContent != null) {
				XlsbFRTBeginCommand frtBeginCommand = new XlsbFRTBeginCommand();
				frtBeginCommand.ProductVersion = XlsbExporter.ProductVersion;
				BeginCommand(frtBeginCommand);
				StreamWriter.Write(DocumentModel.DataModel.DataModelBinaryContent);
				EndCommand();
			}
		}
		void WritePivotCachesIds() {
			// This call fills all three pivot-cache index lists. The slicer and timeline sections
			// written later by WriteFrtWorkbook depend on it.
			PreparePivotCacheIds();
			if (pivotCacheIds.Count > 0) {
				BeginCommand(new XlsbBeginPivotCacheIdsCommand());
					// One command object is reused. Its fields are overwritten on each pass before
					// it is written as a begin/end pair.
					XlsbBeginPivotCacheIdCommand command = new XlsbBeginPivotCacheIdCommand();
					foreach (int pivotCacheId in pivotCacheIds) {
						string pivotCacheRelation = GeneratePivotCacheRelation(pivotCacheId);
						command.PivotCacheDefId = pivotCacheId;
						command.RelId = pivotCacheRelation;
						BeginCommand(command);
						EndCommand();
					}
				EndCommand();
			}
		}
		/// <summary>
		/// Each cache's position in PivotCaches goes into exactly one of the three lists, checked
		/// in order: slicer, then timeline, then plain.
		/// </summary>
		void PreparePivotCacheIds() {
			for (int i = 0; i < DocumentModel.PivotCaches.Count; i++) {
				PivotCache cache = DocumentModel.PivotCaches[i];
				if (cache.SlicerData)
					pivotCacheIdsSlicers.Add(i);
				else if (cache.TimelineData)
					pivotCacheIdsTimelines.Add(i);
				else
					pivotCacheIds.Add(i);
			}
		}
		string GeneratePivotCacheRelation(int index) {
			// File names are one-based: index 0 gives pivotCacheDefinition1.bin. The part name,
			// not the relation id, is stored in PivotCachesPathsTable under the index.
			string actualPartRelativeName = string.Format("pivotCacheDefinition{0}.bin", index + 1);
			Exporter.PivotCachesPathsTable.Add(index, actualPartRelativeName);
			string relationId = Exporter.GenerateIdByCollection(Exporter.Builder.WorkbookRelations);
			Exporter.Builder.WorkbookRelations.Add(new OpenXmlRelation(relationId, "pivotCache/" + actualPartRelativeName,
				RelationBasedExporter.RelsPivotCacheDefinitionNamespace));
			return relationId;
		}
		/// <summary>
		/// The order matters. WriteSlicerCacheIds fills tableSlicerCachesIds before
		/// WriteTableSlicerCacheIds reads it, and the data model comes last.
		/// </summary>
		void WriteFrtWorkbook() {
			WriteSlicerCachesPivotCacheIds();
			WriteSlicerCacheIds();
			WriteTimelinesCachesPivotCacheIds();
			WriteTimelinesCacheIds();
			WriteTableSlicerCacheIds();
			WriteDataModel();
		}
		void WriteSlicerCacheIds() {
			if (!Exporter.ShouldExportSlicerCaches())
				return;
			List<string> relationIds = new List<string>();
			for (int i = 0; i < DocumentModel.SlicerCaches.Count; i++) {
				// A relation is generated for every slicer cache, table or not. Only the list it
				// joins differs.
				string relationId = Exporter.GenerateSlicerCacheRelation(i, "bin");
				if (!(DocumentModel.SlicerCaches[i] is TableSlicerCache))
					relationIds.Add(relationId);
				else
					tableSlicerCachesIds.Add(relationId);
			}
			// Only non-table slicer caches go into this section. Table slicer caches are written
			// later in their own section.
			if (relationIds.Count > 0) {
				XlsbFRTBeginCommand frtBeginCommand = new XlsbFRTBeginCommand();
				frtBeginCommand.ProductVersion = XlsbExporter.ProductVersion;
				BeginCommand(frtBeginCommand);
				XlsbBeginSlicerCacheIdsCommand commandIds = new XlsbBeginSlicerCacheIdsCommand();
				BeginCommand(commandIds);
				XlsbBeginSlicerCacheIdCommand commandId = new XlsbBeginSlicerCacheIdCommand();
				foreach (string relationId in relationIds)
					WriteSlicerCacheId(commandId, relationId);
				EndCommand();
				EndCommand();
			}
		}
		void WriteSlicerCacheId(XlsbBeginSlicerCacheIdCommand command, string relationId) {
			command.RelationId = relationId;
			BeginCommand(command);
			EndCommand();
		}
		void WriteSlicerCachesPivotCacheIds() {
			if (Exporter.ShouldExportSlicerCaches() && pivotCacheIdsSlicers.Count > 0) {
				BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
				BeginCommand(new XlsbBeginSlicerCachesPivotCacheIdsCommand());
					XlsbBeginSlicerCachesPivotCacheIdCommand command = new XlsbBeginSlicerCachesPivotCacheIdCommand();
					foreach (int pivotCacheId in pivotCacheIdsSlicers) {
						string relationId;
						// If PivotCachesPathsTable already has an entry for the index, that stored
						// value is used as is. Otherwise GeneratePivotCacheRelation adds the entry
						// and returns a new relation id.
						if (!Exporter.PivotCachesPathsTable.TryGetValue(pivotCacheId, out relationId))
							relationId = GeneratePivotCacheRelation(pivotCacheId);
						command.PivotCacheDefId = pivotCacheId;
						command.RelationId = relationId;
						BeginCommand(command);
						EndCommand();
					}
				EndCommand();
				EndCommand();
			}
		}
		void WriteTimelinesCachesPivotCacheIds() {
			if (Exporter.ShouldExportTimelineCaches() && pivotCacheIdsTimelines.Count > 0) {
				BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
				BeginCommand(new XlsbBeginTimelinesCachesPivotCacheIdsCommand());
					XlsbTimelineCachesPivotCacheIdCommand command = new XlsbTimelineCachesPivotCacheIdCommand();
					foreach (int pivotCacheId in pivotCacheIdsTimelines) {
						string relationId;
						if (!Exporter.PivotCachesPathsTable.TryGetValue(pivotCacheId, out relationId))
							relationId = GeneratePivotCacheRelation(pivotCacheId);
						command.PivotCacheDefId = pivotCacheId;
						command.RelationId = relationId;
						// Each timeline pivot-cache entry is written as a single record, unlike
						// the begin/end pairs used for slicer pivot caches.
						WriteCommand(command);
					}
				EndCommand();
				EndCommand();
			}
		}
		void WriteTableSlicerCacheIds() {
			if (tableSlicerCachesIds.Count > 0) {
				BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
				// The ids header is written as a single record. The one EndCommand below closes
				// only the future-record begin.
				WriteCommand(new XlsbTableSlicerCacheIdsCommand());
					XlsbTableSlicerCacheIdCommand command = new XlsbTableSlicerCacheIdCommand();
					foreach (string relationId in tableSlicerCachesIds) {
						command.RelationId = relationId;
						WriteCommand(command);
					}
				EndCommand();
			}
		}
		void WriteTimelinesCacheIds() {
			if (!Exporter.ShouldExportTimelineCaches())
				return;
			// The section is written whenever timeline export is enabled. With zero timeline
			// caches it is an empty begin/end pair.
			int timelinesCount = DocumentModel.TimelineCaches.Count;
			XlsbFRTBeginCommand frtBeginCommand = new XlsbFRTBeginCommand();
			frtBeginCommand.ProductVersion = XlsbExporter.ProductVersion;
			BeginCommand(frtBeginCommand);
			XlsbBeginTimelineCacheIdsCommand commandIds = new XlsbBeginTimelineCacheIdsCommand();
			BeginCommand(commandIds);
			XlsbBeginTimelineCacheIdCommand commandId = new XlsbBeginTimelineCacheIdCommand();
			for (int i = 0; i < timelinesCount; i++) {
				// The exporter creates the relation for timeline cache i, and its id is written on
				// the reused command.
				string relationId = Exporter.GenerateTimelineCacheRelation(i);
				commandId.RelationId = relationId;
				BeginCommand(commandId);
				EndCommand();
			}
			EndCommand();
			EndCommand();
		}
		void WriteAbsPath() {
			// No current file name, or one with no directory part, means no absolute-path record
			// is written.
			if (string.IsNullOrEmpty(DocumentModel.DocumentSaveOptions.CurrentFileName))
				return;
			string path = Path.GetDirectoryName(DocumentModel.DocumentSaveOptions.CurrentFileName);
			if (string.IsNullOrEmpty(path))
				return;
			// Ensures a trailing separator. For example, "/data/book.xlsb" gives "/data", which is
			// written as "/data/".
			if (path[path.Length - 1] != Path.DirectorySeparatorChar)
				path += Path.DirectorySeparatorChar;
			XlsbACBeginCommand commandBegin = new XlsbACBeginCommand();
			commandBegin.ProductVersions = new List<ACProductVersion>(1);
			// A single product-version entry guards the absolute-path record that follows.
			commandBegin.ProductVersions.Add(new ACProductVersion(3586, 0, SupportingProductVersion.GreaterOrEqual));
			BeginCommand(commandBegin);
			XlsbAbsPath15Command command = new XlsbAbsPath15Command();
			command.AbsPath = path;
			WriteCommand(command);
			EndCommand();
		}
	}
	#endregion
}
