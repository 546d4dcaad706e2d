/*
 * Serves as the base for the print-preview drop-down buttons: a DropDownButton that owns a
 * PopupMenu. Before each opening, the menu takes the button's width and BarManager, its old items
 * are disposed, and the subclass's PopulatePopupMenu fills it again, so the items match the
 * current sheet. Subclasses supply the custom image name and UpdateCaption. The host sets
 * Spreadsheet, SheetName, BarManager and ParentForm, and all of these are read later rather than
 * in the constructor. The button also acts as IPageSetupFormProvider by showing a modal page-setup
 * form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Services;
using CYMENEX.Utils.Svg;
using CYMENEX.SyvoRia.Core;

namespace CYMENEX.SyvoRia.Forms.Design
{
    public abstract class PrintPreviewPopupEditBase : DropDownButton, IPageSetupFormProvider
    {
        PopupMenu popupMenu;
        SvgImage customValueImage;

        protected abstract string CustomValueImageName { get; }
        protected abstract void PopulatePopupMenu();
        public abstract void UpdateCaption();

        public PrintPreviewPopupEditBase()
            : base() {
            Initialize();
        }
        /// <summary>
        /// The image is loaded on first use, so the abstract CustomValueImageName is not read
        /// during construction; a null result is retried on the next access.
        /// </summary>
        protected SvgImage CustomValueImage {
            get {
                if (customValueImage == null)
                    customValueImage = LoadSvgImage(CustomValueImageName);
                return customValueImage;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Form ParentForm { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SpreadsheetControl Spreadsheet { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BarManager BarManager { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SheetName { get; set; }

        protected internal PopupMenu PopupMenu { get { return popupMenu; } }


        protected SvgImage LoadSvgImage(string imageName) {
            // Returns null if Spreadsheet is unset or the service is not registered.
            return Spreadsheet?.GetService< IExternalImageLoadingService>()?.LoadSvgImage(imageName);
        }

        void Initialize() {
            popupMenu = new PopupMenu();
            DropDownControl = popupMenu;
            DropDownArrowStyle = DropDownArrowStyle.Hide;
            Appearance.Options.UseTextOptions = true;
            // Text is aligned to the near side because subclass captions can span two lines.
            Appearance.TextOptions.HAlignment = Utils.HorzAlignment.Near;
            SubscribeEvents();
        }

        void IPageSetupFormProvider.ShowPageSetupForm(PageSetupViewModel viewModel) {
            // The form is disposed once the modal dialog closes.
            using (PageSetupForm frmPageSetup = new PageSetupForm(viewModel))
                SpreadsheetFormHelper.ShowModalForm(frmPageSetup, ParentForm, LookAndFeel, BarManager);
        }

        void SubscribeEvents() {
            this.popupMenu.BeforePopup += OnBeforePopup;
        }

        void UnsubscribeEvents() {
            this.popupMenu.BeforePopup -= OnBeforePopup;
        }

        void OnBeforePopup(object sender, CancelEventArgs e) {
            // Both values are set on every opening, since the width and BarManager can change
            // after construction.
            popupMenu.MinWidth = Width;
            popupMenu.Manager = BarManager;
            DeletePopupItems();
            PopulatePopupMenu();
        }


        protected void DeletePopupItems() {
            BarItemLinkCollection itemLinks = this.PopupMenu.ItemLinks;
            this.PopupMenu.BeginUpdate();
            try {
                // The loop depends on disposing an item removing its link, so the count drops on
                // each pass.
                while (itemLinks.Count > 0)
                    itemLinks[0].Item.Dispose();
            } finally {
                this.PopupMenu.EndUpdate();
            }
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            // Checking for null and then setting the menu to null makes a second dispose skip this
            // cleanup.
            if(disposing && popupMenu != null) {
                UnsubscribeEvents();
                DeletePopupItems();
                popupMenu.Dispose();
                popupMenu = null;
            }
        }
    }
}
