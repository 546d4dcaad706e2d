/*
 * Tracks the breadcrumb node under the pointer: update it from a point, read it, or reset it.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraEditors.ViewInfo;
using System.Drawing;
namespace CYMENEX.XtraEditors {
	public interface IBreadCrumbHotNodeController {
		BreadCrumbEditHitInfo HotNode { get; }
		void ResetHotNode();
		void UpdateHotNode(Point pt);
	}
}
