/*
 * Defines three command-based toolbar bars for the rich edit control, one each for document views,
 * show options and zoom. They add no behavior of their own: each constructor passes straight to
 * the base bar, and each class only overrides its default caption.
 */
using CYMENEX.XtraBars.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.UI {
    #region DocumentViewsBar
    /// <summary>
    /// The caption comes from the extensions localizer, so it follows the current UI culture.
    /// </summary>
    public class DocumentViewsBar : ControlCommandBasedBar<RichEditControl, RichEditCommandId> {
        public DocumentViewsBar() { }
        public DocumentViewsBar(CYMENEX.XtraBars.BarManager manager)
            : base(manager) {
        }
        public DocumentViewsBar(CYMENEX.XtraBars.BarManager manager, string name)
            : base(manager, name) {
        }

        public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.BarDocumentViews); } }
    }
    #endregion

    #region ShowBar
    /// <summary>
    /// Same pattern as DocumentViewsBar; only the localized string id differs.
    /// </summary>
    public class ShowBar : ControlCommandBasedBar<RichEditControl, RichEditCommandId> {
        public ShowBar() { }
        public ShowBar(CYMENEX.XtraBars.BarManager manager)
            : base(manager) {
        }
        public ShowBar(CYMENEX.XtraBars.BarManager manager, string name)
            : base(manager, name) {
        }

        public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.BarShow); } }
    }
    #endregion

    #region ZoomBar
    /// <summary>
    /// Same pattern again, captioned with the zoom string.
    /// </summary>
    public class ZoomBar : ControlCommandBasedBar<RichEditControl, RichEditCommandId> {
        public ZoomBar() { }
        public ZoomBar(CYMENEX.XtraBars.BarManager manager)
            : base(manager) {
        }
        public ZoomBar(CYMENEX.XtraBars.BarManager manager, string name)
            : base(manager, name) {
        }

        public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.BarZoom); } }
    }
    #endregion
}
