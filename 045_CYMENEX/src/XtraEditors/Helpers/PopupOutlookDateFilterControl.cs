/*
 * Hosts the date filter in a popup editor. Cancelling cancels the popup, and applying a filter
 * closes it as a button click. Date and check changes go to the owner after base handling.
 * OwnerEdit is set after construction, and a null owner or editor just skips forwarding.
 */
using System.Collections.Generic;

namespace CYMENEX.XtraEditors.Helpers
{
    public class PopupOutlookDateFilterControl : OutlookDateFilterControl
    {
        private readonly IPopupOutlookDateFilterOwner owner;

        public PopupOutlookDateFilterControl(IPopupOutlookDateFilterOwner owner)
        {
            this.owner = owner;
        }

        public PopupContainerEdit OwnerEdit { get; set; }

        protected override void OnCancelPopup()
        {
            base.OnCancelPopup();

            OwnerEdit?.CancelPopup();
        }

        protected override void OnApplyFilter(DateFilterResult filter)
        {
            base.OnApplyFilter(filter);

            OwnerEdit?.ClosePopup(PopupCloseMode.ButtonClick);
        }

        protected override void OnDateModified()
        {
            base.OnDateModified();
            owner?.OnDateModified();
        }

        protected override void OnCheckedChanged()
        {
            base.OnCheckedChanged();
            owner?.OnCheckedChanged();
        }

        /// <summary>
        /// Replaces list preparation entirely: the base method is not called, and the owner updates
        /// the list.
        /// </summary>
        protected override void RaisePrepareList(List<FilterDateElement> list)
        {
            owner?.RaiseFilterListUpdate(list);
        }
    }
}
