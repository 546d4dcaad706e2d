/*
 * Holds drawing objects in a plain collection and in z-order collections, and deletes, ranks and
 * looks up objects by index.
 */
namespace CYMENEX.SyvoRia.Model {
	#region IDrawingObjectsContainer
	public interface IDrawingObjectsContainer {
		DrawingObjectsCollection DrawingObjects { get;  }
		DrawingObjectsByZOrderCollections DrawingObjectsByZOrderCollections { get; }
		void DeleteFloatingObject(IDrawingObject floatingObject);
		int GetZOrder(IDrawingObject drawingObject);
		IDrawingObject GetDrawingObject(int index);
	}
	#endregion
}
