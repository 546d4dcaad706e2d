/*
 * Defines a View ribbon page and three page groups for document views, show options and zoom. Each
 * class only supplies a localized default caption. The page also overrides page creation so that
 * new pages are ViewRibbonPage instances.
 */
using CYMENEX.XtraBars.Commands.Ribbon;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.UI {
    #region ViewRibbonPage
    public class ViewRibbonPage : ControlCommandBasedRibbonPage {
        public ViewRibbonPage() { }
        public ViewRibbonPage(string text)
            : base(text) {
        }

        /// <summary>
        /// The caption is looked up from the extensions localizer each time the property is read.
        /// </summary>
        public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.TabView); } }

        /// <summary>
        /// Returns a ViewRibbonPage rather than a plain RibbonPage, so a page built this way keeps
        /// this caption.
        /// </summary>
        protected override CYMENEX.XtraBars.Ribbon.RibbonPage CreatePage() {
            return new ViewRibbonPage();
        }
    }
    #endregion

    #region DocumentViewsRibbonPageGroup
    /// <summary>
    /// Uses the same string id as DocumentViewsBar, so the ribbon group and the toolbar share one
    /// caption.
    /// </summary>
    public class DocumentViewsRibbonPageGroup : RichEditControlRibbonPageGroup {
        public DocumentViewsRibbonPageGroup() { }
        public DocumentViewsRibbonPageGroup(string text)
            : base(text) {
        }

        public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.BarDocumentViews); } }
    }
    #endregion

    #region ShowRibbonPageGroup
    /// <summary>
    /// Shares its caption with ShowBar.
    /// </summary>
    public class ShowRibbonPageGroup : RichEditControlRibbonPageGroup {
        public ShowRibbonPageGroup() { }
        public ShowRibbonPageGroup(string text)
            : base(text) {
        }

        public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.BarShow); } }
    }
    #endregion

    #region ZoomRibbonPageGroup
    /// <summary>
    /// Shares its caption with ZoomBar.
    /// </summary>
    public class ZoomRibbonPageGroup : RichEditControlRibbonPageGroup {
        public ZoomRibbonPageGroup() { }
        public ZoomRibbonPageGroup(string text)
            : base(text) {
        }

        public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.BarZoom); } }
    }
    #endregion
}
