/*
 * Groups a document model, set once at construction, with a settable active cell and referenced
 * formula range.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Internal
{
	#region ReferencedRangesSelection
	public class ReferencedRangesSelection
	{
		public DocumentModel DocumentModel { get; private set; }
		public CellPosition ActiveCell { get; set; }
		public FormulaReferencedRange ReferencedRange { get; set; }
		public ReferencedRangesSelection(DocumentModel documentModel)
		{
			this.DocumentModel = documentModel;
		}
	}
	#endregion
}
