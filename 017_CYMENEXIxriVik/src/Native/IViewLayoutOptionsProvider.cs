/*
 * Answers, for a given document model, whether horizontal table indents match the text edge.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Native {
	public interface IViewLayoutOptionsProvider {
		bool MatchHorizontalTableIndentsToTextEdge(DocumentModel model);
	}
}
