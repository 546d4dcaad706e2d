/*
 * Lists the docking view styles Default, Light and Classic.
 */
namespace CYMENEX.XtraBars.Docking2010.Views {
	#region DockingViewStyle
	public enum DockingViewStyle {
		Default,
		Light,
		Classic
	}
	#endregion
}
