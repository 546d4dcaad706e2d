/*
 * Shows a modal Yes/No security notice with a header, a location label, a read-only file name and
 * a message beside a shield or warning icon. Any null info or null text falls back to a built-in
 * default. ShowDialog and ShowWarning wrap the control in the nested form, show it modally and
 * dispose it once it closes. On load, the form grows its client height by however much the content
 * panel needs beyond its laid-out height, so long texts are not cut off. Both icons are loaded
 * once and cached in static fields that every instance shares.
 */
using CYMENEX.Data.Utils.SafeProcess;
using CYMENEX.Utils;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.UI
{
    [System.ComponentModel.ToolboxItem(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ProcessStartConfirmation : ConfirmationBase
    {
        #region Private Fields

        private static CYMENEX.Utils.Svg.SvgImage shieldCore;
        private const string resourcePath = "CYMENEX.XtraEditors.Images.SVG.";
        private static CYMENEX.Utils.Svg.SvgImage warningCore;
        private System.ComponentModel.IContainer components;
        private TablePanel container;
        private SimpleButton btnYes;
        private SimpleButton btnNo;
        private PictureEdit peShield;
        private TablePanel contentPanel;
        private LabelControl lblHeader;
        private LabelControl lblLocation;
        private LabelControl lblMessage;
        private AutoSizeMemo memoFileName;

        #endregion Private Fields

        #region Protected Constructors

        /// <summary>
        /// The base receives the header, location and file name joined by new lines. With a null
        /// info, each part is empty, which leaves just two line breaks.
        /// </summary>
        protected ProcessStartConfirmation(IConfirmationInfo info): base(string.Concat(info?.Header, Environment.NewLine, info?.Location, Environment.NewLine, info?.FileName))
        {
            this.InitializeComponent(info);
        }

        #endregion Protected Constructors

        #region Protected Properties

        protected virtual CYMENEX.Utils.Svg.SvgImage Shield
        {
            get
            {
                // Loaded on first access and then reused by every instance; subclasses may
                // override the property to return another image.
                if (ProcessStartConfirmation.shieldCore == null)
                {
                    ProcessStartConfirmation.shieldCore = CYMENEX.Utils.ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.XtraEditors.Images.SVG.SecurityNotice.svg", typeof(ProcessStartConfirmation).Assembly);
                }
                return ProcessStartConfirmation.shieldCore;
            }
        }

        protected virtual CYMENEX.Utils.Svg.SvgImage Warning
        {
            get
            {
                if (ProcessStartConfirmation.warningCore == null)
                {
                    // Read from the resources of the assembly that holds MigrationConfirmation,
                    // then cached the same way as Shield.
                    ProcessStartConfirmation.warningCore = CYMENEX.Utils.ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.XtraEditors.Images.SVG.Warning.svg", typeof(MigrationConfirmation).Assembly);
                }
                return ProcessStartConfirmation.warningCore;
            }
        }

        #endregion Protected Properties

        #region Internal Methods

        /// <summary>
        /// Positive when the content wants more height than it was given: a preferred height of 250
        /// against a current 212 yields 38. A negative value makes OnLoad shrink the form.
        /// </summary>
        protected internal int GetAutoSizeGrow()
        {
            return contentPanel.PreferredSize.Height - contentPanel.Height;
        }

        #endregion Internal Methods

        #region Public Methods

        public static DialogResult ShowDialog(IWin32Window owner, IConfirmationInfo info)
        {
            // The using block disposes the form, and with it the hosted control, after the modal
            // loop ends.
            using (ProcessStartConfirmationForm form = new ProcessStartConfirmationForm(info))
            {
                return form.ShowDialog(owner);
            }
        }

        public static DialogResult ShowWarning(IWin32Window owner, WarningArgs args)
        {
            // Because the argument is WarningArgs, InitializeComponent picks the Warning icon
            // instead of the shield.
            using (ProcessStartConfirmationForm form = new ProcessStartConfirmationForm(args))
            {
                return form.ShowDialog(owner);
            }
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // The component container exists only after InitializeComponent has run, hence the
            // null check.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// The outer grid has four columns (icon, content, Yes, No) and three rows. The content
        /// panel spans columns 1 to 3 and rows 0 to 1, so the buttons sit in row 2 beneath it. No
        /// has tab index 0, so it takes focus first. Every BeginInit and SuspendLayout here is
        /// matched by the EndInit and ResumeLayout calls at the end.
        /// </summary>
        private void InitializeComponent(IConfirmationInfo info)
        {
            this.components = new System.ComponentModel.Container();
            this.container = new CYMENEX.Utils.Layout.TablePanel();
            this.contentPanel = new CYMENEX.Utils.Layout.TablePanel();
            this.lblHeader = new CYMENEX.XtraEditors.Controls.LabelControl();
            this.lblLocation = new CYMENEX.XtraEditors.Controls.LabelControl();
            this.memoFileName = new ConfirmationBase.AutoSizeMemo();
            this.lblMessage = new CYMENEX.XtraEditors.Controls.LabelControl();
            this.peShield = new CYMENEX.XtraEditors.Controls.PictureEdit();
            this.btnYes = new CYMENEX.XtraEditors.Controls.SimpleButton();
            this.btnNo = new CYMENEX.XtraEditors.Controls.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.container)).BeginInit();
            this.container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).BeginInit();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peShield.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // container
            // 
            this.container.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Share, 1F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F)});
            this.container.Controls.Add(this.contentPanel);
            this.container.Controls.Add(this.peShield);
            this.container.Controls.Add(this.btnYes);
            this.container.Controls.Add(this.btnNo);
            this.container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.container.Location = new System.Drawing.Point(0, 0);
            this.container.Margin = new System.Windows.Forms.Padding(0);
            this.container.Name = "container";
            this.container.Rows.AddRange(new CYMENEX.Utils.Layout.TablePanelRow[] {
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Share, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F)});
            this.container.Size = new System.Drawing.Size(540, 260);
            this.container.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.container.SetColumn(this.contentPanel, 1);
            this.contentPanel.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Share, 1F)});
            this.container.SetColumnSpan(this.contentPanel, 3);
            this.contentPanel.Controls.Add(this.lblHeader);
            this.contentPanel.Controls.Add(this.lblLocation);
            this.contentPanel.Controls.Add(this.memoFileName);
            this.contentPanel.Controls.Add(this.lblMessage);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(144, 0);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(24, 0, 32, 0);
            this.contentPanel.Name = "contentPanel";
            this.container.SetRow(this.contentPanel, 0);
            this.contentPanel.Rows.AddRange(new CYMENEX.Utils.Layout.TablePanelRow[] {
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Share, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Percent, 26F)});
            this.container.SetRowSpan(this.contentPanel, 2);
            this.contentPanel.Size = new System.Drawing.Size(364, 212);
            this.contentPanel.TabIndex = 3;
            // 
            // lblHeader
            // 
            this.lblHeader.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lblHeader.Appearance.Options.UseFont = true;
            this.lblHeader.AutoSizeMode = CYMENEX.XtraEditors.Controls.LabelAutoSizeMode.Vertical;
            this.contentPanel.SetColumn(this.lblHeader, 0);
            this.lblHeader.Location = new System.Drawing.Point(0, 24);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(0, 24, 0, 20);
            this.lblHeader.Name = "lblHeader";
            this.contentPanel.SetRow(this.lblHeader, 0);
            this.lblHeader.Size = new System.Drawing.Size(364, 13);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = info?.Header ?? "A potential security concern has been identified.";
            // 
            // lblLocation
            // 
            this.lblLocation.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lblLocation.Appearance.Options.UseFont = true;
            this.lblLocation.AutoSizeMode = CYMENEX.XtraEditors.Controls.LabelAutoSizeMode.Vertical;
            this.contentPanel.SetColumn(this.lblLocation, 0);
            this.lblLocation.Location = new System.Drawing.Point(0, 60);
            this.lblLocation.Margin = new System.Windows.Forms.Padding(0);
            this.lblLocation.Name = "lblLocation";
            this.contentPanel.SetRow(this.lblLocation, 1);
            this.lblLocation.Size = new System.Drawing.Size(364, 13);
            this.lblLocation.TabIndex = 1;
            this.lblLocation.Text = info?.Location ?? "This location can be unsafe:";
            // 
            // memoFileName
            // 
            this.contentPanel.SetColumn(this.memoFileName, 0);
            this.memoFileName.EditValue = info?.FileName;
            this.memoFileName.Dock = System.Windows.Forms.DockStyle.Top;
            this.memoFileName.Location = new System.Drawing.Point(0, 77);
            this.memoFileName.Margin = new System.Windows.Forms.Padding(0);
            this.memoFileName.Name = "memoFileName";
            this.memoFileName.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.memoFileName.Properties.ReadOnly = true;
            this.memoFileName.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.contentPanel.SetRow(this.memoFileName, 2);
            this.memoFileName.Size = new System.Drawing.Size(364, 16);
            this.memoFileName.TabIndex = 2;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSizeMode = CYMENEX.XtraEditors.Controls.LabelAutoSizeMode.Vertical;
            this.contentPanel.SetColumn(this.lblMessage, 0);
            this.lblMessage.Location = new System.Drawing.Point(0, 117);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.lblMessage.Name = "lblMessage";
            this.contentPanel.SetRow(this.lblMessage, 3);
            this.lblMessage.Size = new System.Drawing.Size(364, 52);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = info?.Message ?? "Hyperlinks can be harmful to your computer and data. To protect your computer, click only those hyperlinks from trusted sources.\r\n\r\nDo you want to continue?";
            // 
            // peShield
            // 
            this.container.SetColumn(this.peShield, 0);
            this.peShield.EditValue = info is WarningArgs ? Warning : Shield;
            this.peShield.Location = new System.Drawing.Point(24, 24);
            this.peShield.Margin = new System.Windows.Forms.Padding(24, 24, 0, 32);
            this.peShield.MinimumSize = new System.Drawing.Size(96, 96);
            this.peShield.Name = "peShield";
            this.peShield.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peShield.Properties.Appearance.Options.UseBackColor = true;
            this.peShield.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peShield.Properties.SizeMode = CYMENEX.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.peShield.Properties.SvgImageSize = new System.Drawing.Size(128, 128);
            this.container.SetRow(this.peShield, 0);
            this.peShield.Size = new System.Drawing.Size(96, 96);
            this.peShield.TabIndex = 2;
            // 
            // btnYes
            // 
            this.btnYes.AutoSize = true;
            this.container.SetColumn(this.btnYes, 2);
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnYes.Location = new System.Drawing.Point(380, 224);
            this.btnYes.Margin = new System.Windows.Forms.Padding(12, 12, 4, 12);
            this.btnYes.MinimumSize = new System.Drawing.Size(70, 24);
            this.btnYes.Name = "btnYes";
            this.container.SetRow(this.btnYes, 2);
            this.btnYes.Size = new System.Drawing.Size(70, 24);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = CYMENEX.XtraEditors.Controls.Localizer.Active.GetLocalizedString(CYMENEX.XtraEditors.Controls.StringId.XtraMessageBoxYesButtonText);
            // 
            // btnNo
            // 
            this.btnNo.AutoSize = true;
            this.container.SetColumn(this.btnNo, 3);
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNo.Location = new System.Drawing.Point(458, 224);
            this.btnNo.Margin = new System.Windows.Forms.Padding(4, 12, 12, 12);
            this.btnNo.MinimumSize = new System.Drawing.Size(70, 24);
            this.btnNo.Name = "btnNo";
            this.container.SetRow(this.btnNo, 2);
            this.btnNo.Size = new System.Drawing.Size(70, 24);
            this.btnNo.TabIndex = 0;
            this.btnNo.Text = CYMENEX.XtraEditors.Controls.Localizer.Active.GetLocalizedString(CYMENEX.XtraEditors.Controls.StringId.XtraMessageBoxNoButtonText);
            // 
            // ProcessStartConfirmation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.container);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ProcessStartConfirmation";
            this.Size = new System.Drawing.Size(540, 260);
            ((System.ComponentModel.ISupportInitialize)(this.container)).EndInit();
            this.container.ResumeLayout(false);
            this.container.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peShield.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Private Methods

        #region Protected Classes

        /// <summary>
        /// Fixed-size dialog that hosts one ProcessStartConfirmation filling its client area.
        /// </summary>
        [System.ComponentModel.ToolboxItem(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected class ProcessStartConfirmationForm : ConfirmationFormBase
        {
            #region Private Fields

            private ProcessStartConfirmation confirmation;

            #endregion Private Fields

            #region Public Constructors

            public ProcessStartConfirmationForm(IConfirmationInfo info)
            {
                // The control is built before layout is suspended, and it is added to Controls
                // before layout resumes.
                this.confirmation = new ProcessStartConfirmation(info);
                this.SuspendLayout();
                this.confirmation.Dock = System.Windows.Forms.DockStyle.Fill;
                this.confirmation.Location = new System.Drawing.Point(0, 0);
                this.confirmation.Margin = new System.Windows.Forms.Padding(0);
                this.confirmation.TabIndex = 0;
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(540, 260);
                this.Controls.Add(this.confirmation);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.ShowIcon = false;
                this.KeyPreview = true;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                // The title falls back to a default when info or its Title is null.
                this.Text = info?.Title ?? "Security Notice";
                this.ResumeLayout(false);
            }

            #endregion Public Constructors

            #region Protected Methods

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                // Runs after base.OnLoad so that the form's layout has happened before the extra
                // height is added.
                this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height + confirmation.GetAutoSizeGrow());
            }

            #endregion Protected Methods
        }

        #endregion Protected Classes
    }
}
