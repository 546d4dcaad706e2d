/*
 * A selection visual that updates itself from a layout pane and draws itself with a selection
 * painter.
 */
namespace CYMENEX.SyvoRia.Layout {
    public interface ISelectionLayoutItem {
        void Update(IDocumentLayoutPane pane);
        void Draw(ISelectionPainter selectionPainter);
    }
}
