/*
 * Declares the accept side of the drawing container visitor.
 */
namespace CYMENEX.IxriVik.Model {
	#region IDrawingObjectContainerAcceptor
	public interface IDrawingObjectContainerAcceptor {
		void Visit(IDrawingObjectContainerVisitor visitor);
	}
	#endregion
}
