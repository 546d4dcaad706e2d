/*
 * Lets a view expose its last visible resource index, a replaceable per-pixel resource scroll
 * manager, and a call that updates that manager.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using CYMENEX.XtraGrid.Controls.DateTimeFlowControl;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Views;
#endregion
namespace CYMENEX.XtraScheduler.Native {
	internal interface IWinInnerSchedulerView {
		int LastVisibleResourceIndex { get; set; }
		void UpdateResourcePerPixelScrollManager();
		IResourceScrollManager ResourcePerPixelScrollManager { get; set; }
	}
}
