/*
 * A format-cells dialog for conditional formatting, built on FormatCellsForm, that narrows the
 * inherited editor. It hides the alignment and protection tabs, disables the font face, size,
 * superscript and subscript controls, and turns off diagonal borders. All edited values are bound
 * to the supplied view model. Tab switches and the Clear button bring the font style list and the
 * border style list back in line with the view model. OK checks the number format, marks the view
 * model as updated and closes with DialogResult.OK.
 */
namespace CYMENEX.SyvoRia.Forms
{
    using System;
    using System.Windows.Forms;

    using CYMENEX.Utils;
    using CYMENEX.Utils.Localization;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Mask;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraLayout;

    public class ConditionalFormattingFormatCellsForm : FormatCellsForm
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used; the ViewModel override returns
        /// this field.
        /// </summary>
        private readonly ConditionalFormattingFormatCellsViewModel viewModel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the controls only: viewModel stays null and Initialize is not called.
        /// </summary>
        public ConditionalFormattingFormatCellsForm()
        {
            this.InitializeComponent();
        }

        public ConditionalFormattingFormatCellsForm(ConditionalFormattingFormatCellsViewModel viewModel)
        {
            Guard.ArgumentNotNull(viewModel, "viewModel");

            // Assigned before InitializeComponent and Initialize, so code run from Initialize can
            // already read the view model.
            this.viewModel = viewModel;
            this.InitializeComponent();
            this.Initialize();
        }

        #region properties

        protected override FormatCellsViewModelBase ViewModel
        {
            get
            {
                return this.viewModel;
            }
        }

        /// <summary>
        /// Casts the selected page index straight to the enum, so the page order must match the
        /// enum values.
        /// </summary>
        private FormatCellsFormInitialTabPage CurrentTab
        {
            get { return (FormatCellsFormInitialTabPage)tabControl.SelectedTabPageIndex; }
        }

        #endregion

        /// <summary>
        /// Font and border controls are set up before the base form initialization runs.
        /// </summary>
        protected override void InitializeForm()
        {
            this.SetupFontTabControls();
            this.SetupBorderTabControls();

            base.InitializeForm();
        }

        protected override void InitializeBorderLineStyleSelector()
        {
            base.InitializeBorderLineStyleSelector();

            this.lbBorderLineStyle.MultiColumn = false;
        }

        /// <summary>
        /// Does not call the base implementation; it only hides these two tabs.
        /// </summary>
        protected override void InitializeTabs()
        {
            this.tabAlignment.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
            this.tabProtection.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private void SetupFontTabControls()
        {
            this.lblFont.Enabled = false;
            this.edtFont.Enabled = false;
            this.lBoxFont.Enabled = false;
            this.lblSize.Enabled = false;
            this.edtSize.Enabled = false;
            this.lBoxSize.Enabled = false;
            this.chkSuperscript.Enabled = false;
            this.chkSubscript.Enabled = false;
            this.lblFontDescription.AutoSizeMode = LabelAutoSizeMode.Vertical;
        }

        private void SetupBorderTabControls()
        {
            this.formatBorderControl.DisableDiagonalBorders();
            this.formatBorderControl.DrawNullBorders = true;
            this.lblBorderDescription.Visible = false;
        }

        protected override void SubscribeEvents()
        {
            this.SubscribeEventsCore();

            this.btnOk.Click += this.btnOk_Click;
            this.btnClear.Click += this.btnClear_Click;
            this.chkStrikeThrough.CheckStateChanged += this.ChkStrikeThrough_CheckStateChanged;
        }

        protected override void OnSelectedPageChanged(object sender, LayoutTabPageChangedEventArgs e)
        {
            base.OnSelectedPageChanged(sender, e);

            // Properties are refreshed before the new index is stored in the view model.
            this.UpdateProperties();
            this.viewModel.CurrentTabPageIndex = this.tabControl.SelectedTabPageIndex;

            // Page index 0 is treated as the number page: when it is shown with no category
            // selected, the first number category is selected, so a category chosen there earlier
            // is kept after switching away and back.
            if (this.viewModel.CurrentTabPageIndex == 0 && this.lBoxNumberCategory.SelectedIndex < 0)
            {
                this.lBoxNumberCategory.SelectedIndex = 0;
            }
        }

        private void ChkStrikeThrough_CheckStateChanged(object sender, EventArgs e)
        {
            // An indeterminate check box becomes null in the view model; this handler leaves the
            // checked and unchecked states alone.
            if (this.chkStrikeThrough.CheckState == CheckState.Indeterminate)
            {
                this.ViewModel.StrikeThrough = null;
            }
        }

        /// <summary>
        /// Empty, so the base form's clearing of vertical, horizontal and diagonal borders does
        /// nothing here.
        /// </summary>
        protected override void ClearVerticalHorizontalAndDiagonalBorders()
        {
        }

        #region Refreesh properties

        private void UpdateProperties()
        {
            // On the font tab, a null FontStyle clears the list selection so that no stale style
            // stays highlighted.
            if (this.CurrentTab == FormatCellsFormInitialTabPage.Font)
            {
                if (this.ViewModel.FontStyle == null)
                {
                    this.lBoxFontStyle.SelectedIndex = -1;
                }
            }

            // The border line style list is re-laid out on every call, whatever tab is current.
            this.lbBorderLineStyle.RefreshLayout();
        }

        private void RefreashBorderPreview()
        {
            // The preview is redrawn only while the border tab is shown.
            if (this.CurrentTab == FormatCellsFormInitialTabPage.Border)
                this.formatBorderControl.Refresh();
        }
        #endregion

        #region bindings
        protected override void SetBindings()
        {
            this.SetBindingsNumber();
            this.SetBindingFill();
            this.SetBindingsFont();
            this.SetBindingsBorderCore();
            // The Clear button's Enabled state follows IsClearEnabled and updates as soon as that
            // property changes.
            this.btnClear.DataBindings.Add("Enabled", this.viewModel, "IsClearEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void SetBindingsFont()
        {
            this.SetBindingsFontCore();

            this.lblFontDescription.DataBindings.Add("Text", this.viewModel, "FontDescription");
        }

        #endregion

        #region events

        private void btnOk_Click(object sender, EventArgs e)
        {
            // An invalid number format leaves the dialog open without setting IsUpdated.
            if (!this.ViewModel.CheckNumberFormatIsValid())
                return;

            // TopMost is turned off while the dialog closes, and the finally block restores it
            // even if Close throws.
            this.TopMost = false;
            try
            {
                this.viewModel.IsUpdated = true;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            finally
            {
                this.TopMost = true;
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // The view model is reset first, so the refreshes that follow read the cleared values.
            this.viewModel.Clear();
            this.UpdateProperties();
            this.RefreashBorderPreview();
        }

        private void ConditionalFormattingFormatCellsForm_Load(object sender, EventArgs e)
        {
            // Brings the font style selection and the border list in line with the view model when
            // the form loads.
            this.UpdateProperties();
        }
        #endregion
        /// <summary>
        /// Disposes the designer container when it exists, then lets the base form dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the degrees and indent editors use the N00 mask, and the color editors
        /// do not allow transparency.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingFormatCellsForm));
            ((System.ComponentModel.ISupportInitialize)(this.lBoxNumberCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWrapText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShrinkToFit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMergeCells.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkJustifyDistributed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDegrees.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtIndent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtVerticalAlignment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTextDirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFontStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFont.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lBoxSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lBoxFontStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lBoxFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUnderline.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEffects)).BeginInit();
            this.grpEffects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSubscript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSuperscript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStrikeThrough.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPreview)).BeginInit();
            this.grpPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkNormalFont.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHorizontalAlignment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtColorFont.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHidden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtColorBorder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbBorderLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBackColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPatternStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPatternColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpNumberSample)).BeginInit();
            this.grpNumberSample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drawFillType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbPreviewRotatedText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabAlignment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabProtection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNumberDescriptionLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // edtDegrees
            // 
            this.edtDegrees.Properties.MaskSettings.Set("mask", "N00");
            // 
            // edtIndent
            // 
            this.edtIndent.Properties.MaskSettings.Set("mask", "N00");
            // 
            // edtSize
            // 
            this.edtSize.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.edtSize.Properties.Appearance.Options.UseForeColor = true;
            // 
            // grpEffects
            // 
            this.grpEffects.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpEffects.Appearance.Options.UseBackColor = true;
            // 
            // grpPreview
            // 
            this.grpPreview.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpPreview.Appearance.Options.UseBackColor = true;
            // 
            // edtColorFont
            // 
            this.edtColorFont.Properties.ColorDialogOptions.AllowTransparency = false;
            // 
            // btnOutline
            // 
            this.btnOutline.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnOutline.ImageOptions.Image")));
            this.btnOutline.ImageOptions.Location = CYMENEX.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // btnNone
            // 
            this.btnNone.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNone.ImageOptions.Image")));
            this.btnNone.ImageOptions.Location = CYMENEX.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // btnInside
            // 
            this.btnInside.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInside.ImageOptions.Image")));
            this.btnInside.ImageOptions.Location = CYMENEX.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // formatBorderControl
            // 
            this.formatBorderControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.formatBorderControl.Appearance.Options.UseBackColor = true;
            // 
            // edtColorBorder
            // 
            this.edtColorBorder.Properties.ColorDialogOptions.AllowTransparency = false;
            // 
            // edtBackColor
            // 
            this.edtBackColor.Properties.ColorDialogOptions.AllowTransparency = false;
            // 
            // edtPatternColor
            // 
            this.edtPatternColor.Properties.ColorDialogOptions.AllowTransparency = false;
            // 
            // edtFontPreview
            // 
            this.edtFontPreview.Appearance.Text.Font = ((System.Drawing.Font)(resources.GetObject("edtFontPreview.Appearance.Text.Font")));
            this.edtFontPreview.Appearance.Text.Options.UseFont = true;
            this.edtFontPreview.Options.Annotations.ShowAllAuthors = false;
            this.edtFontPreview.Options.Behavior.OfficeScrolling = CYMENEX.IxriVik.DocumentCapability.Hidden;
            this.edtFontPreview.Options.Behavior.ShowPopupMenu = CYMENEX.IxriVik.DocumentCapability.Hidden;
            this.edtFontPreview.Options.Behavior.Zooming = CYMENEX.IxriVik.DocumentCapability.Hidden;
            this.edtFontPreview.Options.HorizontalRuler.Visibility = CYMENEX.IxriVik.RichEditRulerVisibility.Hidden;
            this.edtFontPreview.Options.HorizontalScrollbar.Visibility = CYMENEX.IxriVik.RichEditScrollbarVisibility.Hidden;
            this.edtFontPreview.Options.VerticalRuler.Visibility = CYMENEX.IxriVik.RichEditRulerVisibility.Hidden;
            this.edtFontPreview.Options.VerticalScrollbar.Visibility = CYMENEX.IxriVik.RichEditScrollbarVisibility.Hidden;
            this.edtFontPreview.Views.SimpleView.Padding = new CYMENEX.Portable.PortablePadding(-100);
            // 
            // lblNumberDescription
            // 
            this.lblNumberDescription.Appearance.Options.UseTextOptions = true;
            this.lblNumberDescription.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.lblNumberDescription.Appearance.TextOptions.WordWrap = CYMENEX.Utils.WordWrap.Wrap;
            // 
            // lblCategoryDescription
            // 
            this.lblCategoryDescription.Appearance.Options.UseTextOptions = true;
            this.lblCategoryDescription.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.lblCategoryDescription.Appearance.TextOptions.WordWrap = CYMENEX.Utils.WordWrap.Wrap;
            // 
            // drawFillType
            // 
            this.drawFillType.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.drawFillType.Appearance.Options.UseBackColor = true;
            // 
            // ConditionalFormattingFormatCellsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ConditionalFormattingFormatCellsForm";
            this.Load += new System.EventHandler(this.ConditionalFormattingFormatCellsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lBoxNumberCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWrapText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShrinkToFit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMergeCells.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkJustifyDistributed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDegrees.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtIndent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtVerticalAlignment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTextDirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFontStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFont.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lBoxSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lBoxFontStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lBoxFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUnderline.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEffects)).EndInit();
            this.grpEffects.ResumeLayout(false);
            this.grpEffects.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSubscript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSuperscript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStrikeThrough.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPreview)).EndInit();
            this.grpPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkNormalFont.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHorizontalAlignment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtColorFont.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHidden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtColorBorder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbBorderLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBackColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPatternStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPatternColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpNumberSample)).EndInit();
            this.grpNumberSample.ResumeLayout(false);
            this.grpNumberSample.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drawFillType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbPreviewRotatedText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabAlignment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabProtection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNumberDescriptionLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
