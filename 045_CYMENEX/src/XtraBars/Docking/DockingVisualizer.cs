/*
 * Enumerations for the docking visualizer: which guide form is meant, tab placement, whether it
 * serves a panel or the root layout, and which guides are visible.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraBars.Docking {
	#region DockingVisualizer
	public enum VisualizerFormType { Top, Bottom, Left, Right, Center, CenterNoTabs , CenterWithFill };
	/// <summary>
	/// TabsPosition starts at 1, so default(TabsPosition), which is 0, matches none of its named
	/// members.
	/// </summary>
	public enum TabsPosition { Top = 1, Bottom = 2, Left = 3, Right = 4 };
	public enum VisualizerRole { PanelVisualizer, RootLayoutVisualizer };
	public enum VisualizerState { AllVisible, CenterVisibleWithTabs, CenterVisibleWithoutTabs, AllButCenter, AllHidden };
	#endregion
}
