namespace CYMENEX.XtraCharts.Design {
    partial class AnnotationTypesForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            CYMENEX.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new CYMENEX.XtraBars.Ribbon.GalleryItemGroup();
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(AnnotationTypesForm));
            tablePanel1 = new CYMENEX.Utils.Layout.TablePanel();
            galleryControl1 = new CYMENEX.XtraBars.Ribbon.GalleryControl();
            galleryControlClient1 = new CYMENEX.XtraBars.Ribbon.GalleryControlClient();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)tablePanel1).BeginInit();
            ((CYMENEX.Utils.Layout.XtraLayoutPanelBase)tablePanel1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)galleryControl1).BeginInit();
            galleryControl1.SuspendLayout();
            base.SuspendLayout();
            tablePanel1.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] { new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 5F), new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize, 55F), new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize, 50F) });
            tablePanel1.Controls.Add(galleryControl1);
            tablePanel1.Controls.Add(btnOK);
            tablePanel1.Controls.Add(btnCancel);
            resources.ApplyResources(tablePanel1, "tablePanel1");
            tablePanel1.Name = "tablePanel1";
            tablePanel1.Rows.AddRange(new CYMENEX.Utils.Layout.TablePanelRow[] { new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 207F), new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize, 26F) });
            tablePanel1.SetColumn(galleryControl1, 0);
            tablePanel1.SetColumnSpan(galleryControl1, 3);
            galleryControl1.Controls.Add(galleryControlClient1);
            resources.ApplyResources(galleryControl1, "galleryControl1");
            resources.ApplyResources(galleryItemGroup1, "galleryItemGroup1");
            galleryControl1.Gallery.Groups.AddRange(new CYMENEX.XtraBars.Ribbon.GalleryItemGroup[] { galleryItemGroup1 });
            galleryControl1.Gallery.ItemCheckMode = CYMENEX.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio;
            galleryControl1.Gallery.ShowGroupCaption = false;
            galleryControl1.Gallery.ShowItemText = true;
            galleryControl1.Gallery.ShowScrollBar = CYMENEX.XtraBars.Ribbon.Gallery.ShowScrollBar.Auto;
            galleryControl1.Gallery.ItemDoubleClick += GalleryControl1_Gallery_ItemDoubleClick;
            galleryControl1.Name = "galleryControl1";
            tablePanel1.SetRow(galleryControl1, 0);
            galleryControlClient1.GalleryControl = galleryControl1;
            resources.ApplyResources(galleryControlClient1, "galleryControlClient1");
            tablePanel1.SetColumn(btnOK, 1);
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            tablePanel1.SetRow(btnOK, 1);
            btnOK.UseVisualStyleBackColor = true;
            tablePanel1.SetColumn(btnCancel, 2);
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            tablePanel1.SetRow(btnCancel, 1);
            btnCancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.Controls.Add(tablePanel1);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            base.Name = "AnnotationTypesForm";
            ((System.ComponentModel.ISupportInitialize)tablePanel1).EndInit();
            ((CYMENEX.Utils.Layout.XtraLayoutPanelBase)tablePanel1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)galleryControl1).EndInit();
            galleryControl1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private CYMENEX.Utils.Layout.TablePanel tablePanel1;
        private CYMENEX.XtraBars.Ribbon.GalleryControl galleryControl1;
        private CYMENEX.XtraBars.Ribbon.GalleryControlClient galleryControlClient1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
