/*
 * Base for workbook-level event payloads: its only constructor rejects a null workbook, so every
 * subclass carries a non-null workbook.
 */
namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Utils;

	public abstract class WorkbooksObjectChangedEventArgsBase : System.EventArgs {
		protected WorkbooksObjectChangedEventArgsBase(DocumentModel workbook) {
			Guard.ArgumentNotNull(workbook, nameof(workbook));
			this.Workbook = workbook;
		}
		public DocumentModel Workbook { get; }
	}
}
