/*
 * Zoom controls for the PDF viewer. The zoom ribbon group has a localized caption, one submenu
 * item opens the exact zoom list, and a set of check items each bind one zoom command. Every class
 * overrides only CommandId. Execution, checked state and UI refresh come from PdfBarCheckItem and
 * the command infrastructure keyed by that id. To add another zoom level or mode, declare a class
 * of the same shape with a new command id.
 */
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraPdfViewer.Commands;
using CYMENEX.XtraPdfViewer.Localization;

namespace CYMENEX.XtraPdfViewer.Bars {
    public class PdfZoomRibbonPageGroup : PdfRibbonPageGroup {
        public override string DefaultText { get { return XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.ZoomRibbonGroupCaption); } }
    }

    /// <summary>
    /// Submenu bound to ShowExactZoomList. It inherits the CaptionInMenu paint style from
    /// PdfBarSubItem.
    /// </summary>
    public class PdfExactZoomListBarSubItem : PdfBarSubItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.ShowExactZoomList; } }
    }

    /// <summary>
    /// Each check item from here through Zoom500 binds the fixed-level zoom command whose id
    /// matches the class name. The command determines whether the item appears checked.
    /// </summary>
    public class PdfZoom10CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom10; } }
    }

    public class PdfZoom25CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom25; } }
    }
    
    public class PdfZoom50CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom50; } }
    }

    public class PdfZoom75CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom75; } }
    }

    public class PdfZoom100CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom100; } }
    }

    public class PdfZoom125CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom125; } }
    }

    public class PdfZoom150CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom150; } }
    }

    public class PdfZoom200CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom200; } }
    }

    public class PdfZoom400CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom400; } }
    }

    public class PdfZoom500CheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.Zoom500; } }
    }

    /// <summary>
    /// From here on, the items select a zoom mode rather than a fixed level.
    /// </summary>
    public class PdfSetActualSizeZoomModeCheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.SetActualSizeZoomMode; } }
    }

    public class PdfSetPageLevelZoomModeCheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.SetPageLevelZoomMode; } }
    }

    public class PdfSetFitWidthZoomModeCheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.SetFitWidthZoomMode; } }
    }

    public class PdfSetFitVisibleZoomModeCheckItem : PdfBarCheckItem {
        protected override PdfViewerCommandId CommandId { get { return PdfViewerCommandId.SetFitVisibleZoomMode; } }
    }
}
