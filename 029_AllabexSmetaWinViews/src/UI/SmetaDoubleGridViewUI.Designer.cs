using Infragistics.Win;
using Infragistics.Win.Misc;
using Allabex.Core.Views.Controls;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using System.Drawing;
using System.Windows.Forms;

namespace Allabex.Smeta.WinViews.UI
{
    partial class SmetaDoubleGridViewUI
    {
        private System.ComponentModel.IContainer components = null;

        private UltraButton ubOK;
        private UltraButton ubCancel;
        public KSGrid2 ksGrid2Left;
        public KSPanel panelSelectable;
        private KSPanel ksPanel1;

        private void InitializeComponent()
        {
            this.ubOK = new UltraButton();
            this.ubCancel = new UltraButton();
            this.ksGrid2Left = new KSGrid2();
            this.panelSelectable = new KSPanel();
            this.ksPanel1 = new KSPanel();
            this.panelSelectable.SuspendLayout();
            this.ksPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ubOK
            // 
            this.ubOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ubOK.DialogResult = DialogResult.OK;
            this.ubOK.Location = new Point(491, 7);
            this.ubOK.Margin = new Padding(4);
            this.ubOK.Name = "ubOK";
            this.ubOK.Size = new Size(100, 28);
            this.ubOK.TabIndex = 2;
            this.ubOK.Text = "ОК";
            this.ubOK.UseOsThemes = DefaultableBoolean.True;
            // 
            // ubCancel
            // 
            this.ubCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ubCancel.DialogResult = DialogResult.Cancel;
            this.ubCancel.Location = new Point(599, 7);
            this.ubCancel.Margin = new Padding(4);
            this.ubCancel.Name = "ubCancel";
            this.ubCancel.Size = new Size(100, 28);
            this.ubCancel.TabIndex = 3;
            this.ubCancel.Text = "Отмена";
            this.ubCancel.UseOsThemes = DefaultableBoolean.True;
            // 
            // ksGrid2Left
            // 
            this.ksGrid2Left.AddRowPluginName = null;
            this.ksGrid2Left.AllowEmpty = false;
            this.ksGrid2Left.AltEnterMode = false;
            this.ksGrid2Left.AltVisible = false;
            this.ksGrid2Left.Anchor = KSAnchorStyles.Top | KSAnchorStyles.Left;
            this.ksGrid2Left.BindingPropertyName = null;
            this.ksGrid2Left.DictionaryEnabled = false;
            this.ksGrid2Left.Dock = KSDockStyle.Fill;
            this.ksGrid2Left.DragDropOrderColumn = "orders";
            this.ksGrid2Left.EnableAddRowOnEnter = false;
            this.ksGrid2Left.EnabledGroup = false;
            this.ksGrid2Left.GridSchema = null;
            this.ksGrid2Left.KeyColumn = null;
            this.ksGrid2Left.KSControls = null;
            this.ksGrid2Left.LabelControl = null;
            this.ksGrid2Left.LeftRigthAsTab = false;
            this.ksGrid2Left.Location = new Point(0, 0);
            this.ksGrid2Left.Margin = new Padding(5);
            this.ksGrid2Left.MultiBand = false;
            this.ksGrid2Left.MultiBand_UseMainHeader = false;
            this.ksGrid2Left.Name = "ksGrid2Left";
            this.ksGrid2Left.NeedDictionaryCall = false;
            this.ksGrid2Left.PaintReadOnlyCells = true;
            this.ksGrid2Left.ProfileKey = null;
            this.ksGrid2Left.Schema = null;
            this.ksGrid2Left.SetActiveRowAfterFilter = false;
            this.ksGrid2Left.Size = new Size(709, 348);
            this.ksGrid2Left.SyncFilterWithGroup = true;
            this.ksGrid2Left.TabIndex = 0;
            this.ksGrid2Left.UseDetails = false;
            this.ksGrid2Left.UseMiniToolbar = true;
            // 
            // panelSelectable
            // 
            this.panelSelectable.AutoScroll = false;
            this.panelSelectable.Controls.Add(this.ubCancel);
            this.panelSelectable.Controls.Add(this.ubOK);
            this.panelSelectable.Dock = DockStyle.Bottom;
            this.panelSelectable.Location = new Point(0, 348);
            this.panelSelectable.Margin = new Padding(4);
            this.panelSelectable.Name = "panelSelectable";
            this.panelSelectable.Size = new Size(709, 42);
            this.panelSelectable.TabIndex = 22;
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ksGrid2Left);
            this.ksPanel1.Dock = DockStyle.Fill;
            this.ksPanel1.Location = new Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new Size(709, 348);
            this.ksPanel1.TabIndex = 23;
            // 
            // SmetaDoubleGridViewUI
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(709, 390);
            this.Controls.Add(this.ksPanel1);
            this.Controls.Add(this.panelSelectable);
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "SmetaDoubleGridViewUI";
            this.Text = "SmetaDoubleGridViewUI";
            this.panelSelectable.ResumeLayout(false);
            this.ksPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
