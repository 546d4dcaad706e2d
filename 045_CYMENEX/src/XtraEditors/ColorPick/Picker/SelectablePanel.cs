/*
 * Defines a panel that can take focus as a selectable control and does all its own painting with
 * double buffering, without acting as a container control.
 */
namespace CYMENEX.XtraEditors.ColorPick.Picker {
    using System.Windows.Forms;
	using System.ComponentModel;


	[ToolboxItem(false)]
    public class SelectablePanel : Panel {
        public SelectablePanel() {
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable | ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ContainerControl, false);
        }
    }
}
