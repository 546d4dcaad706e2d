/*
 * Paints a tab-navigation buttons panel with skin elements. DrawObject first fills the
 * navigation-buttons background area using the inplace data navigator skin element, then runs the
 * base drawing. Buttons are painted from last to first, and then every pressed button is painted
 * again so that it sits on top of its neighbours. CalcButtonState decides which buttons count as
 * pressed.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonsPanelControl;
using System;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CYMENEX.XtraEditors.ButtonPanel
{
    public class TabNavigationButtonsPanelSkinPainter : BaseButtonsPanelSkinPainter
    {

        public TabNavigationButtonsPanelSkinPainter(ISkinProvider provider) : base(provider) { }

        public override void DrawObject(ObjectInfoArgs e)
        {
            DrawNavigationButtonsBackground(e);
            base.DrawObject(e);
        }

        private void DrawNavigationButtonsBackground(ObjectInfoArgs e)
        {
            TabNavigationButtonsPanelViewInfo? viewInfo = e as TabNavigationButtonsPanelViewInfo;
            // Only TabNavigationButtonsPanelViewInfo carries the background bounds. Other view
            // infos, and skins without the element, skip the background.
            if (viewInfo == null) return;

            SkinElement? inplaceDataNavigatorSkin = EditorsSkins.GetSkin(Provider)[EditorsSkins.SkinInplaceDataNavigator];
            if (inplaceDataNavigatorSkin == null) return;

            SkinElementInfo skinInfo = new SkinElementInfo(inplaceDataNavigatorSkin, viewInfo.NavButtonsBackgroundBounds);
            ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, skinInfo);
        }

        protected override void DrawButtons(GraphicsCache cache, IButtonsPanelViewInfo info)
        {
            BaseButtonPainter painter = GetButtonPainter();
            if (info.Buttons == null) return;

            // Reverse order means earlier buttons paint over later ones where they overlap. Each
            // info's State is stored here, and the pressed-button pass below relies on it.
            for (int i = info.Buttons.Count - 1; i > -1; i--)
            {
                BaseButtonInfo buttonInfo = info.Buttons[i];
                buttonInfo.State = CalcButtonState(buttonInfo.Button, info.Panel);
                ObjectPainter.DrawObject(cache, painter, buttonInfo);
            }

            //draw the selected button again. It should be placed in the foreground.
            foreach (BaseButtonInfo item in info.Buttons.Where(buttonInfo => (buttonInfo.State & ObjectState.Pressed) != 0))
            {
                ObjectPainter.DrawObject(cache, painter, item);
            }
        }

        public override BaseButtonPainter GetButtonPainter()
        {
            // A new painter is created on each call.
            return new TabNavigationButtonSkinPainter(Provider);
        }

        public override ObjectState CalcButtonState(IBaseButton button, IButtonsPanel panel)
        {
            ObjectState state = 0;
            TabNavigationButtonsPanel? tabButtonsPanel = panel as TabNavigationButtonsPanel;

            bool enabled = button.Properties.Enabled;
            if (!enabled) state |= ObjectState.Disabled;
            // A selected button returns Pressed, plus Disabled when disabled, straight away and
            // ignores hot-tracking and checked state.
            if (tabButtonsPanel != null && tabButtonsPanel.SelectedButtons.Contains(button as TabNavigationButton))
            {
                state |= ObjectState.Pressed;
                return state;
            }

            if (button == panel.Handler.HotButton && enabled) state |= ObjectState.Hot;

            if (button == panel.Handler.PressedButton) state |= ObjectState.Pressed;

            if (button.IsChecked.HasValue)
            {
                // Checked buttons show as pressed unless they are DefaultButton; a null IsChecked
                // leaves the state unchanged.
                if (button.IsChecked.Value && !(button is DefaultButton)) state |= ObjectState.Pressed;
            }

            return state;
        }
    }
}
