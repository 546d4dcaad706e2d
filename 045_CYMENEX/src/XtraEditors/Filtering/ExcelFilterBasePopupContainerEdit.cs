/*
 * Gives the Excel-style filter popup editor access to its filter repository item and popup form.
 * Both properties cast with "as", so they yield null when the underlying objects are other types.
 * It switches off advanced mode, accessibility focus notification on expand or collapse,
 * annotation-attribute validation and delayed adding of the container control.
 */
namespace CYMENEX.XtraEditors.Filtering
{
    using CYMENEX.Utils.Internal;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Popup;
    using System.ComponentModel;
    using System.Drawing;

    [ToolboxItem(false)]
    public class ExcelFilterBasePopupContainerEdit : PopupContainerEdit
    {
        internal RepositoryItemExcelFilterBasePopupContainerEdit Properties =>
            (base.Properties as RepositoryItemExcelFilterBasePopupContainerEdit);

        internal CYMENEX.XtraEditors.Filtering.ExcelFilterPopupContainerForm PopupForm =>
            (base.PopupForm as CYMENEX.XtraEditors.Filtering.ExcelFilterPopupContainerForm);

        protected internal sealed override bool AdvancedMode =>
            false;

        protected sealed override bool NotifyAccessibilityFocusOnExpandCollapse =>
            false;

        protected sealed override bool CanValidateViaAnnotationAttributesCore() => 
            false;

        /// <summary>
        /// Keeps the size computed before the handle existed, so creating the handle never resizes
        /// the popup.
        /// </summary>
        protected override Size CalcPopupFormSizeByPM2AfterCreateHandle(Size calculatedSizeBeforeHandleCreate) => 
            calculatedSizeBeforeHandleCreate;

        /// <summary>
        /// Left empty so the form bounds are not invalidated before the popup is shown.
        /// </summary>
        protected override void InvalidateFormBoundsByPM2BeforeShow(CYMENEX.XtraEditors.Popup.PopupBaseForm form)
        {
        }

        protected internal override bool DelayedAddContainerControl =>
            false;
    }
}
