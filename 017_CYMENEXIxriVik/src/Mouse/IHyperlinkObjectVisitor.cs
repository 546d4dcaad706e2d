/*
 * Internal visitor over floating drawing runs and fields, with a Reset that takes no arguments.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Mouse {
	interface IHyperlinkObjectVisitor {
		void VisitFloatingObject(DrawingObjectContainerRun drawingObjectRun);
		void VisitField(Field field);
		void Reset();
	}
}
