/*
 * Adds one external workbook link to the end of the document model's external link collection,
 * then raises the model's link-added notification from inside the error-handled worksheet command
 * flow.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using CYMENEX.Spreadsheet;
using CYMENEX.Office;
using CYMENEX.Office.AsyncOperations;
using CYMENEX.SyvoRia.Model.External;
using CYMENEX.Data;
using CYMENEX.Office.Internal;
using CYMENEX.SyvoRia.Commands;
namespace CYMENEX.SyvoRia.Model
{
	public class ExternalWorkbookAddCommand : ErrorHandledWorksheetCommand
	{
		private readonly ExternalLink link;

		public ExternalWorkbookAddCommand(ExternalLink link, IDocumentModelPart documentModelPart, IErrorHandler errorHandler)
			: base(documentModelPart, errorHandler)
		{
			this.link = link;
			// Recalculation is off by default; a caller has to set ShouldRecalculate before the
			// command executes to have the add trigger one.
			ShouldRecalculate = false;
		}
		#region Properties
		public bool ShouldRecalculate { get; set; }
		#endregion
		protected internal override void ExecuteCore()
		{
			// Passing the current Count as the index puts the new link after every existing one.
			DocumentModel.ExternalLinks.AddCore(link, DocumentModel.ExternalLinks.Count, false, ShouldRecalculate);
			DocumentModel.InternalAPI.RaiseExternalLinkAdded(link);
		}
	}
}
