/*
 * Handles a worksheet element during spreadsheet import. On open it creates and registers a new
 * sheet, reads its protection and right-to-left flags, and makes it the importer's current
 * worksheet. Child elements are mapped by name to destination objects that read their content.
 * Protection and view updates begin on open and end on close, so those two calls must stay paired.
 */
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	#region Using Directives

	using System.Xml;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office;

	#endregion

	public class WorksheetDestination : ElementDestination<XmlSpreadsheet2003Importer> {
		/// <summary>
		/// Built once and shared by every instance.
		/// </summary>
		static readonly ElementHandlerTable<XmlSpreadsheet2003Importer> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<XmlSpreadsheet2003Importer> CreateElementHandlerTable() {
			ElementHandlerTable<XmlSpreadsheet2003Importer> result = new ElementHandlerTable<XmlSpreadsheet2003Importer>();
			result.Add("Table", OnTable);
			result.Add("Names", OnNames);
			result.Add("WorksheetOptions", OnWorksheetOptions);
			result.Add("PageBreaks", OnPageBreaks);
			result.Add("DataValidation", OnDataValidation);
			result.Add("ConditionalFormatting", OnConditionalFormatting);
			result.Add("AutoFilter", OnAutoFilter);
			return result;
		}
		static Destination OnTable(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			return new TableDestination(importer);
		}
		static Destination OnWorksheetOptions(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			return new WorksheetOptionsDestination(importer);
		}
		static Destination OnPageBreaks(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			return new PageBreaksDestination(importer);
		}
		static Destination OnNames(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			// Passes the current sheet's id, so names read here belong to the sheet created in
			// ProcessElementOpen.
			return new NamesDestination(importer, importer.CurrentWorksheet.SheetId);
		}
		static Destination OnDataValidation(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			return new DataValidationDestination(importer);
		}
		static Destination OnConditionalFormatting(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			// Throws if cancellation was requested, before any conditional formatting is read.
			importer.CancellationProvider.ThrowIfCancellationRequested();
			return new ConditionalFormattingDestination(importer);
		}
		static Destination OnAutoFilter(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			return new AutoFilterDestination(importer);
		}


		public WorksheetDestination(XmlSpreadsheet2003Importer importer)
			: base(importer) {
		}
		/// <summary>
		/// Kept from open so that close can end the same update batches.
		/// </summary>
		WorksheetProtectionOptions protection;
		ModelWorksheetView viewOptions;
		public override void ProcessElementOpen(XmlReader reader) {
			string worksheetName = Importer.DecodeXmlChars(Importer.ReadAttribute(reader, "Name", Importer.SpreadsheetNamespace));
			// Sheet ids come from the importer's counter, which is incremented for each sheet, so
			// consecutive worksheets get consecutive ids.
			Worksheet sheet = Importer.DocumentModel.CreateWorksheet(Importer.NextSheetId++, worksheetName);
			Importer.DocumentModel.Sheets.Add(sheet);
			this.protection = sheet.Properties.Protection;
			this.viewOptions = sheet.ActiveView;
			viewOptions.BeginUpdate();
			protection.BeginUpdate();
			this.protection.SheetLocked = Importer.GetOnOffValue(reader, "Protected", false, base.Importer.SpreadsheetNamespace);
			this.viewOptions.RightToLeft = Importer.GetOnOffValue(reader, "RightToLeft", false, base.Importer.SpreadsheetNamespace);
			// Set last; handlers such as OnNames read CurrentWorksheet to attach their data to
			// this sheet.
			Importer.CurrentWorksheet = sheet;
		}
		public override void ProcessElementClose(XmlReader reader) {
			// Ends the updates begun on open, in reverse order of their BeginUpdate calls.
			this.protection.EndUpdate();
			this.viewOptions.EndUpdate();
		}
		protected override ElementHandlerTable<XmlSpreadsheet2003Importer> ElementHandlerTable { get { return handlerTable; } }
	}
}
