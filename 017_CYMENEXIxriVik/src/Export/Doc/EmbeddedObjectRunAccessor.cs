/*
 * Finds the drawing-object or embedded-object run behind a visited container, descending through
 * groups and canvases and keeping the run reached in a property.
 */
#region Using Directives

using System.Diagnostics;

using System.Drawing.Imaging;

using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.IxriVik.Model;

#endregion


namespace CYMENEX.IxriVik.Export.Doc {
	#region EmbeddedObjectRunAccessor
	class EmbeddedObjectRunAccessor : DrawingObjectContainerVisitorBase {

		public DrawingObjectContainerRun DrawingObjectContainerRun { get; private set; }

		public override void Visit(DrawingObjectRun drawingObjectRun) {
			DrawingObjectContainerRun = drawingObjectRun;
		}
		public override void Visit(EmbeddedObjectRun embeddedObjectRun) {
			DrawingObjectContainerRun = embeddedObjectRun;
		}
		/// <summary>
		/// A group holds no run itself, so the search passes into its container, and the property
		/// ends with whichever run is reached last.
		/// </summary>
		public override void Visit(ModelGroup group) {
			group.Container.Visit(this);
		}
		public override void Visit(ModelCanvas canvas) {
			// Debug builds stop here on a canvas, while release builds still search its container.
			Debug.Assert(false); 
			canvas.Container.Visit(this);
		}
		public override void Visit(ModelLockedCanvas lockedCanvas) {
			Debug.Assert(false);
			lockedCanvas.Container.Visit(this);
		}
	}
	#endregion
}
