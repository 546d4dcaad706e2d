/*
 * Shows a flyout panel holding one docked InformationPanelControl, which takes its view style,
 * caption and description from an InformationPanelInfo and hides the panel when its close button
 * is clicked. The constructor that takes the info runs InitializeComponent before InitializePanel,
 * because InitializePanel writes into the control that InitializeComponent creates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using NorviVias.Utils.Drawing;
using NorviVias.Utils.Win;
using NorviVias.Utils;
using NorviVias.Utils.Svg;
using NorviVias.Utils.Paint;

namespace CYMENEX.Utils
{
    [ToolboxItem(false)]
    public class InformationPanel : FlyoutPanel
    {
        InformationPanelInfo info;
        InformationPanelControl informationPanelControl;
        public InformationPanel()
        {
            InitializeComponent();
        }
        public InformationPanel(InformationPanelInfo info)
        {
            this.info = info;
            InitializeComponent();
            InitializePanel(info);
        }
        #region Methods

        public void AdjustSize()
        {
            // Only the height follows the control's best size; the width stays as it is.
            Height = informationPanelControl.CalcBestSize().Height;
        }

        private void InitializePanel(InformationPanelInfo info)
        {
            informationPanelControl.ViewStyle = info.ViewStyle;
            informationPanelControl.Caption = info.Caption;
            informationPanelControl.Description = info.Description;
        }

        void OnCloseButtonClick(object sender, EventArgs e)
        {
            // Passes the negation of info.AllowAnimation, so the flag decides how HidePopup closes
            // the panel.
            HidePopup(!info.AllowAnimation);
        }

        protected override FlyoutPanelToolForm CreateToolFormCore(Control owner, FlyoutPanel flyout, FlyoutPanelOptions options)
        {
            // Makes the flyout show in an InformationPanelToolForm instead of the base tool form.
            return new InformationPanelToolForm(owner, flyout, options);
        }
        #endregion
        private void InitializeComponent()
        {
            this.informationPanelControl = new CYMENEX.Utils.InformationPanelControl();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // informationPanelControl
            // 
            this.informationPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.informationPanelControl.Location = new System.Drawing.Point(0, 0);
            this.informationPanelControl.Name = "informationPanelControl";
            this.informationPanelControl.Size = new System.Drawing.Size(468, 270);
            this.informationPanelControl.TabIndex = 0;
            this.informationPanelControl.CloseButtonClick += new System.EventHandler(this.OnCloseButtonClick);
            // 
            // InformationPanel
            // 
            this.Controls.Add(this.informationPanelControl);
            this.Name = "InformationPanel";
            this.Size = new System.Drawing.Size(468, 270);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
