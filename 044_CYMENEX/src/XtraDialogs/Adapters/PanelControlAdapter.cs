/*
 * Adapts a PanelControl into a file-preview panel: InitializeControl wraps the panel in a
 * WinPreviewSurface exposed as Surface, and the factory methods hand out PDF and image preview
 * handlers. While events are subscribed, each PaintEx paints a centered, unwrapped status message
 * picked from the surface's preview state, so the panel shows text only for the no-preview and
 * no-file states.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Dialogs.Core.Controllers;
using CYMENEX.Dialogs.Core.Localization;
using CYMENEX.Dialogs.Core.Preview;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Base.Controls.Preview;

namespace CYMENEX.XtraDialogs.Adapters {
    public class PanelControlAdapter : BaseAdapter<PanelControl>, IPreviewPanelAdapter {
        public PanelControlAdapter(PanelControl control) : base(control) {
        }
        #region IPreviewPanelAdapter Members

        public IShellPreviewSurface Surface { get; private set; }

        /// <summary>
        /// GetEmptyString reads State through this cast, so painting relies on Surface being the
        /// WinPreviewSurface set in InitializeControl.
        /// </summary>
        WinPreviewSurface SurfaceWin {
            get { return Surface as WinPreviewSurface; }
        }

        protected override void SubscribeEvents() {
            base.SubscribeEvents();
            // Without this handler the status text is never drawn; UnsubscribeEvents removes the
            // same handler so it is not attached twice.
            Control.PaintEx += PanelControl_PaintEx;
        }

        protected override void UnsubscribeEvents() {
            base.UnsubscribeEvents();
            Control.PaintEx -= PanelControl_PaintEx;
        }

        #endregion
        #region IPreviewHandlerFactory Members

        public IShellPreviewHandler CreateActiveXPdfPreviewHandler() {
            return new ActiveXPdfPreviewHandler();
        }

        public IShellPreviewHandler CreateImagePreviewHandler() {
            return new ImagePreviewHandler();
        }

        #endregion
        protected override void InitializeControl() {
            Surface = new WinPreviewSurface(Control);
        }
        string GetEmptyString() {
            // Only NoPreviewAvailable and FileNotSelected produce text, so PreviewAvailable draws an
            // empty string.
            switch(SurfaceWin.State) {
                case PreviewState.NoPreviewAvailable:
                    return DialogsLocalizer.GetString(DialogsStringId.NoPreviewAvailableText);
                case PreviewState.FileNotSelected:
                    return DialogsLocalizer.GetString(DialogsStringId.FileNotSelectedText);
                default:
                    return string.Empty;
            }
        }
        void PanelControl_PaintEx(object sender, XtraPaintEventArgs e) {
            // The appearance is rebuilt on every paint, so the text color is re-read from the
            // current look-and-feel each time.
            FrozenAppearance appearance = new FrozenAppearance();
            appearance.ForeColor = LookAndFeelHelper.GetSystemColor(Control.LookAndFeel, SystemColors.WindowText);
            appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            appearance.TextOptions.HAlignment = HorzAlignment.Center;
            appearance.TextOptions.VAlignment = VertAlignment.Center;
            Rectangle rect = Control.ClientRectangle;
            // Trims 10 pixels from both left and right, keeping the height; a 200-pixel-wide
            // client area gives a 180-wide text rectangle.
            rect.Inflate(-10, 0);
            appearance.DrawString(e.Cache, GetEmptyString(), rect);
        }
    }
}
