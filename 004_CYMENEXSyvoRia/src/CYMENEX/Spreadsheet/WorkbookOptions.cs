/*
 * Workbook options built on DocumentOptions. The constructor passes the document server to the
 * base. The base constructor runs first, so InnerBehavior can then be used to create the
 * localization options. Layout exposes InnerLayout directly.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia; // for options
using System.ComponentModel;

namespace CYMENEX.Spreadsheet {
	public class WorkbookOptions : DocumentOptions {
		internal WorkbookOptions(InnerSpreadsheetDocumentServer documentServer) : base(documentServer) {
			Localization = new WorkbookLocalizationOptions(InnerBehavior);
		}
		/// <summary>
		/// Content serialization makes designers write out the nested option values rather than
		/// replace the object, and NotifyParentProperty reports changes as changes of these
		/// options.
		/// </summary>
		[Description("Returns options that specify the document layout."), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WorkbookLayoutOptions Layout { get { return InnerLayout; } }
		[Description("Returns localization options for the workbook."), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WorkbookLocalizationOptions Localization { get; private set; }
	}
}
