/*
 * Collects drawing objects and drawing-object runs during OpenXml import so their non-visual IDs
 * can be assigned later in one pass. Callers register items with Add, may withdraw drawing objects
 * with Remove, then call ApplyDeferredAssign, which takes each new ID from the document model's ID
 * manager.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DeferredAssignIdHolderCollection
	public class DeferredAssignIdHolderCollection {
		readonly DocumentModel documentModel;
		readonly List<DrawingObjectContainerRun> runs = new List<DrawingObjectContainerRun>();
		readonly List<IDrawingObject> drawingObjects = new List<IDrawingObject>();
		public DeferredAssignIdHolderCollection(DocumentModel documentModel) {
			this.documentModel = documentModel;
		}
		public void Add(DrawingObjectContainerRun run) {
			runs.Add(run);
		}
		public void Add(IDrawingObject drawingObject) {
			drawingObjects.Add(drawingObject);
		}
		/// <summary>
		/// List.Remove drops only the first matching entry.
		/// </summary>
		public void Remove(IDrawingObject drawingObject) {
			drawingObjects.Remove(drawingObject);
		}
		/// <summary>
		/// Drawing objects are numbered before runs, each group in registration order.
		/// </summary>
		public void ApplyDeferredAssign() {
			drawingObjects.ForEach(drawingObject => ApplyDeferredAssignCore(drawingObject.NonVisualDrawingProperties));
			runs.ForEach(run => ApplyDeferredAssignCore(run.DrawingObjectProperties));
		}
		void ApplyDeferredAssignCore(NonVisualDrawingObjectProperties drawingObjectProperties) {
			drawingObjectProperties.Id = documentModel.DrawingObjectIdManager.GetId();
		}
	}
	#endregion
}
