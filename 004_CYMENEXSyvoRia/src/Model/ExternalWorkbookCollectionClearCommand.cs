/*
 * Empties the document model's external link collection and then raises the model's
 * collection-cleared notification, so anything reacting to it finds the collection already empty.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using CYMENEX.Spreadsheet;
using CYMENEX.Office;
using CYMENEX.Office.AsyncOperations;
using CYMENEX.Data;
using CYMENEX.Office.Internal;
using CYMENEX.SyvoRia.Commands;
namespace CYMENEX.SyvoRia.Model
{
	public class ExternalWorkbookCollectionClearCommand : ErrorHandledWorksheetCommand
	{
		public ExternalWorkbookCollectionClearCommand(IDocumentModelPart documentModelPart, IErrorHandler errorHandler)
			: base(documentModelPart, errorHandler)
		{
		}
		protected internal override void ExecuteCore()
		{
			DocumentModel.ExternalLinks.Clear();
			DocumentModel.InternalAPI.RaiseExternalLinksCollectionClear();
		}
	}
}
