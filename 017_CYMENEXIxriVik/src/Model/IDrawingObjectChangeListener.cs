/*
 * Declares a callback receiving a DrawingObjectChangeType when a drawing object changes.
 */
using CYMENEX.Office.History;
using CYMENEX.Data;

namespace CYMENEX.IxriVik.Model {
	public interface IDrawingObjectChangeListener {
		void OnChanged(DrawingObjectChangeType changeType);
	}
}
