/*
 * Exposes the minimum width that a stretchable box may take.
 */
namespace CYMENEX.IxriVik.Layout {
	public interface IStretchableBox {
		int MinWidth { get; }
	}
}
