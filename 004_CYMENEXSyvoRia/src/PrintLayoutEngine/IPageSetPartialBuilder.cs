/*
 * Declares a single build step that takes a document layout and a page-set builder context.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IPageSetPartialBuilder {
		void Build(DocumentLayout layout, PageSetBuilderContext context);
	}
}
