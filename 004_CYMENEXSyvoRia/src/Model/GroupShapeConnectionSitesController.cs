/*
 * Passes connector invalidation for a group shape on to its member drawing objects. Invalidate
 * visits every drawing object in the container and asks those that support connections to
 * invalidate their connectors, while container notifications are accepted and ignored.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region GroupShapeConnectionSitesController
	internal class GroupShapeConnectionSitesController : ISupportsInvalidate, ISupportsFloatingContainerNotifications {
		readonly IDrawingObjectsContainer drawingObjectsContainer;
		public GroupShapeConnectionSitesController(IDrawingObjectsContainer drawingObjectsContainer) {
			Guard.ArgumentNotNull(drawingObjectsContainer, "drawingObjectsContainer");
			this.drawingObjectsContainer = drawingObjectsContainer;
		}
		public void Invalidate() {
			foreach(IDrawingObject drawingObject in drawingObjectsContainer.DrawingObjects) {
				// Objects that do not implement ISupportsConnections are skipped rather than
				// treated as errors.
				ISupportsConnections supportsConnections = drawingObject as ISupportsConnections;
				if(supportsConnections == null)
					continue;
				supportsConnections.InvalidateConnectors();
			}
		}
		#region ISupportsFloatingContainerNotifications Members
		public void Notify(FloatingContainerNotificationActions actions) { }
		#endregion
	}
	#endregion
}
