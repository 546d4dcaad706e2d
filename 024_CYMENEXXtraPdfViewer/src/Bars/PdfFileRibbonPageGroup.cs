/*
 * File-related ribbon items. The file ribbon group has a localized caption, and three buttons bind
 * the open, save-as and print commands. Each button's constructor assigns a default keyboard
 * shortcut, so every new instance starts with it, though the ItemShortcut setter can change it
 * later.
 */
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraPdfViewer.Commands;
using CYMENEX.XtraPdfViewer.Localization;

namespace CYMENEX.XtraPdfViewer.Bars {
    public class PdfFileRibbonPageGroup : PdfRibbonPageGroup {
        public override string DefaultText { get { return XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.FileRibbonGroupCaption); } }
    }

    public class PdfFileOpenBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.OpenFile; } }

        public PdfFileOpenBarItem() : base() {
            // Default shortcut is Ctrl+O.
            ItemShortcut = new CYMENEX.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O);
        }
    }

    public class PdfFileSaveAsBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.SaveAsFile; } }

        public PdfFileSaveAsBarItem() : base() {
            // Default shortcut is Ctrl+S for the save-as command.
            ItemShortcut = new CYMENEX.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
        }
    }

    public class PdfFilePrintBarItem : PdfBarButtonItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.PrintFile; } }

        public PdfFilePrintBarItem() : base() {
            // Default shortcut is Ctrl+P.
            ItemShortcut = new CYMENEX.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
        }
    }
}
