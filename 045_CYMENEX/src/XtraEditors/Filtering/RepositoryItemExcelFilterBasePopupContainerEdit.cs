/*
 * Abstract repository item that builds and owns the popup content of an Excel-style column filter.
 * A subclass calls SetupExcelFilterControl, which creates the provider and column info through
 * abstract factories. It then subscribes to FilterChanged, builds the popup container with the
 * docked filter container and copies its scale factor. Filter changes refresh the button states of
 * the owner editor's popup form. The OK and Clear states, applying and resetting filters and the
 * immediate-update flag all go through the stored provider and column. Dispose unsubscribes, then
 * disposes the container.
 */
namespace CYMENEX.XtraEditors.Filtering
{
    using CYMENEX.LookAndFeel;
    using CYMENEX.Utils.Filtering.Internal;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Filtering.Internal;
    using CYMENEX.XtraEditors.Registrator;
    using CYMENEX.XtraEditors.Repository;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    [ToolboxItem(false)]
    public abstract class RepositoryItemExcelFilterBasePopupContainerEdit : RepositoryItemPopupContainerEdit
    {
        /// <summary>
        /// Owned here: disposed and set to null in Dispose.
        /// </summary>
        private ExcelFilterBaseContainerControl excelFilterContainer;
        /// <summary>
        /// Column info passed to every provider call below.
        /// </summary>
        private CYMENEX.XtraEditors.Filtering.Internal.SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo column;
        /// <summary>
        /// Null until SetupExcelFilterControl runs, and reset to null on Dispose.
        /// </summary>
        protected CYMENEX.XtraEditors.Filtering.Internal.SpecificExcelFilteringUIViewModelProvider provider;

        protected RepositoryItemExcelFilterBasePopupContainerEdit(UserLookAndFeel ownerLookAndFeel)
        {
            // When ownerLookAndFeel is null, the default look and feel is kept.
            if (ownerLookAndFeel != null)
            {
                this.LookAndFeel.Assign(ownerLookAndFeel);
            }
        }

        protected abstract CYMENEX.XtraEditors.Filtering.Internal.SpecificExcelFilteringUIViewModelProvider CreateProvider();
        protected abstract CYMENEX.XtraEditors.Filtering.Internal.SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo CreateFilterColumnInfo();
        protected abstract CYMENEX.XtraEditors.Filtering.ExcelFilterBaseContainerControl CreateContainerControl();

        protected override void Dispose(bool disposing)
        {
            // Must run while provider is still set, otherwise the handler would stay attached;
            // provider is cleared only after base.Dispose.
            UnsubscribeFilterChanged();

            if (excelFilterContainer != null)
            {
                excelFilterContainer.Dispose();
            }
            excelFilterContainer = null;

            base.Dispose(disposing);
            provider = null;
        }

        protected internal ExcelFilterBaseContainerControl FilterContainer =>
            this.excelFilterContainer;

        protected ExcelFilterBasePopupContainerEdit OwnerEdit =>
            (base.OwnerEdit as ExcelFilterBasePopupContainerEdit);

        public override BaseEdit CreateEditor() => 
            new ExcelFilterBasePopupContainerEdit();

        public override Size PopupFormSize
        {
            get
            {
                // The size lives in the property store under its own key; if it was never set, it
                // reads as Size.Empty.
                object tmp = base.PropertyStore["ExcelFilterPopupSize"];
                if (tmp == null) return Size.Empty;
                return (Size)tmp;
            }
            set
            {
                base.PropertyStore["ExcelFilterPopupSize"] = value;
            }
        }

        protected void SetupExcelFilterControl()
        {
            // Order matters: the provider must exist before subscribing, because the subscription
            // is skipped while it is null. The container must exist before ScalePopupControl reads
            // its scale helper.
            provider = CreateProvider();
            column = CreateFilterColumnInfo();
            SubscribeFilterChanged();
            CreateExcelFilterControl();
            ScalePopupControl();
        }

        protected void SubscribeFilterChanged()
        {
            // Before setup this does nothing, because provider is still null.
            if (provider != null)
            {
                provider.FilterChanged += Provider_FilterChanged;
            }
        }

        protected void UnsubscribeFilterChanged()
        {
            if (provider != null)
            {
                provider.FilterChanged -= Provider_FilterChanged;
            }
        }

        private void Provider_FilterChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        private void UpdateButtonStates()
        {
            // Does nothing when no editor is attached or its popup form is not created.
            if (OwnerEdit != null && OwnerEdit.PopupForm != null)
            {
                OwnerEdit.PopupForm.UpdateButtonStates();
            }
        }

        protected virtual void CreateExcelFilterControl()
        {
            // The popup control is created first so that the filled filter container can be added
            // to it.
            this.PopupControl = CreatePopupContainerControl();
            this.excelFilterContainer = CreateContainerControl();
            ((Control)this.FilterContainer).Dock = DockStyle.Fill;
            ((Control)this.PopupControl).Controls.Add((Control)this.FilterContainer);
            // Keeps the popup at least 256 by 280.
            this.PopupFormMinSize = new Size(256, 280);
        }

        protected virtual CYMENEX.XtraEditors.PopupContainerControl CreatePopupContainerControl()
        {
            return new CYMENEX.XtraEditors.PopupContainerControl();
        }

        protected virtual void ScalePopupControl()
        {
            // Requires the container, so this runs only after CreateExcelFilterControl.
            ScaleFactor = FilterContainer.ScaleHelper.ScaleFactor;
        }

        internal void ClearFilters()
        {
            // Resets only while the owner editor has a popup form and the container exists.
            if (OwnerEdit != null && OwnerEdit.PopupForm != null)
            {
                if (this.FilterContainer != null)
                {
                    this.FilterContainer.ResetFilters(column);
                }
            }
        }

        internal bool IsOkButtonEnabled
        {
            get
            {
                // OK is enabled when the provider holds a pending filter for this column; this
                // needs provider, which SetupExcelFilterControl sets.
                return this.provider.HasDelayedFilter(column);
            }
        }

        internal bool IsClearButtonEnabled
        {
            get
            {
                // Clear is enabled when the column already has a filter.
                return this.provider.HasFilter(column);
            }
        }

        internal void ApplyFilter()
        {
            // Commits the pending filter for this column.
            this.provider.ApplyDelayedFilter(column);
        }

        internal bool UpdateImmediately
        {
            // Lets the provider decide whether edits apply at once rather than waiting for OK.
            get { return provider.ShouldUpdateImmediately(column); }
        }

        /// <summary>
        /// Set from the filter container's scale helper in ScalePopupControl.
        /// </summary>
        internal SizeF ScaleFactor { get; set; }
    }
}
