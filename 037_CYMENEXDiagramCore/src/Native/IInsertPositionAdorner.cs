/*
 * Updates an adorner that marks the insert position in a diagram list from the mouse position.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IInsertPositionAdorner {
		void Update(IAdorner adorner, IDiagramList item, System.Windows.Point mousePosition);
	}
}
