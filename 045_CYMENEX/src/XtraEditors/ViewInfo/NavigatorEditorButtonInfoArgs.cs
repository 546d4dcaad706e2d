/*
 * Adds an Orientation setting to editor button paint arguments, passing the button and appearance
 * unchanged to the base constructor.
 */
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class NavigatorEditorButtonInfoArgs : EditorButtonObjectInfoArgs {
        /// <summary>
        /// Defaults to Orientation.Horizontal, the enum's zero value, until set.
        /// </summary>
        Orientation orientation;
        public NavigatorEditorButtonInfoArgs(EditorButton button, AppearanceObject backStyle) : base(button, backStyle) {
        }
        public Orientation Orientation { get { return orientation; } set { orientation = value; } }
    }
}
