/*
 * Exposes drawing objects grouped into z-order collections.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IDrawingObjectByZOrderSorter {
		DrawingObjectsByZOrderCollections DrawingObjectsByZOrderCollections { get; }
	}
}
