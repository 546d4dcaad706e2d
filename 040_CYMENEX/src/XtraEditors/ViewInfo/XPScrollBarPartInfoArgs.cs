/*
 * Carries the cache, bounds and state of a themed scroll bar part, plus its fixed theme part id.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class XPScrollBarPartInfoArgs : ObjectInfoArgs {
		private int partId;
		public XPScrollBarPartInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state, int partId)
			: base(cache, bounds, state) {
			this.partId = partId;
		}
		public int PartId { get { return partId; } }
	}
}
