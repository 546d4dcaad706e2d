/*
 * A button that cannot be selected and draws through one LayoutItemButtonPainter held in a field.
 * Its two properties read and write straight through to that painter, and its view info sets the
 * system Control color as the default back color.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Internal;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraReports.Native {
    [ToolboxItem(false)]
    public class LayoutItemButton : SimpleButton {
        /// <summary>
        /// A field initializer runs before the base constructor, so the painter already exists
        /// whenever CreatePainter is called; its arguments match the DefaultValue attributes below.
        /// </summary>
        LayoutItemButtonPainter painter = new LayoutItemButtonPainter(ObjectState.Disabled, false);
        public LayoutItemButton() {
            // Clearing Selectable keeps the button from taking focus through selection.
            SetStyle(ControlStyles.Selectable, false);
        }
        [DefaultValue(ObjectState.Disabled)]
        public ObjectState NotDrawButtonState {
            get { return painter.NotDrawButtonState; }
            set { painter.NotDrawButtonState = value; }
        }
        [DefaultValue(false)]
        public bool NotDrawButtonOnNormalState {
            get { return painter.NotDrawButtonOnNormalState; }
            set { painter.NotDrawButtonOnNormalState = value; }
        }
        protected override BaseControlPainter CreatePainter() {
            return painter;
        }
        protected override BaseStyleControlViewInfo CreateViewInfo() {
            return new LayoutItemButtonViewInfo(this);
        }
    }
}
