/*
 * A disposable painter with a single Draw call for hover visuals.
 */
namespace CYMENEX.IxriVik.Layout {
	#region IHoverPainter
	public interface IHoverPainter : System.IDisposable {
		void Draw();
	}
	#endregion
}
