/*
 * Wraps a ChartImageListBoxInnerControl that fills this panel, and passes item count, selection,
 * initialization and clearing straight through to it. The inner list receives this container in
 * its constructor. The OnApplyChanges event is raised only through RaiseApplyChanges.
 */
using CYMENEX.Utils;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraCharts.Design {
    [ToolboxItem(false)]
    public class ChartImageListBoxContainer : CYMENEX.XtraEditors.PanelControl {
        private System.ComponentModel.IContainer components;
        ChartImageListBoxInnerControl innerList;
        public int ItemCount { 
            get { return innerList.ItemCount; }
        }
        public int SelectedIndex {
            get { return innerList.SelectedIndex; }
            set {
                // When the index is unchanged, the assignment is skipped, so the inner list never
                // receives a redundant set.
                if (value != innerList.SelectedIndex) {
                    innerList.SelectedIndex = value;
                }
            }
        }
        public event System.EventHandler OnApplyChanges;
        public ChartImageListBoxContainer() {
            InitializeComponent();
            // The background takes the skin's Window color, and UseBackColor must be on for that
            // color to be applied.
            innerList.Appearance.BackColor = CYMENEX.Skins.CommonSkins.GetSkin(this.LookAndFeel).Colors["Window"];
            innerList.Appearance.Options.UseBackColor = true;
        }
        public void Initialize(ImageCollection list) {
            innerList.Initialize(list);
        }
        public void RaiseApplyChanges() {
            if (OnApplyChanges != null)
                OnApplyChanges(this, System.EventArgs.Empty);
        }
        public void Clear() {
            innerList.Clear();
            // Update repaints right away, so the cleared state shows without waiting for the next
            // paint.
            innerList.Update();
        }
        protected override void OnGotFocus(System.EventArgs e) {
            // Focus moves to the inner list so that keyboard input reaches it, and the base
            // handler is not called.
            innerList.Focus();
        }
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.innerList = new ChartImageListBoxInnerControl(this);
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            this.innerList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerList.Location = new System.Drawing.Point(2, 2);
            this.innerList.Name = "innerList";
            this.innerList.Size = new System.Drawing.Size(400, 327);
            this.innerList.TabIndex = 0;
            this.Controls.Add(this.innerList);
            this.Size = new System.Drawing.Size(404, 331);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
