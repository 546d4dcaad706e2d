/*
 * A modal picker that shows the series view types from SeriesViewFactory as a single-check gallery
 * of SVG icons with captions, and reports the chosen caption through EditValue. Initialize fills
 * the gallery's only group and pre-checks the choice made last in any instance. Double-clicking an
 * item, or pressing OK, copies the checked caption into EditValue and the shared last choice.
 */
namespace CYMENEX.XtraCharts.Design {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.XtraBars;
    using CYMENEX.XtraBars.Ribbon;
    using CYMENEX.XtraBars.Ribbon.Gallery;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Layout;
    using CYMENEX.Utils.Svg;
    using CYMENEX.XtraEditors;

    public class ViewTypesForm : XtraForm {
        /// <summary>
        /// Static, so every new dialog opens with the previous pick checked.
        /// </summary>
        static string lastSelectedItem = "";
        string editValue;

        /// <devdoc>
        ///    Required designer variable.
        /// </devdoc>
        System.ComponentModel.IContainer components = null;

        public string EditValue {
            get {
                return editValue;
            }
            set {
                editValue = value;
                // Checks only items whose caption equals value, so an unmatched value leaves the
                // gallery with nothing checked.
                foreach(GalleryItem item in galleryControl1.Gallery.Groups[0].Items)
                    item.Checked = (item.Caption == value);
            }
        }

        public ViewTypesForm() {
            InitializeComponent();
            Initialize();
            // Runs after the designer has set the width to 77, scaling it for DPI: a factor of 1.5
            // gives 115.5, which the cast truncates to 115.
            galleryControl1.Gallery.MaxItemWidth =
                (int)(galleryControl1.Gallery.MaxItemWidth * galleryControl1.ScaleFactor.Width);
        }

        protected virtual void Initialize() {
            GalleryItemGroup group = galleryControl1.Gallery.Groups[0];
            SvgImage[] images = SeriesViewFactory.SeriesViewSvgImages;
            string[] values = SeriesViewFactory.StringIDs;
            // Indexes values with the image index, so StringIDs must be at least as long as
            // SeriesViewSvgImages.
            for(int i = 0; i < images.Length; i++) {
                GalleryItem item = new GalleryItem((Image)null, values[i], "");
                item.ImageOptions.SvgImage = images[i];
                group.Items.Add(item);
                if(values[i] == lastSelectedItem)
                    item.Checked = true;
            }
        }

        protected virtual void GalleryControl1_Gallery_ItemDoubleClick(object sender, GalleryItemClickEventArgs e) {
            // Checks the double-clicked item first, because UpdateEditValue reads only the checked
            // item.
            galleryControl1.Gallery.SetItemCheck(e.Item, true);
            UpdateEditValue();
            DialogResult = DialogResult.OK;
            this.Close();
        }

        protected virtual void UpdateEditValue() {
            GalleryItem item = galleryControl1.Gallery.GetCheckedItem();
            // With nothing checked, EditValue and the last choice keep their old values.
            if(item != null) {
                EditValue = item.Caption;
                lastSelectedItem = item.Caption;
            }
        }

        /// <summary>
        /// The button's DialogResult of OK closes the form, so this handler only records the
        /// choice.
        /// </summary>
        private void BtnOk_Click(object sender, System.EventArgs e) {
            UpdateEditValue();
        }

        /// <devdoc>
        ///    Clean up any resources being used.
        /// </devdoc>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <devdoc>
        ///    Required method for Designer support - do not modify
        ///    the contents of this method with the code editor.
        /// </devdoc>
        private void InitializeComponent() {
            CYMENEX.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new CYMENEX.XtraBars.Ribbon.GalleryItemGroup();
            System.ComponentModel.ComponentResourceManager resources = global::CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ViewTypesForm));
            this.tablePanel1 = new CYMENEX.Utils.Layout.TablePanel();
            this.searchControl1 = new CYMENEX.XtraEditors.SearchControl();
            this.galleryControl1 = new CYMENEX.XtraBars.Ribbon.GalleryControl();
            this.galleryControlClient1 = new CYMENEX.XtraBars.Ribbon.GalleryControlClient();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.galleryControl1)).BeginInit();
            this.galleryControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablePanel1
            // 
            this.tablePanel1.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 5F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 55F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 50F)});
            this.tablePanel1.Controls.Add(this.searchControl1);
            this.tablePanel1.Controls.Add(this.galleryControl1);
            this.tablePanel1.Controls.Add(this.btnCancel);
            this.tablePanel1.Controls.Add(this.btnOk);
            resources.ApplyResources(this.tablePanel1, "tablePanel1");
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.Rows.AddRange(new CYMENEX.Utils.Layout.TablePanelRow[] {
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 38F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 336F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            // 
            // searchControl1
            // 
            this.searchControl1.Client = this.galleryControl1.Gallery;
            this.tablePanel1.SetColumn(this.searchControl1, 0);
            this.tablePanel1.SetColumnSpan(this.searchControl1, 3);
            resources.ApplyResources(this.searchControl1, "searchControl1");
            this.searchControl1.Name = "searchControl1";
            this.searchControl1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Repository.ClearButton(),
            new CYMENEX.XtraEditors.Repository.SearchButton()});
            this.searchControl1.Properties.Client = this.galleryControl1.Gallery;
            this.searchControl1.Properties.NullValuePrompt = resources.GetString("searchControl1.Properties.NullValuePrompt");
            this.tablePanel1.SetRow(this.searchControl1, 0);
            // 
            // galleryControl1
            // 
            this.tablePanel1.SetColumn(this.galleryControl1, 0);
            this.tablePanel1.SetColumnSpan(this.galleryControl1, 3);
            this.galleryControl1.Controls.Add(this.galleryControlClient1);
            resources.ApplyResources(this.galleryControl1, "galleryControl1");
            resources.ApplyResources(galleryItemGroup1, "galleryItemGroup1");
            this.galleryControl1.Gallery.Groups.AddRange(new CYMENEX.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
            this.galleryControl1.Gallery.ImageSize = new System.Drawing.Size(32, 32);
            this.galleryControl1.Gallery.ItemCheckMode = CYMENEX.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleCheck;
            this.galleryControl1.Gallery.MaxItemWidth = 77;
            this.galleryControl1.Gallery.ShowGroupCaption = false;
            this.galleryControl1.Gallery.ShowItemText = true;
            this.galleryControl1.Gallery.ItemDoubleClick += new CYMENEX.XtraBars.Ribbon.GalleryItemClickEventHandler(this.GalleryControl1_Gallery_ItemDoubleClick);
            this.galleryControl1.Name = "galleryControl1";
            this.tablePanel1.SetRow(this.galleryControl1, 1);
            // 
            // galleryControlClient1
            // 
            this.galleryControlClient1.GalleryControl = this.galleryControl1;
            resources.ApplyResources(this.galleryControlClient1, "galleryControlClient1");
            // 
            // btnCancel
            // 
            this.tablePanel1.SetColumn(this.btnCancel, 2);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.tablePanel1.SetRow(this.btnCancel, 2);
            // 
            // btnOk
            // 
            this.tablePanel1.SetColumn(this.btnOk, 1);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.tablePanel1.SetRow(this.btnOk, 2);
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // ViewTypesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ViewTypesForm";
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.galleryControl1)).EndInit();
            this.galleryControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private CYMENEX.Utils.Layout.TablePanel tablePanel1;
        private CYMENEX.XtraEditors.SearchControl searchControl1;
        protected CYMENEX.XtraBars.Ribbon.GalleryControl galleryControl1;
        protected CYMENEX.XtraBars.Ribbon.GalleryControlClient galleryControlClient1;
        private CYMENEX.XtraEditors.SimpleButton btnCancel;
        private CYMENEX.XtraEditors.SimpleButton btnOk;

        #endregion
    }
}
