/*
 * Hyperlink steps: create one over the target range, remove or retrieve the source hyperlink, or
 * set its range to a new one.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyHyperlinkPart {
		void CreateTargetHyperlink(CellRange targetBigRange, ModelHyperlink sourceHyperlinkItem);
		void RemoveSourceHyperlink(ModelHyperlink sourceHyperlinkItem);
		void ModifySourceHyperlinkRange(ModelHyperlink sourceHyperlink, CellRange newRange);
		void RetrieveSourceHyperlinkRange(ModelHyperlink sourceHyperlink);
	}
}
