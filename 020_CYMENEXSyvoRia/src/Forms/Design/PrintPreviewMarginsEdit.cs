/*
 * A print-preview drop-down button for page margins. Its popup is refilled before each opening
 * with the Normal, Wide and Narrow preset items and a custom-margins entry. UpdateCaption tests
 * the presets in that order and shows the caption and image of the first one that is checked. If
 * none is checked, the button shows the localized custom-margins text and the CustomMargins image.
 */
using System.Text;
using CYMENEX.Utils.Svg;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.UI;

namespace CYMENEX.SyvoRia.Forms.Design
{
    [System.ComponentModel.DXToolboxItem(false)]
    public class PrintPreviewMarginsEdit : PrintPreviewPopupEditBase
    {
        protected override string CustomValueImageName
        {
            get { return "CustomMargins"; }
        }


        protected override void PopulatePopupMenu() {
            PopupMenu.BeginUpdate();
            try {
                PopupMenu.AddItem(new PageSetupSetMarginsMenuItem(Spreadsheet, SpreadsheetCommandId.PageSetupMarginsNormal, SheetName));
                PopupMenu.AddItem(new PageSetupSetMarginsMenuItem(Spreadsheet, SpreadsheetCommandId.PageSetupMarginsWide, SheetName));
                PopupMenu.AddItem(new PageSetupSetMarginsMenuItem(Spreadsheet, SpreadsheetCommandId.PageSetupMarginsNarrow, SheetName));
                // BeginGroup puts a separator above the custom entry; passing this gives that item
                // the button, which implements IPageSetupFormProvider.
                PopupMenu.AddItem(new PrintPreviewShowCustomMargins(Spreadsheet, SheetName, this)).BeginGroup = true;
            } finally {
                PopupMenu.EndUpdate();
            }
        }


        public override void UpdateCaption()
        {
            if (TryUpdateCaption(SpreadsheetCommandId.PageSetupMarginsNormal))
                return;
            if (TryUpdateCaption(SpreadsheetCommandId.PageSetupMarginsWide))
                return;
            if (TryUpdateCaption(SpreadsheetCommandId.PageSetupMarginsNarrow))
                return;
            Text = SyvoRiaLocalizer.GetString(SyvoRiaStringId.PrintPreview_MarginsCustom);
            ImageOptions.SvgImage = CustomValueImage;

        }

        /// <summary>
        /// A temporary menu item is built only to read Checked, Caption and the image for this
        /// preset on the current sheet.
        /// </summary>
        bool TryUpdateCaption(SpreadsheetCommandId commandId) {
            PageSetupSetMarginsMenuItem item = new PageSetupSetMarginsMenuItem(Spreadsheet, commandId, SheetName);
            if(item.Checked) {
                string caption = item.Caption;
                // The preset caption is split at CRLF; when there are two or more parts, the first
                // becomes "name Margins" and the second, tidied by PatchCaption, becomes the next
                // line with "..." added.
                string[] captionParts = caption.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
                if(captionParts.Length >= 2) {
                    Text = captionParts[0] + " " + SyvoRiaLocalizer.GetString(SyvoRiaStringId.PrintPreview_Margins) + "\r\n" + 
                        PatchCaption(captionParts[1]) + "...";
                } else {
                    // A caption with no line break is shown as it is.
                    Text = caption;
                }
                ImageOptions.SvgImage = item.ImageOptions.SvgImage;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Odd-numbered tabs (the 1st, 3rd and so on) are skipped, and each run of other whitespace
        /// is cut to its first character, so "1   cm" becomes "1 cm".
        /// </summary>
        string PatchCaption(string text) {
            StringBuilder builder = new StringBuilder();
            int tabNumber = 0;
            bool isLastSpace = false;
            foreach(char ch in text) {
                if(ch == '\t') {
                    tabNumber++;
                    if(tabNumber % 2 != 0)
                        continue;
                    builder.Append(ch);
                } else if(char.IsWhiteSpace(ch)) {
                    if(isLastSpace)
                        continue;
                    builder.Append(ch);
                    isLastSpace = true;
                    continue;
                }
                isLastSpace = false;
                builder.Append(ch);
            }
            return builder.ToString();
        }        
    }
}
