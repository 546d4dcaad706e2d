/*
 * Lets the user pick an annotation kind, text or image, from a single-choice gallery. The
 * constructor builds the layout and then fills the gallery, checking the first item so that one is
 * always selected. Double-clicking an item checks it and closes the dialog with OK. On any close,
 * the checked item's tag becomes AnnotationKind.
 */
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraBars.Ribbon;
using CYMENEX.XtraBars.Ribbon.Gallery;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraCharts.Design {
    public partial class AnnotationTypesForm : CYMENEX.XtraEditors.XtraForm {
        /// <summary>
        /// Set only while the form closes, so read it after the dialog returns.
        /// </summary>
        public CYMENEX.XtraCharts.Native.AnnotationKind AnnotationKind { get; private set; }

        public AnnotationTypesForm() {
            InitializeComponent();
            Initialize();
        }

        private void Initialize() {
            GalleryItemGroup group = galleryControl1.Gallery.Groups[0];
            AddItem(new TextAnnotationKind(), group);
            AddItem(new ImageAnnotationKind(), group);
            group.Items[0].Checked = true;
            galleryControl1.Gallery.ImageSize = new Size(127, 110);
        }

        private void AddItem(AnnotationKind annotationKind, GalleryItemGroup group) {
            GalleryItem item = new GalleryItem(null, annotationKind.GetStringID(), "");
            // OnClosing casts this tag back to the selected kind.
            item.Tag = annotationKind;
            item.ImageOptions.SvgImage = annotationKind.GetImage();
            group.Items.Add(item);
        }

        private void GalleryControl1_Gallery_ItemDoubleClick(object sender, GalleryItemClickEventArgs e) {
            // Checks the clicked item first, because OnClosing reads the checked item, not the
            // clicked one.
            galleryControl1.Gallery.SetItemCheck(e.Item, true);
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnClosing(CancelEventArgs e) {
            AnnotationKind = (AnnotationKind)galleryControl1.Gallery.GetCheckedItem().Tag;
            base.OnClosing(e);
        }
    }
}
