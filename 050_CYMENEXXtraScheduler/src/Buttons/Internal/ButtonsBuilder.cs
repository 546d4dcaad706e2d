/*
 * Fills scheduler header button panels according to the control's resource-category view options.
 * Tab-area headers get optional add and more buttons, and tab headers get an optional close
 * button. After the optional buttons are added, every button in the panel takes the matching
 * appearance and a back-reference to its panel.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Buttons.Internal
{
    internal class ButtonsBuilder
    {
        /// <summary>
        /// The Show flags are read once here and stay fixed for this builder's lifetime.
        /// </summary>
        public ButtonsBuilder(SchedulerControl control, AppearanceObject tabAreaButtonAppearance,
            AppearanceObject tabButtonAppearance)
        {
            TabAreaButtonAppearance = tabAreaButtonAppearance;
            TabButtonAppearance = tabButtonAppearance;
            var userOptions = control.OptionsView.ResourceCategories;
            UserTabAreaButtons = userOptions.TabAreaButtons;
            UserTabButtons = userOptions.TabHeaderButtons;
            ShowCloseButton = userOptions.ShowCloseButton;
            ShowAddButton = userOptions.ShowAddButton;
            ShowMoreButton = userOptions.ShowMoreButton;
        }

        AppearanceObject TabAreaButtonAppearance { get; }

        AppearanceObject TabButtonAppearance { get; }

        BaseButtonCollection UserTabAreaButtons { get; }

        BaseButtonCollection UserTabButtons { get; }

        bool ShowCloseButton { get; }

        bool ShowAddButton { get; }

        bool ShowMoreButton { get; }

        public void BuildButtons(TabArea header)
        {
            // Updates are suspended until the EndUpdate at the end, so all additions and
            // appearance changes are applied together.
            header.ButtonsPanel.BeginUpdate();
            if (ShowAddButton)
            {
                var buttonInfo = new AddResourceSchedulerButton();
                AssignHeaderProperties(buttonInfo, header);
                AppearanceHelper.Combine(buttonInfo.Appearance, buttonInfo.Appearance, TabAreaButtonAppearance);
                buttonInfo.Visible = true;
                buttonInfo.Enabled = true;
                header.ButtonsPanel.Buttons.AddButtonInternal(buttonInfo);
            }

            if (ShowMoreButton)
            {
                var buttonInfo = new MoreResourcesSchedulerButton();
                AssignHeaderProperties(buttonInfo, header);
                AppearanceHelper.Combine(buttonInfo.Appearance, buttonInfo.Appearance, TabAreaButtonAppearance);
                // Created hidden, unlike the add button.
                buttonInfo.Visible = false;
                buttonInfo.Enabled = true;
                header.ButtonsPanel.Buttons.AddButtonInternal(buttonInfo);
            }

            // Covers every button in the panel, not only the ones added above. Setting
            // ButtonsPanel matters because the add and more buttons read their own bounds through
            // it when clicked.
            foreach (SchedulerButton button in header.ButtonsPanel.Buttons)
            {
                AppearanceHelper.Combine(button.Appearance, button.Appearance, TabAreaButtonAppearance);
                button.ButtonsPanel = header.ButtonsPanel;
            }

            header.ButtonsPanel.EndUpdate();
        }

        public void BuildButtons(SchedulerHeaderTab header)
        {
            header.ButtonsPanel.BeginUpdate();
            // True only when a category exists and is not read-only. A null category yields null,
            // which does not equal false, so no close button is added.
            var isTabCategory = header.ResourceCategory?.IsReadOnly == false;
            if (ShowCloseButton && isTabCategory)
            {
                var buttonInfo = new CloseResourceSchedulerButton();
                AssignHeaderProperties(buttonInfo, header);
                buttonInfo.Visible = true;
                buttonInfo.Enabled = true;
                header.ButtonsPanel.Buttons.AddButtonInternal(buttonInfo);
            }

            foreach (SchedulerButton button in header.ButtonsPanel.Buttons)
            {
                AppearanceHelper.Combine(button.Appearance, button.Appearance, TabButtonAppearance);
                button.ButtonsPanel = header.ButtonsPanel;
            }

            header.ButtonsPanel.EndUpdate();
        }

        /// <summary>
        /// The add and more commands later read the category Id from this view info.
        /// </summary>
        void AssignHeaderProperties(SchedulerButton button, SchedulerHeader header)
        {
            button.ButtonInfo.Resource = header.Resource;
            button.ButtonInfo.ResourceCategory = header.ResourceCategory;
        }
    }
}
