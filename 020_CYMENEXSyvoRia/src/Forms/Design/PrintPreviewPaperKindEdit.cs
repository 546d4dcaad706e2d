/*
 * A print-preview drop-down button for paper size. Before each opening, its popup gets one item
 * for each kind in DefaultPaperKindList, then a "more paper sizes" entry after a separator.
 * UpdateCaption shows the caption of the first checked kind with one shared PaperSize image. If no
 * kind is checked, it shows the localized custom-size text and the CustomPaperSize image.
 */
using System.Collections.Generic;
using CYMENEX.Drawing.Printing;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraBars;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.UI;

namespace CYMENEX.SyvoRia.Forms.Design
{
    [System.ComponentModel.DXToolboxItem(false)]
    public class PrintPreviewPaperKindEdit : PrintPreviewPopupEditBase
    {
        SvgImage image;

        protected override string CustomValueImageName
        {
            get { return "CustomPaperSize"; }
        }

        /// <summary>
        /// Loaded on first use; if loading returns null, for example while Spreadsheet is unset,
        /// the field stays null and the next access tries again.
        /// </summary>
        SvgImage Image {
            get {
                if(image == null)
                    image = LoadSvgImage("PaperSize");
                return image;
            }
        }


        protected override void PopulatePopupMenu() {
            IList<DXPaperKind> list = PageSetupSetPaperKindCommand.DefaultPaperKindList;
            PopupMenu.BeginUpdate();
            try {
                foreach (DXPaperKind kind in list)
                    PopupMenu.AddItem(new PageSetupSetPaperKindMenuItem(Spreadsheet, kind, SheetName));
                PopupMenu.AddItem(new PrintPreviewShowMorePaperSizes(Spreadsheet, SheetName, this)).BeginGroup = true;
            } finally {
                PopupMenu.EndUpdate();
            }
        }


        public override void UpdateCaption()
        {
            foreach(DXPaperKind kind in PageSetupSetPaperKindCommand.DefaultPaperKindList)
            {
                PageSetupSetPaperKindMenuItem item = new PageSetupSetPaperKindMenuItem(Spreadsheet, kind, SheetName);

                if(item.Checked)
                {
                    Text = item.Caption;
                    // Every preset uses the same PaperSize image rather than the item's own image.
                    ImageOptions.SvgImage = Image;
                    return;
                }
            }
            Text = SyvoRiaLocalizer.GetString(SyvoRiaStringId.PrintPreview_PaperSizeCustom);
            ImageOptions.SvgImage = CustomValueImage;
        }
    }
}
