/*
 * Shows a mail-merge result: the first generated workbook is copied into this form's spreadsheet
 * control by saving and reloading it as OpenXml in memory.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using CYMENEX.XtraBars;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Import;

namespace CYMENEX.SyvoRia.Forms {
	public partial class MailMergePreviewForm : XtraBars.Ribbon.RibbonForm {
		public MailMergePreviewForm() {
			InitializeComponent();
		}

		public MailMergePreviewForm(SpreadsheetControl sourceControl) {
			InitializeComponent();
			IList<IWorkbook> wbList = sourceControl.DocumentModel.GenerateMailMergeDocuments(sourceControl.InnerControl.ErrorHandler);
			// With no merged workbooks the preview stays empty.
			if (wbList.Count == 0)
				return;
			IWorkbook wb = wbList[0];
			MemoryStream stream = new MemoryStream();
			wb.SaveDocument(stream, DocumentFormat.OpenXml);
			// Rewind after saving, or loading would read from the stream's end.
			stream.Seek(0,SeekOrigin.Begin);
			spreadsheetControl1.Document.LoadDocument(stream, DocumentFormat.OpenXml);
		}

	}
}
