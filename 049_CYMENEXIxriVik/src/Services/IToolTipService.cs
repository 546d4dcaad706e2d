/*
 * Declares a service that computes tooltip info for a point, and an internal hook that inspects
 * window messages passed by reference.
 */
#region using
using System.Drawing;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.XtraEditors;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.Services {
	#region IToolTipService
	public interface IToolTipService {
		CYMENEX.Utils.ToolTipControlInfo CalculateToolTipInfo(Point point);
	}
	#endregion
	#region ITrackMessage
	interface ITrackMessage {
		bool TrackMessage(ref System.Windows.Forms.Message m);
	}
	#endregion
}
