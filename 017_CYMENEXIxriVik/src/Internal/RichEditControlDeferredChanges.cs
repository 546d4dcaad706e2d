/*
 * Carries three flags, for redraw, resize and raising the update-UI notification, plus a refresh
 * action stored beside the redraw flag. It has no logic, so any meaning comes from the code that
 * sets and reads it.
 */
#region Using Directives


#endregion
namespace CYMENEX.IxriVik.Internal {
	#region RichEditControlDeferredChanges
	public class RichEditControlDeferredChanges {
		#region Fields
		bool redraw;
		bool resize;
		bool raiseUpdateUI;
		RefreshAction redrawAction;
		#endregion
		public bool Redraw { get { return redraw; } set { redraw = value; } }
		public bool Resize { get { return resize; } set { resize = value; } }
		public bool RaiseUpdateUI { get { return raiseUpdateUI; } set { raiseUpdateUI = value; } }
		public RefreshAction RedrawAction { get { return redrawAction; } set { redrawAction = value; } }
	}
	#endregion
}
