using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils;
using CYMENEX.Data.Utils;
using CYMENEX.Utils.Images;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.Svg;

namespace CYMENEX.XtraEditors.UI {
    [ToolboxItem(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class MigrationConfirmation : ConfirmationBase {
        static SvgImage warningCore;
        const string resourcePath = "CYMENEX.XtraEditors.Images.SVG.";

        IContainer components = null;

        TablePanel container;
        SimpleButton btnConfirm;
        SimpleButton btnCancel;
        PictureEdit peWarning;
        TablePanel contentPanel;
        LabelControl lblHeader;
        LabelControl lblElements;
        LabelControl lblMessage;
        AutoSizeMemo memoContent;

        protected MigrationConfirmation(MigrationConfirmationArgs args) 
            : base($@"{args.Header}{Environment.NewLine}{args.Elements}{Environment.NewLine}{args.Content}") {
            InitializeComponent(args);
        }

        protected virtual SvgImage Warning {
            get {
                if(warningCore == null)
                    warningCore = ResourceImageHelperCore.CreateSvgImageFromResources($"{resourcePath}Warning.svg", typeof(MigrationConfirmation).Assembly);
                return warningCore;
            }
        }
        protected virtual void OnHyperlinkClick(object sender, HyperlinkClickEventArgs e) {
            SafeProcess.Start(e.Link);
        }

        protected internal int GetAutoSizeGrow() {
            return contentPanel.PreferredSize.Height - contentPanel.Height;
        }

        public static DialogResult ShowDialog(IWin32Window owner, MigrationConfirmationArgs args) {
            using(MigrationConfirmationForm form = new MigrationConfirmationForm(args ?? new MigrationConfirmationArgs()))
                return form.ShowDialog(owner);
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent(MigrationConfirmationArgs args) {
            this.components = new System.ComponentModel.Container();
            this.container = new CYMENEX.Utils.Layout.TablePanel();
            this.contentPanel = new CYMENEX.Utils.Layout.TablePanel();
            this.lblHeader = new LabelControl();
            this.lblElements = new LabelControl();
            this.memoContent = new MigrationConfirmation.AutoSizeMemo();
            this.lblMessage = new LabelControl();
            this.peWarning = new PictureEdit();
            this.btnConfirm = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.container.BeginInit();
            this.container.SuspendLayout();
            this.contentPanel.BeginInit();
            this.contentPanel.SuspendLayout();
            this.memoContent.Properties.BeginInit();
            this.peWarning.Properties.BeginInit();
            this.SuspendLayout();
            this.container.Columns.AddRange(
                        new CYMENEX.Utils.Layout.TablePanelColumn[] {
                        new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize,1f),
                        new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative,1f),
                        new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize,1f),
                        new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize,1f)});
            this.container.Controls.Add(this.contentPanel);
            this.container.Controls.Add(this.peWarning);
            this.container.Controls.Add(this.btnConfirm);
            this.container.Controls.Add(this.btnCancel);
            this.container.Dock = DockStyle.Fill;
            this.container.Location = new System.Drawing.Point(0, 0);
            this.container.Margin = new Padding(0);
            this.container.Name = "container";
            this.container.Rows.AddRange(
                        new CYMENEX.Utils.Layout.TablePanelRow[] {
                        new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize,1f),
                        new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative,1f),
                        new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize,1f)});
            this.container.Size = new System.Drawing.Size(540, 260);
            this.container.TabIndex = 0;
            this.container.SetColumn(this.contentPanel, 1);
            this.contentPanel.Columns.AddRange(
                        new CYMENEX.Utils.Layout.TablePanelColumn[] {
                        new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative,1f)});
            this.container.SetColumnSpan(this.contentPanel, 3);
            this.contentPanel.Controls.Add(this.lblHeader);
            this.contentPanel.Controls.Add(this.lblElements);
            this.contentPanel.Controls.Add(this.memoContent);
            this.contentPanel.Controls.Add(this.lblMessage);
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(112, 0);
            this.contentPanel.Margin = new Padding(24, 0, 32, 0);
            this.contentPanel.Name = "contentPanel";
            this.container.SetRow(this.contentPanel, 0);
            this.contentPanel.Rows.AddRange(
                        new CYMENEX.Utils.Layout.TablePanelRow[] {
                        new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize,1f),
                        new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize,1f),
                        new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize,1f),
                        new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize,1f),
                        new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative,1f),
                        new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute,26f)});
            this.container.SetRowSpan(this.contentPanel, 2);
            this.contentPanel.Size = new System.Drawing.Size(364, 212);
            this.contentPanel.TabIndex = 3;
            this.lblHeader.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lblHeader.Appearance.Options.UseFont = true;
            this.lblHeader.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.contentPanel.SetColumn(this.lblHeader, 0);
            this.lblHeader.Location = new System.Drawing.Point(0, 24);
            this.lblHeader.Margin = new Padding(0, 24, 0, 12);
            this.lblHeader.Name = "lblHeader";
            this.contentPanel.SetRow(this.lblHeader, 0);
            this.lblHeader.Size = new System.Drawing.Size(364, 13);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = args?.Header ?? "A potential migration concern has been identified.";
            this.lblElements.Appearance.Options.UseFont = true;
            this.lblElements.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.contentPanel.SetColumn(this.lblElements, 0);
            this.lblElements.Location = new System.Drawing.Point(0, 52);
            this.lblElements.Margin = new Padding(0);
            this.lblElements.Name = "lblElements";
            this.contentPanel.SetRow(this.lblElements, 1);
            this.lblElements.Size = new System.Drawing.Size(364, 13);
            this.lblElements.TabIndex = 1;
            this.lblElements.Text = args?.Elements ?? "These elements should be converted manually:";
            this.contentPanel.SetColumn(this.memoContent, 0);
            this.memoContent.EditValue = args?.Content;
            this.memoContent.Dock = DockStyle.Top;
            this.memoContent.Location = new System.Drawing.Point(0, 69);
            this.memoContent.Margin = new Padding(0);
            this.memoContent.MinHeight = 52;
            this.memoContent.MaxHeight = 104;
            this.memoContent.Name = "memoContent";
            this.memoContent.Properties.BorderStyle = args.ShowBorders ? BorderStyles.Default : BorderStyles.NoBorder;
            this.memoContent.Properties.ReadOnly = true;
            this.memoContent.Properties.ScrollBars = args.ShowScroll ? ScrollBars.Vertical : ScrollBars.None;
            this.contentPanel.SetRow(this.memoContent, 2);
            this.memoContent.Size = new System.Drawing.Size(364, 16);
            this.memoContent.TabIndex = 2;
            this.lblMessage.AllowHtmlString = true;
            this.lblMessage.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.contentPanel.SetColumn(this.lblMessage, 0);
            this.lblMessage.HyperlinkClick += OnHyperlinkClick;
            this.lblMessage.Location = new System.Drawing.Point(0, 109);
            this.lblMessage.Margin = new Padding(0, 16, 0, 0);
            this.lblMessage.Name = "lblMessage";
            this.contentPanel.SetRow(this.lblMessage, 3);
            this.lblMessage.Size = new Size(364, 52);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = args?.Message ?? "Do not break the migration process to avoid unexpected exceptions in your application. " +
                "You will not be able to automatically revert the migration result.\r\n\r\nDo you want to migrate?";
            this.container.SetColumn(this.peWarning, 0);
            this.peWarning.EditValue = this.Warning;
            this.peWarning.Location = new System.Drawing.Point(24, 24);
            this.peWarning.Margin = new System.Windows.Forms.Padding(24, 24, 0, 32);
            this.peWarning.MinimumSize = new System.Drawing.Size(64, 64);
            this.peWarning.Name = "peWarning";
            this.peWarning.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peWarning.Properties.Appearance.Options.UseBackColor = true;
            this.peWarning.Properties.BorderStyle = BorderStyles.NoBorder;
            this.peWarning.Properties.SizeMode = PictureSizeMode.Zoom;
            this.peWarning.Properties.SvgImageSize = new Size(64, 64);
            this.container.SetRow(this.peWarning, 0);
            this.peWarning.Size = new System.Drawing.Size(64, 64);
            this.peWarning.TabIndex = 2;
            this.btnConfirm.AutoSize = true;
            this.container.SetColumn(this.btnConfirm, 2);
            this.btnConfirm.DialogResult = DialogResult.Yes;
            this.btnConfirm.Location = new System.Drawing.Point(380, 224);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(12, 12, 4, 12);
            this.btnConfirm.MinimumSize = new System.Drawing.Size(70, 24);
            this.btnConfirm.Name = "btnConfirm";
            this.container.SetRow(this.btnConfirm, 2);
            this.btnConfirm.Size = new System.Drawing.Size(70, 24);
            this.btnConfirm.TabIndex = 1;
            this.btnConfirm.Text = args?.ConfirmButtonText ?? Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxYesButtonText);
            this.btnCancel.AutoSize = true;
            this.container.SetColumn(this.btnCancel, 3);
            this.btnCancel.DialogResult = DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(458, 224);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 12, 12, 12);
            this.btnCancel.MinimumSize = new System.Drawing.Size(70, 24);
            this.btnCancel.Name = "btnCancel";
            this.container.SetRow(this.btnCancel, 2);
            this.btnCancel.Size = new System.Drawing.Size(70, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxCancelButtonText);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.container);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MigrationConfirmation";
            this.Size = new System.Drawing.Size(540, 260);
            this.container.EndInit();
            this.container.ResumeLayout(false);
            this.container.PerformLayout();
            this.contentPanel.EndInit();
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.memoContent.Properties.EndInit();
            this.peWarning.Properties.EndInit();
            this.ResumeLayout(false);
        }

        [ToolboxItem(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected class MigrationConfirmationForm : ConfirmationFormBase {
            MigrationConfirmation confirmation;

            public MigrationConfirmationForm(MigrationConfirmationArgs args) {
                confirmation = new MigrationConfirmation(args);

                SuspendLayout();

                this.confirmation.Dock = DockStyle.Fill;
                this.confirmation.Location = new System.Drawing.Point(0, 0);
                this.confirmation.Margin = new Padding(0);
                this.confirmation.TabIndex = 0;

                AutoScaleDimensions = new SizeF(6f, 13f);
                AutoScaleMode = AutoScaleMode.Font;
                ClientSize = new Size(540, 260);
                Controls.Add(this.confirmation);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                ShowIcon = false;
                KeyPreview = true;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                Text = args?.Title ?? "Confirm Migration";

                ResumeLayout(false);
            }
            protected override void OnLoad(EventArgs e) {
                base.OnLoad(e);

                ClientSize = new Size(ClientSize.Width, ClientSize.Height + confirmation.GetAutoSizeGrow());
            }
        }
    }
}
