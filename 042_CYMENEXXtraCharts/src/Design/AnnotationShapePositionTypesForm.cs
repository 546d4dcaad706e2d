/*
 * Shows a modal gallery for picking an annotation shape position type, with one image item each
 * for free and relative positions. The constructor builds the designer layout first, then fills
 * the gallery's single group, so that group must already exist. The EditValue setter checks the
 * item whose caption matches the given position's string id. On closing, by any route, EditValue
 * is read back from the checked item's Tag, so the gallery's single-radio check decides the
 * result. Double-clicking an item checks it and closes with OK.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CYMENEX.Skins;
using CYMENEX.XtraBars.Ribbon;
using CYMENEX.XtraBars.Ribbon.Gallery;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.Design {
    public class AnnotationShapePositionTypesForm : XtraForm {
        AnnotationShapePosition currentPosition;
        CYMENEX.Utils.Layout.TablePanel tablePanel1;
        CYMENEX.XtraEditors.SimpleButton btnOk;
        CYMENEX.XtraEditors.SimpleButton btnCancel;
        CYMENEX.XtraBars.Ribbon.GalleryControl galleryControl1;
        CYMENEX.XtraBars.Ribbon.GalleryControlClient galleryControlClient1;
        System.ComponentModel.IContainer components;
        public AnnotationShapePosition EditValue {
            get { return currentPosition; }
            set {
                currentPosition = value;
                // Items are matched by caption text rather than by Tag, so this depends on AddItem
                // building the caption from the same string id.
                foreach (GalleryItem item in galleryControl1.Gallery.Groups[0].Items) {
                    item.Checked = item.Caption == StringResourcesUtils.GetStringId(currentPosition);
                }
            }
        }
        public AnnotationShapePositionTypesForm() {
            InitializeComponent();
            Initialize();
        }
        static void AddItem(AnnotationShapePosition position, GalleryItemGroup group) {
            GalleryItem item = new GalleryItem(ImageResourcesUtils.GetImageFromResources(position),
                StringResourcesUtils.GetStringId(position), "");
            // The position instance kept here is what OnClosing returns through EditValue.
            item.Tag = position;
            group.Items.Add(item);
        }
        void Initialize() {
            GalleryItemGroup group = galleryControl1.Gallery.Groups[0];
            AddItem(new FreePosition(), group);
            AddItem(new RelativePosition(), group);
            // Checking the first item by default means a checked item exists even if EditValue is
            // never set before closing.
            group.Items[0].Checked = true;
            galleryControl1.Gallery.ImageSize = new Size(200, 161);
        }
        void GalleryControl1_Gallery_ItemDoubleClick(object sender, GalleryItemClickEventArgs e) {
            // The item is checked before closing so that OnClosing reads back the double-clicked
            // item.
            galleryControl1.Gallery.SetItemCheck(e.Item, true);
            DialogResult = DialogResult.OK;
            Close();
        }
        protected override void OnClosing(CancelEventArgs e) {
            // This runs for OK and Cancel alike, so EditValue always reflects the checked item,
            // and callers must look at DialogResult to tell whether the choice was confirmed.
            EditValue = (AnnotationShapePosition)galleryControl1.Gallery.GetCheckedItem().Tag;
            base.OnClosing (e);
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            CYMENEX.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new CYMENEX.XtraBars.Ribbon.GalleryItemGroup();
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(AnnotationShapePositionTypesForm));
            this.tablePanel1 = new CYMENEX.Utils.Layout.TablePanel();
            this.galleryControl1 = new CYMENEX.XtraBars.Ribbon.GalleryControl();
            this.galleryControlClient1 = new CYMENEX.XtraBars.Ribbon.GalleryControlClient();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.galleryControl1)).BeginInit();
            this.galleryControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablePanel1
            // 
            this.tablePanel1.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 5F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 59.06F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 45.94F)});
            this.tablePanel1.Controls.Add(this.galleryControl1);
            this.tablePanel1.Controls.Add(this.btnOk);
            this.tablePanel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.tablePanel1, "tablePanel1");
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.Rows.AddRange(new CYMENEX.Utils.Layout.TablePanelRow[] {
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 26F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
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
            this.galleryControl1.Gallery.ItemCheckMode = CYMENEX.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio;
            this.galleryControl1.Gallery.ShowGroupCaption = false;
            this.galleryControl1.Gallery.ShowItemText = true;
            this.galleryControl1.Gallery.ShowScrollBar = CYMENEX.XtraBars.Ribbon.Gallery.ShowScrollBar.Auto;
            this.galleryControl1.Gallery.ItemDoubleClick += new CYMENEX.XtraBars.Ribbon.GalleryItemClickEventHandler(this.GalleryControl1_Gallery_ItemDoubleClick);
            this.galleryControl1.Name = "galleryControl1";
            this.tablePanel1.SetRow(this.galleryControl1, 0);
            // 
            // galleryControlClient1
            // 
            this.galleryControlClient1.GalleryControl = this.galleryControl1;
            resources.ApplyResources(this.galleryControlClient1, "galleryControlClient1");
            // 
            // btnOk
            // 
            this.tablePanel1.SetColumn(this.btnOk, 1);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.tablePanel1.SetRow(this.btnOk, 1);
            // 
            // btnCancel
            // 
            this.tablePanel1.SetColumn(this.btnCancel, 2);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.tablePanel1.SetRow(this.btnCancel, 1);
            // 
            // AnnotationShapePositionTypesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tablePanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AnnotationShapePositionTypesForm";
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.galleryControl1)).EndInit();
            this.galleryControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
