/*
 * Hosts a scrollable PDF thumbnail panel under a top toolbar that holds a menu item and a zoom
 * track bar. The track bar and the panel's thumbnail height are kept in step in both directions:
 * moving the track bar writes the height into the panel, and setting ThumbnailSize pushes the
 * height back into the track bar. The constructor that takes a viewer runs the parameterless one
 * first, which builds the designer components and wires the track bar. It then links
 * look-and-feel, the bar controller and the panel to that viewer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CYMENEX.Data.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Container;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Designer;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraPdfViewer.Localization;
using CYMENEX.XtraPdfViewer.Native;

namespace CYMENEX.XtraPdfViewer.Controls {
    [DXToolboxItem(false)]
    public class PdfThumbnailsViewerControl : XtraUserControl {
        /// <summary>
        /// Assigned only by the constructor that takes a viewer; UpdateMenuManager reads it, so
        /// that method needs this constructor.
        /// </summary>
        readonly PdfViewer viewer;
        IContainer components;
        PdfThumbnailsScrollableControl contentControl;
        BarManager thumbnailsViewerBarManager;
        Bar thumbnailsViewerBar;
        PdfThumbnailsViewerSubItem thumbnailsViewerMenu;
        BarEditItem thumbnailsViewerZoomTrackBar;
        RepositoryItemZoomTrackBar repositoryItemZoomTrackBar;
        PopupMenu popupMenu;

        public int MinThumbnailSize { get { return contentControl.MinThumbnailSize; } }
        public int MaxThumbnailSize { get { return contentControl.MaxThumbnailSize; } }
        public PopupMenu PopupMenu { get { return popupMenu; } }
        public BarManager ThumbnailsViewerBarManager { get { return thumbnailsViewerBarManager; } }
        public PdfViewer Viewer { get { return viewer; } }

        public System.Collections.Generic.ICollection<int> SelectedPageIndices { get { return contentControl.SelectedPageIndices; } }

        /// <summary>
        /// The getter reads the panel's height; the setter writes the panel first, then copies the
        /// value into the track bar so both show the same size.
        /// </summary>
        public int ThumbnailSize {
            get { return contentControl.ThumbnailHeight; }
            set {
                contentControl.ThumbnailHeight = value;
                OnThumbnailSizeChanged();
            }
        }
        public PdfThumbnailsViewerControl() {
            InitializeComponent();
            this.contentControl.AccessibleName = XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.NavigationPaneThumbnailsPageCaption);
            thumbnailsViewerMenu.ThumbnailsViewerControl = this;
            UpdateTrackBar();
            LookAndFeel.StyleChanged += new EventHandler(OnStyleChanged);
        }

        /// <summary>
        /// Both this control and the inner panel take the viewer's look-and-feel as parent, so both
        /// follow the viewer's skin.
        /// </summary>
        public PdfThumbnailsViewerControl(PdfViewer viewer) : this() {
            this.viewer = viewer;
            UserLookAndFeel view = viewer.LookAndFeel;
            LookAndFeel.ParentLookAndFeel = view;
            contentControl.LookAndFeel.ParentLookAndFeel = view;
            UpdateMenuManager();
            contentControl.SetViewer(viewer);
        }

        public void UpdateMenuManager() {
            thumbnailsViewerBarManager.Controller = BarAndDockingController.GetController(viewer.MenuManager, viewer);
        }
        /// <summary>
        /// The range comes from the panel's own limits, and the steps of 150 and 50 are in the same
        /// units as the thumbnail height. The handler is attached before EditValue is seeded, so
        /// the seed also passes through OnZoomTrackBarEditValueChanged, which writes the unchanged
        /// height back to the panel.
        /// </summary>
        public void UpdateTrackBar() {
            thumbnailsViewerZoomTrackBar.EditValueChanged += OnZoomTrackBarEditValueChanged;
            repositoryItemZoomTrackBar.Maximum = MaxThumbnailSize;
            repositoryItemZoomTrackBar.Minimum = MinThumbnailSize;
            repositoryItemZoomTrackBar.LargeChange = 150;
            repositoryItemZoomTrackBar.SmallChange = 50;
            thumbnailsViewerZoomTrackBar.EditValue = contentControl.ThumbnailHeight;
        }
        public void OnThumbnailSizeChanged() {
            thumbnailsViewerZoomTrackBar.EditValue = ThumbnailSize;
        }

        public void InvalidateContent() {
            contentControl.InvalidateContent();
        }
        public void InvalidatePage(int pageIndex) {
            contentControl.InvalidatePage(pageIndex);
        }

        /// <summary>
        /// The menu image is set here, after the window handle exists, rather than in the
        /// constructor.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            PdfViewerImageHelpers.UpdateBarItemImage(thumbnailsViewerMenu, "Menu");
        }
        /// <summary>
        /// An empty colour falls back to the look-and-feel's version of the system control colour.
        /// </summary>
        protected override Color GetBackColor(Color color, Color defColor) {
            return color == Color.Empty ? LookAndFeelHelper.GetSystemColorEx(LookAndFeel, SystemColors.Control) : color;
        }

        /// <summary>
        /// The cast expects EditValue to hold a boxed int, as written by UpdateTrackBar and
        /// OnThumbnailSizeChanged.
        /// </summary>
        void OnZoomTrackBarEditValueChanged(object sender, EventArgs e) {
            contentControl.ThumbnailHeight = (int)thumbnailsViewerZoomTrackBar.EditValue;
        }
        /// <summary>
        /// The track bar is hidden when touch UI mode is on and shown otherwise, and this is
        /// rechecked on every style change.
        /// </summary>
        void OnStyleChanged(object sender, EventArgs e) {
            thumbnailsViewerZoomTrackBar.Visibility = WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? BarItemVisibility.Never : BarItemVisibility.Always;
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                if (components != null)
                    components.Dispose();
                 // This detaches the handler that UpdateTrackBar attached, so the track bar no
                 // longer calls back into this control.
                 thumbnailsViewerZoomTrackBar.EditValueChanged -= OnZoomTrackBarEditValueChanged;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            components = new Container();
            ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(PdfThumbnailsViewerControl));
            contentControl = new PdfThumbnailsScrollableControl();
            thumbnailsViewerBarManager = new BarManager(components);
            thumbnailsViewerBar = new Bar();
            thumbnailsViewerMenu = new PdfThumbnailsViewerSubItem();
            thumbnailsViewerZoomTrackBar = new BarEditItem();
            repositoryItemZoomTrackBar = new RepositoryItemZoomTrackBar();
            popupMenu = new PopupMenu(components);
            ((ISupportInitialize)(thumbnailsViewerBarManager)).BeginInit();
            ((ISupportInitialize)(repositoryItemZoomTrackBar)).BeginInit();
            ((ISupportInitialize)(popupMenu)).BeginInit();
            SuspendLayout();
            resources.ApplyResources(contentControl, "contentControl");
            contentControl.Name = "contentControl";
            thumbnailsViewerBarManager.AllowShowToolbarsPopup = false;
            thumbnailsViewerBarManager.Bars.AddRange(new Bar[] { thumbnailsViewerBar });
            thumbnailsViewerBarManager.Form = this;
            thumbnailsViewerBarManager.Items.AddRange(new BarItem[] { thumbnailsViewerMenu, thumbnailsViewerZoomTrackBar });
            thumbnailsViewerBarManager.MaxItemId = 4;
            thumbnailsViewerBarManager.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemZoomTrackBar });
            thumbnailsViewerBar.BarName = "Tools";
            thumbnailsViewerBar.CanDockStyle = BarCanDockStyle.Top;
            thumbnailsViewerBar.DockCol = 0;
            thumbnailsViewerBar.DockRow = 0;
            thumbnailsViewerBar.DockStyle = BarDockStyle.Top;
            thumbnailsViewerBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(thumbnailsViewerMenu), new LinkPersistInfo(BarLinkUserDefines.Width, thumbnailsViewerZoomTrackBar, "", false, true, true, 193) });
            thumbnailsViewerBar.OptionsBar.AllowQuickCustomization = false;
            thumbnailsViewerBar.OptionsBar.DrawBorder = false;
            thumbnailsViewerBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(thumbnailsViewerBar, "thumbnailsViewerBar");
            thumbnailsViewerMenu.AllowRightClickInMenu = false;
            resources.ApplyResources(thumbnailsViewerMenu, "thumbnailsViewerMenu");
            thumbnailsViewerMenu.Id = 0;
            thumbnailsViewerMenu.Name = "thumbnailsViewerMenu";
            thumbnailsViewerMenu.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            thumbnailsViewerZoomTrackBar.Alignment = BarItemLinkAlignment.Right;
            thumbnailsViewerZoomTrackBar.Edit = repositoryItemZoomTrackBar;
            resources.ApplyResources(thumbnailsViewerZoomTrackBar, "thumbnailsViewerZoomTrackBar");
            thumbnailsViewerZoomTrackBar.Id = 3;
            thumbnailsViewerZoomTrackBar.Name = "thumbnailsViewerZoomTrackBar";
            repositoryItemZoomTrackBar.BorderStyle = BorderStyles.NoBorder;
            repositoryItemZoomTrackBar.Name = "repositoryItemZoomTrackBar";
            popupMenu.Manager = thumbnailsViewerBarManager;
            popupMenu.Name = "popupMenu";
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(contentControl);
            Name = "PdfThumbnailsViewerControl";
            ((ISupportInitialize)(thumbnailsViewerBarManager)).EndInit();
            ((ISupportInitialize)(repositoryItemZoomTrackBar)).EndInit();
            ((ISupportInitialize)(popupMenu)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
