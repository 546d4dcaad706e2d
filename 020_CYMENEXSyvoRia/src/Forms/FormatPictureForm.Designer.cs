namespace CYMENEX.SyvoRia.Forms
{
    using CYMENEX.Utils.Localization;

    partial class FormatPictureForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(FormatPictureForm));
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition2 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition3 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition4 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition5 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition6 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition3 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition4 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition5 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition6 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition7 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition8 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition7 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition8 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition9 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition10 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition11 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition12 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition9 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition10 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition11 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition12 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition13 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition14 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition15 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition16 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition17 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition18 = new CYMENEX.XtraLayout.RowDefinition();
            this.edtWidthPercent = new CYMENEX.XtraEditors.SpinEdit();
            this.formatPictureFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.btnReset2 = new CYMENEX.XtraEditors.SimpleButton();
            this.edtContrast = new CYMENEX.XtraEditors.SpinEdit();
            this.zoomTrackBarContrast = new CYMENEX.XtraEditors.ZoomTrackBarControl();
            this.lblContrast = new CYMENEX.XtraEditors.LabelControl();
            this.edtBrightness = new CYMENEX.XtraEditors.SpinEdit();
            this.zoomTrackBarBrigthness = new CYMENEX.XtraEditors.ZoomTrackBarControl();
            this.edtCropBottom = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.edtCropRight = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.lblBrightness = new CYMENEX.XtraEditors.LabelControl();
            this.edtCropTop = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.lblColor = new CYMENEX.XtraEditors.LabelControl();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.edtCropLeft = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.lblCropBottom = new CYMENEX.XtraEditors.LabelControl();
            this.btnReset = new CYMENEX.XtraEditors.SimpleButton();
            this.lblOriginalWidthValue = new CYMENEX.XtraEditors.LabelControl();
            this.lblOriginalHeightValue = new CYMENEX.XtraEditors.LabelControl();
            this.lblCropRight = new CYMENEX.XtraEditors.LabelControl();
            this.lblOriginalWidth = new CYMENEX.XtraEditors.LabelControl();
            this.edtHeightPercent = new CYMENEX.XtraEditors.SpinEdit();
            this.lblCropTop = new CYMENEX.XtraEditors.LabelControl();
            this.lblImageControl = new CYMENEX.XtraEditors.LabelControl();
            this.lblOriginalHeight = new CYMENEX.XtraEditors.LabelControl();
            this.edtWidth = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.lblCropLeft = new CYMENEX.XtraEditors.LabelControl();
            this.lblOriginalSize = new CYMENEX.XtraEditors.LabelControl();
            this.edtHeight = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.chkRelativeSize = new CYMENEX.XtraEditors.CheckEdit();
            this.chkLockAspectRatio = new CYMENEX.XtraEditors.CheckEdit();
            this.lblSizeAndRotate = new CYMENEX.XtraEditors.LabelControl();
            this.lblHeight = new CYMENEX.XtraEditors.LabelControl();
            this.lblScaleWidth = new CYMENEX.XtraEditors.LabelControl();
            this.lblWidth = new CYMENEX.XtraEditors.LabelControl();
            this.lblRotation = new CYMENEX.XtraEditors.LabelControl();
            this.edtRotation = new CYMENEX.XtraEditors.SpinEdit();
            this.lblScaleHeight = new CYMENEX.XtraEditors.LabelControl();
            this.lblScale = new CYMENEX.XtraEditors.LabelControl();
            this.lblImageControl1 = new CYMENEX.XtraEditors.LabelControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.tabbedGroup = new CYMENEX.XtraLayout.TabbedControlGroup();
            this.pictureLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblImageControlLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblImageControl1LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblCropLeftLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtCropLeftLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblCropRightLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtCropRightLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtCropTopLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtCropBottomLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblCropTopLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblCropBottomLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblBrightnessLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblContrastLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.zoomTrackBarContrastLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnReset2LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.zoomTrackBarBrigthnessLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtBrightnessLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtContrastLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.sizeLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblSizeAndRotateLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblHeightLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtHeightLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblWidthLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtWidthLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblRotationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtRotationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblScaleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblScaleHeightLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtHeightPercentLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblScaleWidthLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtWidthPercentLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkLockAspectRatioLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkRelativeSizeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblOriginalHeightLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblOriginalHeightValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblOriginalSizeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblOriginalWidthLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblOriginalWidthValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnResetLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.edtColorType = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.edtColorTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidthPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formatPictureFormLayoutControl)).BeginInit();
            this.formatPictureFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtContrast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarContrast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBrightness.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarBrigthness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarBrigthness.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropBottom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropRight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropTop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropLeft.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeightPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRelativeSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockAspectRatio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRotation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImageControlLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImageControl1LayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCropLeftLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropLeftLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCropRightLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropRightLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropTopLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropBottomLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCropTopLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCropBottomLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblColorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBrightnessLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblContrastLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarContrastLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReset2LayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarBrigthnessLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBrightnessLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtContrastLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sizeLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSizeAndRotateLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHeightLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeightLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblWidthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRotationLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRotationLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScaleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScaleHeightLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeightPercentLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScaleWidthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidthPercentLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockAspectRatioLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRelativeSizeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalHeightLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalHeightValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalSizeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalWidthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalWidthValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnResetLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtColorType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtColorTypeLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // edtWidthPercent
            // 
            resources.ApplyResources(this.edtWidthPercent, "edtWidthPercent");
            this.edtWidthPercent.Name = "edtWidthPercent";
            this.edtWidthPercent.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtWidthPercent.Properties.EditValueChangedFiringMode = CYMENEX.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            ((CYMENEX.XtraEditors.Repository.RepositoryItemTextEdit)(this.edtWidthPercent.Properties)).Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("edtWidthPercent.Properties.Mask.UseMaskAsDisplayFormat")));
            this.edtWidthPercent.Properties.MaskSettings.Set("mask", ((object)("P0")));
            this.edtWidthPercent.Properties.MaxValue = new decimal(new int[] {
            10675,
            0,
            0,
            0});
            this.edtWidthPercent.StyleController = this.formatPictureFormLayoutControl;
            this.edtWidthPercent.ValueChanged += new System.EventHandler(this.edtWidthPercent_ValueChanged);
            // 
            // formatPictureFormLayoutControl
            // 
            this.formatPictureFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.formatPictureFormLayoutControl, "formatPictureFormLayoutControl");
            this.formatPictureFormLayoutControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.formatPictureFormLayoutControl.Controls.Add(this.btnReset2);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtContrast);
            this.formatPictureFormLayoutControl.Controls.Add(this.zoomTrackBarContrast);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblContrast);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtBrightness);
            this.formatPictureFormLayoutControl.Controls.Add(this.zoomTrackBarBrigthness);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtCropBottom);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtCropRight);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblBrightness);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtColorType);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtCropTop);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblColor);
            this.formatPictureFormLayoutControl.Controls.Add(this.btnCancel);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtCropLeft);
            this.formatPictureFormLayoutControl.Controls.Add(this.btnOk);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblCropBottom);
            this.formatPictureFormLayoutControl.Controls.Add(this.btnReset);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblOriginalWidthValue);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblOriginalHeightValue);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblCropRight);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblOriginalWidth);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtWidthPercent);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtHeightPercent);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblCropTop);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblImageControl);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblOriginalHeight);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtWidth);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblCropLeft);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblOriginalSize);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtHeight);
            this.formatPictureFormLayoutControl.Controls.Add(this.chkRelativeSize);
            this.formatPictureFormLayoutControl.Controls.Add(this.chkLockAspectRatio);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblSizeAndRotate);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblHeight);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblScaleWidth);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblWidth);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblRotation);
            this.formatPictureFormLayoutControl.Controls.Add(this.edtRotation);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblScaleHeight);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblScale);
            this.formatPictureFormLayoutControl.Controls.Add(this.lblImageControl1);
            this.formatPictureFormLayoutControl.Name = "formatPictureFormLayoutControl";
            this.formatPictureFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2650, 142, 650, 400);
            this.formatPictureFormLayoutControl.Root = this.Root;
            // 
            // btnReset2
            // 
            resources.ApplyResources(this.btnReset2, "btnReset2");
            this.btnReset2.AutoWidthInLayoutControl = true;
            this.btnReset2.Name = "btnReset2";
            this.btnReset2.StyleController = this.formatPictureFormLayoutControl;
            this.btnReset2.Click += new System.EventHandler(this.btnReset2_Click);
            // 
            // edtContrast
            // 
            resources.ApplyResources(this.edtContrast, "edtContrast");
            this.edtContrast.Name = "edtContrast";
            this.edtContrast.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtContrast.Properties.EditValueChangedFiringMode = CYMENEX.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            ((CYMENEX.XtraEditors.Repository.RepositoryItemTextEdit)(this.edtContrast.Properties)).Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("edtContrast.Properties.Mask.UseMaskAsDisplayFormat")));
            this.edtContrast.Properties.MaskSettings.Set("mask", ((object)("P0")));
            this.edtContrast.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.edtContrast.StyleController = this.formatPictureFormLayoutControl;
            // 
            // zoomTrackBarContrast
            // 
            resources.ApplyResources(this.zoomTrackBarContrast, "zoomTrackBarContrast");
            this.zoomTrackBarContrast.Name = "zoomTrackBarContrast";
            this.zoomTrackBarContrast.Properties.Maximum = 100;
            this.zoomTrackBarContrast.Properties.Middle = 50;
            this.zoomTrackBarContrast.StyleController = this.formatPictureFormLayoutControl;
            this.zoomTrackBarContrast.TabStop = false;
            // 
            // lblContrast
            // 
            resources.ApplyResources(this.lblContrast, "lblContrast");
            this.lblContrast.Name = "lblContrast";
            this.lblContrast.StyleController = this.formatPictureFormLayoutControl;
            // 
            // edtBrightness
            // 
            resources.ApplyResources(this.edtBrightness, "edtBrightness");
            this.edtBrightness.Name = "edtBrightness";
            this.edtBrightness.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtBrightness.Properties.EditValueChangedFiringMode = CYMENEX.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            ((CYMENEX.XtraEditors.Repository.RepositoryItemTextEdit)(this.edtBrightness.Properties)).Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("edtBrightness.Properties.Mask.UseMaskAsDisplayFormat")));
            this.edtBrightness.Properties.MaskSettings.Set("mask", ((object)("P0")));
            this.edtBrightness.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.edtBrightness.StyleController = this.formatPictureFormLayoutControl;
            // 
            // zoomTrackBarBrigthness
            // 
            resources.ApplyResources(this.zoomTrackBarBrigthness, "zoomTrackBarBrigthness");
            this.zoomTrackBarBrigthness.Name = "zoomTrackBarBrigthness";
            this.zoomTrackBarBrigthness.Properties.Maximum = 100;
            this.zoomTrackBarBrigthness.StyleController = this.formatPictureFormLayoutControl;
            this.zoomTrackBarBrigthness.TabStop = false;
            // 
            // edtCropBottom
            // 
            resources.ApplyResources(this.edtCropBottom, "edtCropBottom");
            this.edtCropBottom.Name = "edtCropBottom";
            this.edtCropBottom.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtCropBottom.Properties.Buttons"))))});
            this.edtCropBottom.Properties.IsValueInPercent = false;
            this.edtCropBottom.StyleController = this.formatPictureFormLayoutControl;
            this.edtCropBottom.ValueChanged += new System.EventHandler(this.edtCropBottom_ValueChanged);
            this.edtCropBottom.Spin += new CYMENEX.XtraEditors.Controls.SpinEventHandler(this.edtCropBottom_Spin);
            // 
            // edtCropRight
            // 
            resources.ApplyResources(this.edtCropRight, "edtCropRight");
            this.edtCropRight.Name = "edtCropRight";
            this.edtCropRight.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtCropRight.Properties.Buttons"))))});
            this.edtCropRight.Properties.IsValueInPercent = false;
            this.edtCropRight.StyleController = this.formatPictureFormLayoutControl;
            this.edtCropRight.ValueChanged += new System.EventHandler(this.edtCropRight_ValueChanged);
            this.edtCropRight.Spin += new CYMENEX.XtraEditors.Controls.SpinEventHandler(this.edtCropRight_Spin);
            // 
            // lblBrightness
            // 
            resources.ApplyResources(this.lblBrightness, "lblBrightness");
            this.lblBrightness.Name = "lblBrightness";
            this.lblBrightness.StyleController = this.formatPictureFormLayoutControl;
            // 
            // edtCropTop
            // 
            resources.ApplyResources(this.edtCropTop, "edtCropTop");
            this.edtCropTop.Name = "edtCropTop";
            this.edtCropTop.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtCropTop.Properties.Buttons"))))});
            this.edtCropTop.Properties.IsValueInPercent = false;
            this.edtCropTop.StyleController = this.formatPictureFormLayoutControl;
            this.edtCropTop.ValueChanged += new System.EventHandler(this.edtCropTop_ValueChanged);
            this.edtCropTop.Spin += new CYMENEX.XtraEditors.Controls.SpinEventHandler(this.edtCropTop_Spin);
            // 
            // lblColor
            // 
            resources.ApplyResources(this.lblColor, "lblColor");
            this.lblColor.Name = "lblColor";
            this.lblColor.StyleController = this.formatPictureFormLayoutControl;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.formatPictureFormLayoutControl;
            // 
            // edtCropLeft
            // 
            resources.ApplyResources(this.edtCropLeft, "edtCropLeft");
            this.edtCropLeft.Name = "edtCropLeft";
            this.edtCropLeft.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtCropLeft.Properties.Buttons"))))});
            this.edtCropLeft.Properties.IsValueInPercent = false;
            this.edtCropLeft.StyleController = this.formatPictureFormLayoutControl;
            this.edtCropLeft.ValueChanged += new System.EventHandler(this.edtCropLeft_ValueChanged);
            this.edtCropLeft.Spin += new CYMENEX.XtraEditors.Controls.SpinEventHandler(this.edtCropLeft_Spin);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.formatPictureFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblCropBottom
            // 
            resources.ApplyResources(this.lblCropBottom, "lblCropBottom");
            this.lblCropBottom.Name = "lblCropBottom";
            this.lblCropBottom.StyleController = this.formatPictureFormLayoutControl;
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.AutoWidthInLayoutControl = true;
            this.btnReset.Name = "btnReset";
            this.btnReset.StyleController = this.formatPictureFormLayoutControl;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // lblOriginalWidthValue
            // 
            resources.ApplyResources(this.lblOriginalWidthValue, "lblOriginalWidthValue");
            this.lblOriginalWidthValue.Name = "lblOriginalWidthValue";
            this.lblOriginalWidthValue.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblOriginalHeightValue
            // 
            resources.ApplyResources(this.lblOriginalHeightValue, "lblOriginalHeightValue");
            this.lblOriginalHeightValue.Name = "lblOriginalHeightValue";
            this.lblOriginalHeightValue.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblCropRight
            // 
            resources.ApplyResources(this.lblCropRight, "lblCropRight");
            this.lblCropRight.Name = "lblCropRight";
            this.lblCropRight.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblOriginalWidth
            // 
            resources.ApplyResources(this.lblOriginalWidth, "lblOriginalWidth");
            this.lblOriginalWidth.Name = "lblOriginalWidth";
            this.lblOriginalWidth.StyleController = this.formatPictureFormLayoutControl;
            //
            // edtHeightPercent
            // 
            resources.ApplyResources(this.edtHeightPercent, "edtHeightPercent");
            this.edtHeightPercent.Name = "edtHeightPercent";
            this.edtHeightPercent.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtHeightPercent.Properties.EditValueChangedFiringMode = CYMENEX.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            ((CYMENEX.XtraEditors.Repository.RepositoryItemTextEdit)(this.edtHeightPercent.Properties)).Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("edtHeightPercent.Properties.Mask.UseMaskAsDisplayFormat")));
            this.edtHeightPercent.Properties.MaskSettings.Set("mask", ((object)("P0")));
            this.edtHeightPercent.Properties.MaxValue = new decimal(new int[] {
            10675, 
            0,
            0,
            0});
            this.edtHeightPercent.StyleController = this.formatPictureFormLayoutControl;
            this.edtHeightPercent.ValueChanged += new System.EventHandler(this.edtHeightPercent_ValueChanged);
            // 
            // lblCropTop
            // 
            resources.ApplyResources(this.lblCropTop, "lblCropTop");
            this.lblCropTop.Name = "lblCropTop";
            this.lblCropTop.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblImageControl
            // 
            resources.ApplyResources(this.lblImageControl, "lblImageControl");
            this.lblImageControl.LineLocation = CYMENEX.XtraEditors.LineLocation.Bottom;
            this.lblImageControl.LineVisible = true;
            this.lblImageControl.Name = "lblImageControl";
            this.lblImageControl.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblOriginalHeight
            // 
            resources.ApplyResources(this.lblOriginalHeight, "lblOriginalHeight");
            this.lblOriginalHeight.Name = "lblOriginalHeight";
            this.lblOriginalHeight.StyleController = this.formatPictureFormLayoutControl;
            // 
            // edtWidth
            // 
            resources.ApplyResources(this.edtWidth, "edtWidth");
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtWidth.Properties.Buttons"))))});
            this.edtWidth.Properties.IsValueInPercent = false;
            this.edtWidth.StyleController = this.formatPictureFormLayoutControl;
            this.edtWidth.ValueChanged += new System.EventHandler(this.edtWidth_ValueChanged);
            this.edtWidth.Spin += new CYMENEX.XtraEditors.Controls.SpinEventHandler(this.edtWidth_Spin);
            // 
            // lblCropLeft
            // 
            resources.ApplyResources(this.lblCropLeft, "lblCropLeft");
            this.lblCropLeft.Name = "lblCropLeft";
            this.lblCropLeft.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblOriginalSize
            // 
            resources.ApplyResources(this.lblOriginalSize, "lblOriginalSize");
            this.lblOriginalSize.LineLocation = CYMENEX.XtraEditors.LineLocation.Bottom;
            this.lblOriginalSize.LineVisible = true;
            this.lblOriginalSize.Name = "lblOriginalSize";
            this.lblOriginalSize.StyleController = this.formatPictureFormLayoutControl;
            // 
            // edtHeight
            // 
            resources.ApplyResources(this.edtHeight, "edtHeight");
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtHeight.Properties.Buttons"))))});
            this.edtHeight.Properties.IsValueInPercent = false;
            this.edtHeight.StyleController = this.formatPictureFormLayoutControl;
            this.edtHeight.ValueChanged += new System.EventHandler(this.edtHeight_ValueChanged);
            this.edtHeight.Spin += new CYMENEX.XtraEditors.Controls.SpinEventHandler(this.edtHeight_Spin);
            // 
            // chkRelativeSize
            // 
            resources.ApplyResources(this.chkRelativeSize, "chkRelativeSize");
            this.chkRelativeSize.Name = "chkRelativeSize";
            this.chkRelativeSize.Properties.Caption = resources.GetString("chkRelativeSize.Properties.Caption");
            this.chkRelativeSize.StyleController = this.formatPictureFormLayoutControl;
            // 
            // chkLockAspectRatio
            // 
            resources.ApplyResources(this.chkLockAspectRatio, "chkLockAspectRatio");
            this.chkLockAspectRatio.Name = "chkLockAspectRatio";
            this.chkLockAspectRatio.Properties.Caption = resources.GetString("chkLockAspectRatio.Properties.Caption");
            this.chkLockAspectRatio.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblSizeAndRotate
            // 
            resources.ApplyResources(this.lblSizeAndRotate, "lblSizeAndRotate");
            this.lblSizeAndRotate.LineLocation = CYMENEX.XtraEditors.LineLocation.Bottom;
            this.lblSizeAndRotate.LineVisible = true;
            this.lblSizeAndRotate.Name = "lblSizeAndRotate";
            this.lblSizeAndRotate.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblScaleWidth
            // 
            resources.ApplyResources(this.lblScaleWidth, "lblScaleWidth");
            this.lblScaleWidth.Name = "lblScaleWidth";
            this.lblScaleWidth.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblRotation
            // 
            resources.ApplyResources(this.lblRotation, "lblRotation");
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.StyleController = this.formatPictureFormLayoutControl;
            // 
            // edtRotation
            // 
            resources.ApplyResources(this.edtRotation, "edtRotation");
            this.edtRotation.Name = "edtRotation";
            this.edtRotation.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtRotation.Properties.MaskSettings.Set("mask", ((object)("n0")));
            this.edtRotation.Properties.MaxValue = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.edtRotation.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblScaleHeight
            // 
            resources.ApplyResources(this.lblScaleHeight, "lblScaleHeight");
            this.lblScaleHeight.Name = "lblScaleHeight";
            this.lblScaleHeight.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblScale
            // 
            resources.ApplyResources(this.lblScale, "lblScale");
            this.lblScale.LineLocation = CYMENEX.XtraEditors.LineLocation.Bottom;
            this.lblScale.LineVisible = true;
            this.lblScale.Name = "lblScale";
            this.lblScale.StyleController = this.formatPictureFormLayoutControl;
            // 
            // lblImageControl1
            // 
            resources.ApplyResources(this.lblImageControl1, "lblImageControl1");
            this.lblImageControl1.LineLocation = CYMENEX.XtraEditors.LineLocation.Bottom;
            this.lblImageControl1.LineVisible = true;
            this.lblImageControl1.Name = "lblImageControl1";
            this.lblImageControl1.StyleController = this.formatPictureFormLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1,
            this.tabbedGroup});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(414, 342);
            this.Root.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(236, 295);
            this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
            this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnOkLayoutControlItem.TextVisible = false;
            // 
            // btnCancelLayoutControlItem
            // 
            this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnCancelLayoutControlItem.Control = this.btnCancel;
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(315, 295);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 295);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(236, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // tabbedGroup
            // 
            this.tabbedGroup.Location = new System.Drawing.Point(0, 0);
            this.tabbedGroup.Name = "tabbedGroup";
            this.tabbedGroup.SelectedTabPage = this.pictureLayoutControlGroup;
            this.tabbedGroup.Size = new System.Drawing.Size(394, 295);
            this.tabbedGroup.TabPages.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.sizeLayoutControlGroup,
            this.pictureLayoutControlGroup});
            // 
            // pictureLayoutControlGroup
            // 
            this.pictureLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblImageControlLayoutControlItem,
            this.lblImageControl1LayoutControlItem,
            this.lblCropLeftLayoutControlItem,
            this.edtCropLeftLayoutControlItem,
            this.lblCropRightLayoutControlItem,
            this.edtCropRightLayoutControlItem,
            this.edtCropTopLayoutControlItem,
            this.edtCropBottomLayoutControlItem,
            this.lblCropTopLayoutControlItem,
            this.lblCropBottomLayoutControlItem,
            this.lblColorLayoutControlItem,
            this.edtColorTypeLayoutControlItem,
            this.lblBrightnessLayoutControlItem,
            this.lblContrastLayoutControlItem,
            this.zoomTrackBarContrastLayoutControlItem,
            this.btnReset2LayoutControlItem,
            this.zoomTrackBarBrigthnessLayoutControlItem,
            this.edtBrightnessLayoutControlItem,
            this.edtContrastLayoutControlItem});
            this.pictureLayoutControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.pictureLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.pictureLayoutControlGroup.Name = "pictureLayoutControlGroup";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition1.Width = 10;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition2.Width = 65;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition3.Width = 84;
            columnDefinition4.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition4.Width = 62;
            columnDefinition5.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition5.Width = 65;
            columnDefinition6.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition6.Width = 84;
            this.pictureLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3,
            columnDefinition4,
            columnDefinition5,
            columnDefinition6});
            rowDefinition1.Height = 17;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition2.Height = 24;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition3.Height = 24;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition4.Height = 17;
            rowDefinition4.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition5.Height = 24;
            rowDefinition5.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition6.Height = 24;
            rowDefinition6.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition7.Height = 24;
            rowDefinition7.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition8.Height = 100;
            rowDefinition8.SizeType = System.Windows.Forms.SizeType.AutoSize;
            this.pictureLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3,
            rowDefinition4,
            rowDefinition5,
            rowDefinition6,
            rowDefinition7,
            rowDefinition8});
            this.pictureLayoutControlGroup.Size = new System.Drawing.Size(370, 248);
            resources.ApplyResources(this.pictureLayoutControlGroup, "pictureLayoutControlGroup");
            // 
            // lblImageControlLayoutControlItem
            // 
            this.lblImageControlLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblImageControlLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblImageControlLayoutControlItem.Control = this.lblImageControl;
            this.lblImageControlLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblImageControlLayoutControlItem.Name = "lblImageControlLayoutControlItem";
            this.lblImageControlLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 6;
            this.lblImageControlLayoutControlItem.Size = new System.Drawing.Size(370, 17);
            this.lblImageControlLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblImageControlLayoutControlItem.TextVisible = false;
            // 
            // lblImageControl1LayoutControlItem
            // 
            this.lblImageControl1LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblImageControl1LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblImageControl1LayoutControlItem.Control = this.lblImageControl1;
            resources.ApplyResources(this.lblImageControl1LayoutControlItem, "lblImageControl1LayoutControlItem");
            this.lblImageControl1LayoutControlItem.Location = new System.Drawing.Point(0, 65);
            this.lblImageControl1LayoutControlItem.Name = "lblImageControl1LayoutControlItem";
            this.lblImageControl1LayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 6;
            this.lblImageControl1LayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.lblImageControl1LayoutControlItem.Size = new System.Drawing.Size(370, 17);
            this.lblImageControl1LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblImageControl1LayoutControlItem.TextVisible = false;
            // 
            // lblCropLeftLayoutControlItem
            // 
            this.lblCropLeftLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblCropLeftLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblCropLeftLayoutControlItem.Control = this.lblCropLeft;
            this.lblCropLeftLayoutControlItem.Location = new System.Drawing.Point(10, 17);
            this.lblCropLeftLayoutControlItem.Name = "lblCropLeftLayoutControlItem";
            this.lblCropLeftLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblCropLeftLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblCropLeftLayoutControlItem.Size = new System.Drawing.Size(65, 24);
            this.lblCropLeftLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblCropLeftLayoutControlItem.TextVisible = false;
            // 
            // edtCropLeftLayoutControlItem
            // 
            this.edtCropLeftLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtCropLeftLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtCropLeftLayoutControlItem.Control = this.edtCropLeft;
            this.edtCropLeftLayoutControlItem.Location = new System.Drawing.Point(75, 17);
            this.edtCropLeftLayoutControlItem.Name = "edtCropLeftLayoutControlItem";
            this.edtCropLeftLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtCropLeftLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtCropLeftLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.edtCropLeftLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtCropLeftLayoutControlItem.TextVisible = false;
            // 
            // lblCropRightLayoutControlItem
            // 
            this.lblCropRightLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblCropRightLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblCropRightLayoutControlItem.Control = this.lblCropRight;
            this.lblCropRightLayoutControlItem.Location = new System.Drawing.Point(10, 41);
            this.lblCropRightLayoutControlItem.Name = "lblCropRightLayoutControlItem";
            this.lblCropRightLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblCropRightLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.lblCropRightLayoutControlItem.Size = new System.Drawing.Size(65, 24);
            this.lblCropRightLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblCropRightLayoutControlItem.TextVisible = false;
            // 
            // edtCropRightLayoutControlItem
            // 
            this.edtCropRightLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtCropRightLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtCropRightLayoutControlItem.Control = this.edtCropRight;
            this.edtCropRightLayoutControlItem.Location = new System.Drawing.Point(75, 41);
            this.edtCropRightLayoutControlItem.Name = "edtCropRightLayoutControlItem";
            this.edtCropRightLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtCropRightLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtCropRightLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.edtCropRightLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtCropRightLayoutControlItem.TextVisible = false;
            // 
            // edtCropTopLayoutControlItem
            // 
            this.edtCropTopLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtCropTopLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtCropTopLayoutControlItem.Control = this.edtCropTop;
            this.edtCropTopLayoutControlItem.Location = new System.Drawing.Point(286, 17);
            this.edtCropTopLayoutControlItem.Name = "edtCropTopLayoutControlItem";
            this.edtCropTopLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 5;
            this.edtCropTopLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtCropTopLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.edtCropTopLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtCropTopLayoutControlItem.TextVisible = false;
            // 
            // edtCropBottomLayoutControlItem
            // 
            this.edtCropBottomLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtCropBottomLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtCropBottomLayoutControlItem.Control = this.edtCropBottom;
            this.edtCropBottomLayoutControlItem.Location = new System.Drawing.Point(286, 41);
            this.edtCropBottomLayoutControlItem.Name = "edtCropBottomLayoutControlItem";
            this.edtCropBottomLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 5;
            this.edtCropBottomLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtCropBottomLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.edtCropBottomLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtCropBottomLayoutControlItem.TextVisible = false;
            // 
            // lblCropTopLayoutControlItem
            // 
            this.lblCropTopLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblCropTopLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblCropTopLayoutControlItem.Control = this.lblCropTop;
            this.lblCropTopLayoutControlItem.Location = new System.Drawing.Point(221, 17);
            this.lblCropTopLayoutControlItem.Name = "lblCropTopLayoutControlItem";
            this.lblCropTopLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 4;
            this.lblCropTopLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblCropTopLayoutControlItem.Size = new System.Drawing.Size(65, 24);
            this.lblCropTopLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblCropTopLayoutControlItem.TextVisible = false;
            // 
            // lblCropBottomLayoutControlItem
            // 
            this.lblCropBottomLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblCropBottomLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblCropBottomLayoutControlItem.Control = this.lblCropBottom;
            this.lblCropBottomLayoutControlItem.Location = new System.Drawing.Point(221, 41);
            this.lblCropBottomLayoutControlItem.Name = "lblCropBottomLayoutControlItem";
            this.lblCropBottomLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 4;
            this.lblCropBottomLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.lblCropBottomLayoutControlItem.Size = new System.Drawing.Size(65, 24);
            this.lblCropBottomLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblCropBottomLayoutControlItem.TextVisible = false;
            // 
            // lblColorLayoutControlItem
            // 
            this.lblColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblColorLayoutControlItem.Control = this.lblColor;
            this.lblColorLayoutControlItem.Location = new System.Drawing.Point(10, 82);
            this.lblColorLayoutControlItem.Name = "lblColorLayoutControlItem";
            this.lblColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblColorLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.lblColorLayoutControlItem.Size = new System.Drawing.Size(65, 24);
            this.lblColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblColorLayoutControlItem.TextVisible = false;
            // 
            // lblBrightnessLayoutControlItem
            // 
            this.lblBrightnessLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblBrightnessLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblBrightnessLayoutControlItem.Control = this.lblBrightness;
            this.lblBrightnessLayoutControlItem.Location = new System.Drawing.Point(10, 106);
            this.lblBrightnessLayoutControlItem.Name = "lblBrightnessLayoutControlItem";
            this.lblBrightnessLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblBrightnessLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.lblBrightnessLayoutControlItem.Size = new System.Drawing.Size(65, 24);
            this.lblBrightnessLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblBrightnessLayoutControlItem.TextVisible = false;
            // 
            // lblContrastLayoutControlItem
            // 
            this.lblContrastLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblContrastLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblContrastLayoutControlItem.Control = this.lblContrast;
            this.lblContrastLayoutControlItem.Location = new System.Drawing.Point(10, 130);
            this.lblContrastLayoutControlItem.Name = "lblContrastLayoutControlItem";
            this.lblContrastLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblContrastLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.lblContrastLayoutControlItem.Size = new System.Drawing.Size(65, 24);
            this.lblContrastLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblContrastLayoutControlItem.TextVisible = false;
            // 
            // zoomTrackBarContrastLayoutControlItem
            // 
            this.zoomTrackBarContrastLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.zoomTrackBarContrastLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.zoomTrackBarContrastLayoutControlItem.Control = this.zoomTrackBarContrast;
            this.zoomTrackBarContrastLayoutControlItem.Location = new System.Drawing.Point(75, 130);
            this.zoomTrackBarContrastLayoutControlItem.Name = "zoomTrackBarContrastLayoutControlItem";
            this.zoomTrackBarContrastLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.zoomTrackBarContrastLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.zoomTrackBarContrastLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.zoomTrackBarContrastLayoutControlItem.Size = new System.Drawing.Size(146, 24);
            this.zoomTrackBarContrastLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.zoomTrackBarContrastLayoutControlItem.TextVisible = false;
            // 
            // btnReset2LayoutControlItem
            // 
            this.btnReset2LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnReset2LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Bottom;
            this.btnReset2LayoutControlItem.Control = this.btnReset2;
            this.btnReset2LayoutControlItem.Location = new System.Drawing.Point(286, 154);
            this.btnReset2LayoutControlItem.Name = "btnReset2LayoutControlItem";
            this.btnReset2LayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 5;
            this.btnReset2LayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.btnReset2LayoutControlItem.Size = new System.Drawing.Size(84, 94);
            this.btnReset2LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnReset2LayoutControlItem.TextVisible = false;
            // 
            // zoomTrackBarBrigthnessLayoutControlItem
            // 
            this.zoomTrackBarBrigthnessLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.zoomTrackBarBrigthnessLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.zoomTrackBarBrigthnessLayoutControlItem.Control = this.zoomTrackBarBrigthness;
            this.zoomTrackBarBrigthnessLayoutControlItem.Location = new System.Drawing.Point(75, 106);
            this.zoomTrackBarBrigthnessLayoutControlItem.Name = "zoomTrackBarBrigthnessLayoutControlItem";
            this.zoomTrackBarBrigthnessLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.zoomTrackBarBrigthnessLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.zoomTrackBarBrigthnessLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.zoomTrackBarBrigthnessLayoutControlItem.Size = new System.Drawing.Size(146, 24);
            this.zoomTrackBarBrigthnessLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.zoomTrackBarBrigthnessLayoutControlItem.TextVisible = false;
            // 
            // edtBrightnessLayoutControlItem
            // 
            this.edtBrightnessLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtBrightnessLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtBrightnessLayoutControlItem.Control = this.edtBrightness;
            this.edtBrightnessLayoutControlItem.Location = new System.Drawing.Point(221, 106);
            this.edtBrightnessLayoutControlItem.Name = "edtBrightnessLayoutControlItem";
            this.edtBrightnessLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 4;
            this.edtBrightnessLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtBrightnessLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.edtBrightnessLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            this.edtBrightnessLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtBrightnessLayoutControlItem.TextVisible = false;
            // 
            // edtContrastLayoutControlItem
            // 
            this.edtContrastLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtContrastLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtContrastLayoutControlItem.Control = this.edtContrast;
            this.edtContrastLayoutControlItem.Location = new System.Drawing.Point(221, 130);
            this.edtContrastLayoutControlItem.Name = "edtContrastLayoutControlItem";
            this.edtContrastLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 4;
            this.edtContrastLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtContrastLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.edtContrastLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            this.edtContrastLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtContrastLayoutControlItem.TextVisible = false;
            // 
            // sizeLayoutControlGroup
            // 
            this.sizeLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblSizeAndRotateLayoutControlItem,
            this.lblHeightLayoutControlItem,
            this.edtHeightLayoutControlItem,
            this.lblWidthLayoutControlItem,
            this.edtWidthLayoutControlItem,
            this.lblRotationLayoutControlItem,
            this.edtRotationLayoutControlItem,
            this.lblScaleLayoutControlItem,
            this.lblScaleHeightLayoutControlItem,
            this.edtHeightPercentLayoutControlItem,
            this.lblScaleWidthLayoutControlItem,
            this.edtWidthPercentLayoutControlItem,
            this.chkLockAspectRatioLayoutControlItem,
            this.chkRelativeSizeLayoutControlItem,
            this.lblOriginalHeightLayoutControlItem,
            this.lblOriginalHeightValueLayoutControlItem,
            this.lblOriginalSizeLayoutControlItem,
            this.lblOriginalWidthLayoutControlItem,
            this.lblOriginalWidthValueLayoutControlItem,
            this.btnResetLayoutControlItem});
            this.sizeLayoutControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.sizeLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.sizeLayoutControlGroup.Name = "sizeLayoutControlGroup";
            columnDefinition7.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition7.Width = 10;
            columnDefinition8.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition8.Width = 75;
            columnDefinition9.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition9.Width = 84;
            columnDefinition10.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition10.Width = 42;
            columnDefinition11.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition11.Width = 75;
            columnDefinition12.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition12.Width = 84;
            this.sizeLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition7,
            columnDefinition8,
            columnDefinition9,
            columnDefinition10,
            columnDefinition11,
            columnDefinition12});
            rowDefinition9.Height = 17;
            rowDefinition9.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition10.Height = 24;
            rowDefinition10.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition11.Height = 24;
            rowDefinition11.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition12.Height = 17;
            rowDefinition12.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition13.Height = 24;
            rowDefinition13.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition14.Height = 24;
            rowDefinition14.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition15.Height = 24;
            rowDefinition15.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition16.Height = 17;
            rowDefinition16.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition17.Height = 24;
            rowDefinition17.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition18.Height = 100;
            rowDefinition18.SizeType = System.Windows.Forms.SizeType.AutoSize;
            this.sizeLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition9,
            rowDefinition10,
            rowDefinition11,
            rowDefinition12,
            rowDefinition13,
            rowDefinition14,
            rowDefinition15,
            rowDefinition16,
            rowDefinition17,
            rowDefinition18});
            this.sizeLayoutControlGroup.Size = new System.Drawing.Size(370, 248);
            resources.ApplyResources(this.sizeLayoutControlGroup, "sizeLayoutControlGroup");
            // 
            // lblSizeAndRotateLayoutControlItem
            // 
            this.lblSizeAndRotateLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblSizeAndRotateLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblSizeAndRotateLayoutControlItem.Control = this.lblSizeAndRotate;
            this.lblSizeAndRotateLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblSizeAndRotateLayoutControlItem.Name = "lblSizeAndRotateLayoutControlItem";
            this.lblSizeAndRotateLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 6;
            this.lblSizeAndRotateLayoutControlItem.Size = new System.Drawing.Size(370, 17);
            this.lblSizeAndRotateLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblSizeAndRotateLayoutControlItem.TextVisible = false;
            // 
            // lblHeightLayoutControlItem
            // 
            this.lblHeightLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblHeightLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblHeightLayoutControlItem.Control = this.lblHeight;
            this.lblHeightLayoutControlItem.Location = new System.Drawing.Point(10, 17);
            this.lblHeightLayoutControlItem.Name = "lblHeightLayoutControlItem";
            this.lblHeightLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblHeightLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblHeightLayoutControlItem.Size = new System.Drawing.Size(75, 24);
            this.lblHeightLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblHeightLayoutControlItem.TextVisible = false;
            // 
            // edtHeightLayoutControlItem
            // 
            this.edtHeightLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtHeightLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtHeightLayoutControlItem.Control = this.edtHeight;
            this.edtHeightLayoutControlItem.Location = new System.Drawing.Point(85, 17);
            this.edtHeightLayoutControlItem.Name = "edtHeightLayoutControlItem";
            this.edtHeightLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtHeightLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtHeightLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.edtHeightLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtHeightLayoutControlItem.TextVisible = false;
            // 
            // lblWidthLayoutControlItem
            // 
            this.lblWidthLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblWidthLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblWidthLayoutControlItem.Control = this.lblWidth;
            this.lblWidthLayoutControlItem.Location = new System.Drawing.Point(211, 17);
            this.lblWidthLayoutControlItem.Name = "lblWidthLayoutControlItem";
            this.lblWidthLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 4;
            this.lblWidthLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblWidthLayoutControlItem.Size = new System.Drawing.Size(75, 24);
            this.lblWidthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblWidthLayoutControlItem.TextVisible = false;
            // 
            // edtWidthLayoutControlItem
            // 
            this.edtWidthLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtWidthLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtWidthLayoutControlItem.Control = this.edtWidth;
            this.edtWidthLayoutControlItem.Location = new System.Drawing.Point(286, 17);
            this.edtWidthLayoutControlItem.Name = "edtWidthLayoutControlItem";
            this.edtWidthLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 5;
            this.edtWidthLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtWidthLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.edtWidthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtWidthLayoutControlItem.TextVisible = false;
            // 
            // lblRotationLayoutControlItem
            // 
            this.lblRotationLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblRotationLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblRotationLayoutControlItem.Control = this.lblRotation;
            this.lblRotationLayoutControlItem.Location = new System.Drawing.Point(10, 41);
            this.lblRotationLayoutControlItem.Name = "lblRotationLayoutControlItem";
            this.lblRotationLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblRotationLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.lblRotationLayoutControlItem.Size = new System.Drawing.Size(75, 24);
            this.lblRotationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblRotationLayoutControlItem.TextVisible = false;
            // 
            // edtRotationLayoutControlItem
            // 
            this.edtRotationLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtRotationLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtRotationLayoutControlItem.Control = this.edtRotation;
            this.edtRotationLayoutControlItem.Location = new System.Drawing.Point(85, 41);
            this.edtRotationLayoutControlItem.Name = "edtRotationLayoutControlItem";
            this.edtRotationLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtRotationLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtRotationLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.edtRotationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtRotationLayoutControlItem.TextVisible = false;
            // 
            // lblScaleLayoutControlItem
            // 
            this.lblScaleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblScaleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblScaleLayoutControlItem.Control = this.lblScale;
            this.lblScaleLayoutControlItem.Location = new System.Drawing.Point(0, 65);
            this.lblScaleLayoutControlItem.Name = "lblScaleLayoutControlItem";
            this.lblScaleLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 6;
            this.lblScaleLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.lblScaleLayoutControlItem.Size = new System.Drawing.Size(370, 17);
            this.lblScaleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblScaleLayoutControlItem.TextVisible = false;
            // 
            // lblScaleHeightLayoutControlItem
            // 
            this.lblScaleHeightLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblScaleHeightLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblScaleHeightLayoutControlItem.Control = this.lblScaleHeight;
            this.lblScaleHeightLayoutControlItem.Location = new System.Drawing.Point(10, 82);
            this.lblScaleHeightLayoutControlItem.Name = "lblScaleHeightLayoutControlItem";
            this.lblScaleHeightLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblScaleHeightLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.lblScaleHeightLayoutControlItem.Size = new System.Drawing.Size(75, 24);
            this.lblScaleHeightLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblScaleHeightLayoutControlItem.TextVisible = false;
            // 
            // edtHeightPercentLayoutControlItem
            // 
            this.edtHeightPercentLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtHeightPercentLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtHeightPercentLayoutControlItem.Control = this.edtHeightPercent;
            this.edtHeightPercentLayoutControlItem.Location = new System.Drawing.Point(85, 82);
            this.edtHeightPercentLayoutControlItem.Name = "edtHeightPercentLayoutControlItem";
            this.edtHeightPercentLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtHeightPercentLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.edtHeightPercentLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.edtHeightPercentLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtHeightPercentLayoutControlItem.TextVisible = false;
            // 
            // lblScaleWidthLayoutControlItem
            // 
            this.lblScaleWidthLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblScaleWidthLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblScaleWidthLayoutControlItem.Control = this.lblScaleWidth;
            this.lblScaleWidthLayoutControlItem.Location = new System.Drawing.Point(211, 82);
            this.lblScaleWidthLayoutControlItem.Name = "lblScaleWidthLayoutControlItem";
            this.lblScaleWidthLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 4;
            this.lblScaleWidthLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.lblScaleWidthLayoutControlItem.Size = new System.Drawing.Size(75, 24);
            this.lblScaleWidthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblScaleWidthLayoutControlItem.TextVisible = false;
            // 
            // edtWidthPercentLayoutControlItem
            // 
            this.edtWidthPercentLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtWidthPercentLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtWidthPercentLayoutControlItem.Control = this.edtWidthPercent;
            this.edtWidthPercentLayoutControlItem.Location = new System.Drawing.Point(286, 82);
            this.edtWidthPercentLayoutControlItem.Name = "edtWidthPercentLayoutControlItem";
            this.edtWidthPercentLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 5;
            this.edtWidthPercentLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.edtWidthPercentLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.edtWidthPercentLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtWidthPercentLayoutControlItem.TextVisible = false;
            // 
            // chkLockAspectRatioLayoutControlItem
            // 
            this.chkLockAspectRatioLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkLockAspectRatioLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkLockAspectRatioLayoutControlItem.Control = this.chkLockAspectRatio;
            this.chkLockAspectRatioLayoutControlItem.Location = new System.Drawing.Point(10, 106);
            this.chkLockAspectRatioLayoutControlItem.Name = "chkLockAspectRatioLayoutControlItem";
            this.chkLockAspectRatioLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.chkLockAspectRatioLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 5;
            this.chkLockAspectRatioLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.chkLockAspectRatioLayoutControlItem.Size = new System.Drawing.Size(360, 24);
            this.chkLockAspectRatioLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkLockAspectRatioLayoutControlItem.TextVisible = false;
            // 
            // chkRelativeSizeLayoutControlItem
            // 
            this.chkRelativeSizeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkRelativeSizeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkRelativeSizeLayoutControlItem.Control = this.chkRelativeSize;
            this.chkRelativeSizeLayoutControlItem.Location = new System.Drawing.Point(10, 130);
            this.chkRelativeSizeLayoutControlItem.Name = "chkRelativeSizeLayoutControlItem";
            this.chkRelativeSizeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.chkRelativeSizeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 5;
            this.chkRelativeSizeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.chkRelativeSizeLayoutControlItem.Size = new System.Drawing.Size(360, 24);
            this.chkRelativeSizeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkRelativeSizeLayoutControlItem.TextVisible = false;
            // 
            // lblOriginalHeightLayoutControlItem
            // 
            this.lblOriginalHeightLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblOriginalHeightLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblOriginalHeightLayoutControlItem.Control = this.lblOriginalHeight;
            this.lblOriginalHeightLayoutControlItem.Location = new System.Drawing.Point(10, 171);
            this.lblOriginalHeightLayoutControlItem.MaxSize = new System.Drawing.Size(39, 24);
            this.lblOriginalHeightLayoutControlItem.MinSize = new System.Drawing.Size(39, 24);
            this.lblOriginalHeightLayoutControlItem.Name = "lblOriginalHeightLayoutControlItem";
            this.lblOriginalHeightLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblOriginalHeightLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.lblOriginalHeightLayoutControlItem.Size = new System.Drawing.Size(75, 24);
            this.lblOriginalHeightLayoutControlItem.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.lblOriginalHeightLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblOriginalHeightLayoutControlItem.TextVisible = false;
            // 
            // lblOriginalHeightValueLayoutControlItem
            // 
            this.lblOriginalHeightValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblOriginalHeightValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblOriginalHeightValueLayoutControlItem.Control = this.lblOriginalHeightValue;
            this.lblOriginalHeightValueLayoutControlItem.Location = new System.Drawing.Point(85, 171);
            this.lblOriginalHeightValueLayoutControlItem.Name = "lblOriginalHeightValueLayoutControlItem";
            this.lblOriginalHeightValueLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.lblOriginalHeightValueLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.lblOriginalHeightValueLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.lblOriginalHeightValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblOriginalHeightValueLayoutControlItem.TextVisible = false;
            // 
            // lblOriginalSizeLayoutControlItem
            // 
            this.lblOriginalSizeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblOriginalSizeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblOriginalSizeLayoutControlItem.Control = this.lblOriginalSize;
            this.lblOriginalSizeLayoutControlItem.Location = new System.Drawing.Point(0, 154);
            this.lblOriginalSizeLayoutControlItem.Name = "lblOriginalSizeLayoutControlItem";
            this.lblOriginalSizeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 6;
            this.lblOriginalSizeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.lblOriginalSizeLayoutControlItem.Size = new System.Drawing.Size(370, 17);
            this.lblOriginalSizeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblOriginalSizeLayoutControlItem.TextVisible = false;
            // 
            // lblOriginalWidthLayoutControlItem
            // 
            this.lblOriginalWidthLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblOriginalWidthLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblOriginalWidthLayoutControlItem.Control = this.lblOriginalWidth;
            this.lblOriginalWidthLayoutControlItem.Location = new System.Drawing.Point(211, 171);
            this.lblOriginalWidthLayoutControlItem.Name = "lblOriginalWidthLayoutControlItem";
            this.lblOriginalWidthLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 4;
            this.lblOriginalWidthLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.lblOriginalWidthLayoutControlItem.Size = new System.Drawing.Size(75, 24);
            this.lblOriginalWidthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblOriginalWidthLayoutControlItem.TextVisible = false;
            // 
            // lblOriginalWidthValueLayoutControlItem
            // 
            this.lblOriginalWidthValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblOriginalWidthValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblOriginalWidthValueLayoutControlItem.Control = this.lblOriginalWidthValue;
            this.lblOriginalWidthValueLayoutControlItem.Location = new System.Drawing.Point(286, 171);
            this.lblOriginalWidthValueLayoutControlItem.Name = "lblOriginalWidthValueLayoutControlItem";
            this.lblOriginalWidthValueLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 5;
            this.lblOriginalWidthValueLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.lblOriginalWidthValueLayoutControlItem.Size = new System.Drawing.Size(84, 24);
            this.lblOriginalWidthValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblOriginalWidthValueLayoutControlItem.TextVisible = false;
            // 
            // btnResetLayoutControlItem
            // 
            this.btnResetLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnResetLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Bottom;
            this.btnResetLayoutControlItem.Control = this.btnReset;
            this.btnResetLayoutControlItem.Location = new System.Drawing.Point(286, 195);
            this.btnResetLayoutControlItem.Name = "btnResetLayoutControlItem";
            this.btnResetLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 5;
            this.btnResetLayoutControlItem.OptionsTableLayoutItem.RowIndex = 9;
            this.btnResetLayoutControlItem.Size = new System.Drawing.Size(84, 53);
            this.btnResetLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnResetLayoutControlItem.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(400, 241);
            // 
            // edtColorType
            // 
            resources.ApplyResources(this.edtColorType, "edtColorType");
            this.edtColorType.Name = "edtColorType";
            this.edtColorType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtColorType.Properties.Buttons"))))});
            this.edtColorType.Properties.DropDownRows = 8;
            this.edtColorType.Properties.NullText = resources.GetString("edtColorType.Properties.NullText");
            this.edtColorType.Properties.ShowFooter = false;
            this.edtColorType.Properties.ShowHeader = false;
            this.edtColorType.StyleController = this.formatPictureFormLayoutControl;
            // 
            // edtColorTypeLayoutControlItem
            // 
            this.edtColorTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtColorTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtColorTypeLayoutControlItem.Control = this.edtColorType;
            this.edtColorTypeLayoutControlItem.Location = new System.Drawing.Point(75, 82);
            this.edtColorTypeLayoutControlItem.Name = "edtColorTypeLayoutControlItem";
            this.edtColorTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtColorTypeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtColorTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.edtColorTypeLayoutControlItem.Size = new System.Drawing.Size(146, 24);
            this.edtColorTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtColorTypeLayoutControlItem.TextVisible = false;
            // 
            // FormatPictureForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.formatPictureFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormatPictureForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.edtWidthPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formatPictureFormLayoutControl)).EndInit();
            this.formatPictureFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtContrast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarContrast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBrightness.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarBrigthness.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarBrigthness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropBottom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropRight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropTop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropLeft.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeightPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRelativeSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockAspectRatio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRotation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImageControlLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImageControl1LayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCropLeftLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropLeftLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCropRightLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropRightLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropTopLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCropBottomLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCropTopLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCropBottomLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblColorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBrightnessLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblContrastLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarContrastLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReset2LayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarBrigthnessLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBrightnessLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtContrastLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sizeLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSizeAndRotateLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHeightLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeightLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblWidthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRotationLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRotationLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScaleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScaleHeightLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeightPercentLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScaleWidthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidthPercentLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockAspectRatioLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRelativeSizeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalHeightLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalHeightValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalSizeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalWidthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOriginalWidthValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnResetLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtColorType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtColorTypeLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private CYMENEX.XtraEditors.SimpleButton btnOk;
        private CYMENEX.XtraEditors.SimpleButton btnCancel;
        private CYMENEX.XtraEditors.LabelControl lblSizeAndRotate;
        private CYMENEX.XtraEditors.LabelControl lblWidth;
        private CYMENEX.XtraEditors.LabelControl lblHeight;
        private CYMENEX.XtraEditors.LabelControl lblScaleHeight;
        private CYMENEX.XtraEditors.LabelControl lblScale;
        private CYMENEX.XtraEditors.SpinEdit edtRotation;
        private CYMENEX.XtraEditors.LabelControl lblRotation;
        private CYMENEX.XtraEditors.LabelControl lblScaleWidth;
        private CYMENEX.XtraEditors.SimpleButton btnReset;
        private CYMENEX.XtraEditors.LabelControl lblOriginalWidth;
        private CYMENEX.XtraEditors.LabelControl lblOriginalHeight;
        private CYMENEX.XtraEditors.LabelControl lblOriginalSize;
        private CYMENEX.XtraEditors.CheckEdit chkRelativeSize;
        private CYMENEX.XtraEditors.CheckEdit chkLockAspectRatio;
        private CYMENEX.XtraEditors.LabelControl lblBrightness;
        private CYMENEX.XtraEditors.LabelControl lblColor;
        private CYMENEX.XtraEditors.LabelControl lblImageControl;
        private CYMENEX.XtraEditors.LabelControl lblCropBottom;
        private CYMENEX.XtraEditors.LabelControl lblCropRight;
        private CYMENEX.XtraEditors.LabelControl lblCropTop;
        private CYMENEX.XtraEditors.LabelControl lblCropLeft;
        private CYMENEX.XtraEditors.SimpleButton btnReset2;
        private CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit edtColorType;
        private CYMENEX.XtraEditors.SpinEdit edtBrightness;
        private CYMENEX.XtraEditors.SpinEdit edtContrast;
        private CYMENEX.XtraEditors.LabelControl lblContrast;
        private CYMENEX.XtraEditors.LabelControl lblOriginalWidthValue;
        private CYMENEX.XtraEditors.LabelControl lblOriginalHeightValue;
        private CYMENEX.IxriVik.Design.RichTextIndentEdit edtWidth;
        private CYMENEX.IxriVik.Design.RichTextIndentEdit edtHeight;
        private CYMENEX.XtraEditors.SpinEdit edtWidthPercent;
        private CYMENEX.XtraEditors.SpinEdit edtHeightPercent;
        private CYMENEX.IxriVik.Design.RichTextIndentEdit edtCropBottom;
        private CYMENEX.IxriVik.Design.RichTextIndentEdit edtCropRight;
        private CYMENEX.IxriVik.Design.RichTextIndentEdit edtCropTop;
        private CYMENEX.IxriVik.Design.RichTextIndentEdit edtCropLeft;
        private CYMENEX.XtraEditors.ZoomTrackBarControl zoomTrackBarContrast;
        private CYMENEX.XtraEditors.ZoomTrackBarControl zoomTrackBarBrigthness;
        private CYMENEX.XtraLayout.LayoutControl formatPictureFormLayoutControl;
        private CYMENEX.XtraLayout.LayoutControlGroup Root;
        private CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private CYMENEX.XtraLayout.TabbedControlGroup tabbedGroup;
        private CYMENEX.XtraLayout.LayoutControlGroup pictureLayoutControlGroup;
        private CYMENEX.XtraLayout.LayoutControlItem lblImageControlLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlGroup sizeLayoutControlGroup;
        private CYMENEX.XtraLayout.LayoutControlItem lblSizeAndRotateLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblHeightLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtHeightLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblWidthLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtWidthLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblRotationLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtRotationLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblScaleLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblScaleHeightLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtHeightPercentLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblScaleWidthLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtWidthPercentLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem chkLockAspectRatioLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem chkRelativeSizeLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblOriginalHeightLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblOriginalHeightValueLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblOriginalSizeLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblOriginalWidthLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblOriginalWidthValueLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem btnResetLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private CYMENEX.XtraEditors.LabelControl lblImageControl1;
        private CYMENEX.XtraLayout.LayoutControlItem lblImageControl1LayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblCropLeftLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtCropLeftLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblCropRightLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtCropRightLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtCropTopLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtCropBottomLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblCropTopLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblCropBottomLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblColorLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtColorTypeLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblBrightnessLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem zoomTrackBarBrigthnessLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtBrightnessLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblContrastLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem zoomTrackBarContrastLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtContrastLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem btnReset2LayoutControlItem;

    }
}
