/*
 * A single hook, taking no arguments, for when a drawing is removed.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IDrawingRemovedNotifier {
		void OnDrawingRemoved();
	}
}
