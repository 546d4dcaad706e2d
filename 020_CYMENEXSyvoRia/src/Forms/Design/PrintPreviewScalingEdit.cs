/*
 * A print-preview drop-down button for scaling. Its popup offers No Scaling, Fit Sheet, Fit All
 * Columns and Fit All Rows presets, followed by a custom-scaling entry after a separator.
 * UpdateCaption tests the presets in that same order, and the first checked one supplies the
 * caption and image. If none is checked, the button shows the localized custom-scaling text and
 * the CustomScaling image.
 */
using CYMENEX.XtraBars;
using CYMENEX.Utils.Svg;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.UI;

namespace CYMENEX.SyvoRia.Forms.Design
{
    [System.ComponentModel.DXToolboxItem(false)]
    public class PrintPreviewScalingEdit : PrintPreviewPopupEditBase
    {
        protected override string CustomValueImageName
        {
            get { return "CustomScaling"; }
        }


        protected override void PopulatePopupMenu() {
            PopupMenu.BeginUpdate();
            try {
                PopupMenu.AddItem(new PageSetupSetScalingMenuItem(Spreadsheet, SpreadsheetCommandId.PageSetupNoScaling, SheetName));
                PopupMenu.AddItem(new PageSetupSetScalingMenuItem(Spreadsheet, SpreadsheetCommandId.PageSetupFitSheetOnePage, SheetName));
                PopupMenu.AddItem(new PageSetupSetScalingMenuItem(Spreadsheet, SpreadsheetCommandId.PageSetupFitAllColumnsOnePage, SheetName));
                PopupMenu.AddItem(new PageSetupSetScalingMenuItem(Spreadsheet, SpreadsheetCommandId.PageSetupFitAllRowsOnePage, SheetName));
                // Passing this gives the custom entry the button as its IPageSetupFormProvider.
                PopupMenu.AddItem(new PrintPreviewShowCustomScaling(Spreadsheet, SheetName, this)).BeginGroup = true;
            } finally {
                PopupMenu.EndUpdate();
            }
        }


        public override void UpdateCaption()
        {
            if (TryUpdateCaption(SpreadsheetCommandId.PageSetupNoScaling))
                return;
            if (TryUpdateCaption(SpreadsheetCommandId.PageSetupFitSheetOnePage))
                return;
            if (TryUpdateCaption(SpreadsheetCommandId.PageSetupFitAllColumnsOnePage))
                return;
            if (TryUpdateCaption(SpreadsheetCommandId.PageSetupFitAllRowsOnePage))
                return;
            // This is reached only when none of the four presets is checked for the sheet.
            Text = SyvoRiaLocalizer.GetString(SyvoRiaStringId.PrintPreview_ScalingCustom);
            ImageOptions.SvgImage = CustomValueImage;
        }

        /// <summary>
        /// A temporary item is built to read the preset's state; unlike the margins button, its
        /// caption is copied unchanged.
        /// </summary>
        bool TryUpdateCaption(SpreadsheetCommandId commandId) {
            PageSetupSetScalingMenuItem item = new PageSetupSetScalingMenuItem(Spreadsheet, commandId, SheetName);
            if(item.Checked) {
                Text = item.Caption;
                ImageOptions.SvgImage = item.ImageOptions.SvgImage;
                return true;
            }
            return false;
        }
    }
}
