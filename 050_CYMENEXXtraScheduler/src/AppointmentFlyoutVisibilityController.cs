/*
 * Decides when a flyout panel may close on mouse movement: closing is allowed only once the
 * pointer has entered the given bounds and then left them. The entry flag latches and is never
 * reset here, while the context, content control and panel are only stored.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using CYMENEX.Utils;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraEditors.ViewInfo;

#endregion

namespace CYMENEX.XtraScheduler {
	internal class AppointmentFlyoutVisibilityController : IFlyoutPanelPopupControllerEx, IFlyoutPanelPopupController {
		private bool mouseOverTheForm;
		private readonly Control flyoutContent;
		private FlyoutPanelPopupControllerContext context;
		private FlyoutPanel panel;
		public AppointmentFlyoutVisibilityController(Control flyoutContent, FlyoutPanel panel) {
			mouseOverTheForm = false;
			this.flyoutContent = flyoutContent;
			this.panel = panel;
		}
		void IFlyoutPanelPopupControllerEx.SetContext(FlyoutPanelPopupControllerContext context) {
			this.context = context;
		}
		/// <summary>
		/// Example: outside before any entry gives false, inside sets the flag and gives false, and
		/// outside afterwards gives true.
		/// </summary>
		bool IFlyoutPanelPopupController.AllowCloseOnMouseMove(Rectangle bounds, Point pt) {
			if (!mouseOverTheForm)
				mouseOverTheForm = bounds.Contains(pt);
			return mouseOverTheForm && !bounds.Contains(pt);
		}
	}
}
