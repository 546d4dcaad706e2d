/*
 * Base types that bind the shared command-based bar, ribbon page and ribbon group classes to
 * PdfViewer and PdfViewerCommandId. Captions come from XtraPdfViewerLocalizer each time
 * DefaultText is read, so they follow the current localization.
 */
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Ribbon;
using CYMENEX.XtraPdfViewer.Commands;
using CYMENEX.XtraPdfViewer.Localization;

namespace CYMENEX.XtraPdfViewer.Bars {
    public class PdfCommentRibbonPage : ControlCommandBasedRibbonPage {
        public override string DefaultText { get { return XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.CommentBarCaption); } }
    }

    public class PdfFormDataRibbonPage : ControlCommandBasedRibbonPage {
        public override string DefaultText { get { return XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.FormDataBarCaption); } }
    }

    public abstract class PdfRibbonPageGroup : ControlCommandBasedRibbonPageGroup<PdfViewer, PdfViewerCommandId> {
        /// <summary>
        /// Groups fall back to the None command id when no command is assigned.
        /// </summary>
        protected override PdfViewerCommandId EmptyCommandId { get { return PdfViewerCommandId.None; } }
    }

    public class PdfCommandBar : ControlCommandBasedBar<PdfViewer, PdfViewerCommandId> {
        public override string DefaultText { get { return XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.BarCaption); } }
    }

    public abstract class PdfBarButtonItem : ControlCommandBarButtonItem<PdfViewer, PdfViewerCommandId> {
        /// <summary>
        /// By default, items are not added to the quick access toolbar; subclasses may override
        /// this to return true.
        /// </summary>
        public virtual bool AddToQuickAccess { get { return false; } }
    }

    /// <summary>
    /// This page uses the same BarCaption string as PdfCommandBar.
    /// </summary>
    public class PdfRibbonPage : ControlCommandBasedRibbonPage {
        public override string DefaultText { get { return XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.BarCaption); } }
    }
}
