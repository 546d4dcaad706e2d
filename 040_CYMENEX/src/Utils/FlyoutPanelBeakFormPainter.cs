/*
 * Paints a flyout panel's beak-shaped popup window by filling its bounds with a background colour
 * and tracing its outline as the border. Both colours come from the flyout panel's beak options
 * when set, otherwise from the active look and feel or its skin.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using System.Drawing;


namespace CYMENEX.Utils
{
    public class FlyoutPanelBeakFormPainter : CYMENEX.Utils.Win.ToolWindowPainter
    {
        public FlyoutPanelBeakFormPainter(Win.BasePopupToolWindow topWindow, ISupportLookAndFeel lookAndFeel) : base(topWindow, lookAndFeel)
        {

        }


        protected override void DrawBackground(Drawing.GraphicsCache cache)
        {
            cache.FillRectangle(cache.GetSolidBrush(GetBackColor()), Bounds);
        }

        protected override void DrawBorders(Drawing.GraphicsCache cache)
        {
            // The shape points come from the window's view info, so the border follows the form
            // outline rather than its rectangular bounds.
            System.Drawing.Point[] points = ToolWindow.ViewInfo.GetFormShapePoints();
            // DrawLines joins each point to the next, and the one-pixel pen width is scaled
            // through the panel's DPI helper.
            cache.Graphics.DrawLines(cache.GetPen(GetBorderColor(), ToolWindow.Panel.ScaleDPI.ScaleHLine(1)), points);
        }

        protected virtual System.Drawing.Color GetBackColor()
        {
            FlyoutPanel flyoutPanel = ToolWindow.FlyoutPanel;
            if (flyoutPanel != null)
            {
                Color defaultColor = flyoutPanel.OptionsBeakPanel.BackColor;
                // Transparent or Empty means no colour was set on the options, so the
                // look-and-feel system colour is used instead.
                if(defaultColor != Color.Transparent && defaultColor != Color.Empty)
                    return defaultColor;
            }
            return LookAndFeelHelper.GetSystemColor(ActiveLookAndFeel, SystemColors.Control);
        }

        protected virtual System.Drawing.Color GetBorderColor()
        {
            FlyoutPanel flyoutPanel = ToolWindow.FlyoutPanel;
            if (flyoutPanel != null)
            {
                Color defaultColor = flyoutPanel.OptionsBeakPanel.BorderColor;
                if (defaultColor != Color.Transparent && defaultColor != Color.Empty)
                    return defaultColor;
            }
            // With no border colour in the options, the skin's beak-form border entry is used.
            return EditorsSkins.GetSkin(ActiveLookAndFeel).Colors[EditorsSkins.SkinBeakFormBorderColor];
        }


        protected UserLookAndFeel ActiveLookAndFeel
        {
            get
            {
                // Yields null when there is no window or no look-and-feel provider, and that null
                // is what the colour fallbacks then receive.
                if (ToolWindow == null)
                    return null;
                ISupportLookAndFeel lookAndFeelProvider = ToolWindow.LookAndFeelProvider;
                if (lookAndFeelProvider != null && lookAndFeelProvider.LookAndFeel != null)
                    return lookAndFeelProvider.LookAndFeel.ActiveLookAndFeel;
                return null;
            }
        }

        /// <summary>
        /// Hides the base property, and the as-cast gives null when the base window is not a
        /// FlyoutPanelBeakForm.
        /// </summary>
        public new FlyoutPanelBeakForm ToolWindow { get { return base.ToolWindow as FlyoutPanelBeakForm; } }
    }
}
