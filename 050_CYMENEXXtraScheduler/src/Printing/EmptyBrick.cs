/*
 * Abstract base for printing bricks built on VisualBrick; only subclasses can create instances.
 */
using CYMENEX.XtraPrinting;
namespace CYMENEX.XtraScheduler.Printing {
	public abstract class EmptyBrick: VisualBrick {
		protected EmptyBrick() {
		}
	}
}
