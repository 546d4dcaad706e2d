/*
 * Runs an export callback against a model picked for export and releases it afterwards.
 * BeginExport returns the live model when separate export models are off, or when it already is an
 * export model or only preprocessing is requested; otherwise it builds a new one. EndExport
 * disposes only a model other than the live one.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Internal {
	public class InternalAPIExportHelper {
		readonly DocumentModel documentModel;
		public InternalAPIExportHelper(DocumentModel documentModel) {
			this.documentModel = documentModel;
		}
		DocumentModel DocumentModel { get { return documentModel; } }
		public void DoExport(Action<DocumentModel> exportAction, DocumentFormat format, bool preprocessOnly = false) {
			DocumentModel modelForExport = BeginExport(format, preprocessOnly);
			try {
				exportAction(modelForExport);
			}
			finally {
				EndExport(modelForExport);
			}
		}
		public T DoExport<T>(Func<DocumentModel, T> exportFunc, DocumentFormat format, bool preprocessOnly = false) {
			DocumentModel modelForExport = BeginExport(format, preprocessOnly);
			try {
				return exportFunc(modelForExport);
			}
			finally {
				EndExport(modelForExport);
			}
		}
		protected virtual DocumentModel BeginExport(DocumentFormat format, bool preprocessOnly) {
			// With separate export models off, the live model is returned and no preprocessing
			// runs at all.
			if(!DocumentModel.SeparateModelForApiExport) return DocumentModel;
			DocumentModel result = DocumentModel.ModelForExport || preprocessOnly ? DocumentModel : CreateNewModelForExport();
			result.PreprocessContentBeforeExport(format);
			return result;
		}
		protected virtual void EndExport(DocumentModel modelForExport) {
			// Reference check keeps the caller's live model from being disposed.
			if(DocumentModel == modelForExport) return;
			DisposeModelForExport(modelForExport);
		}
		protected virtual DocumentModel CreateNewModelForExport() {
			return DocumentModel.CreateDocumentModelForExport(model => { });
		}
		protected virtual void DisposeModelForExport(DocumentModel modelForExport) {
			modelForExport.Dispose();
		}
	}
}
