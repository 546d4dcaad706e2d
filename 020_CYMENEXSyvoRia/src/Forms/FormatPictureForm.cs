/*
 * A dialog that edits a picture's size, rotation, crop, color type, brightness and contrast
 * through one view model, which every handler reads and writes. The constructor creates the
 * controls and then fills the size tab and the picture tab. The percent, check, color, brightness
 * and contrast editors are data-bound with OnPropertyChanged. The height, width and crop editors
 * are set by hand and write back from their ValueChanged handlers. When one size value changes,
 * the other editors are reloaded from the view model, so whatever the view model derives is shown
 * at once.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.IxriVik.Design;

namespace CYMENEX.SyvoRia.Forms {
    public partial class FormatPictureForm : XtraForm {
        /// <summary>
        /// Shared by every handler; it is set only by the constructor that takes a view model.
        /// </summary>
        readonly FormatPictureViewModel viewModel;

        /// <summary>
        /// Leaves viewModel unset and does not call InitializeComponent, so the form gets no child
        /// controls.
        /// </summary>
        public FormatPictureForm() { }
        public FormatPictureForm(FormatPictureViewModel viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;
            // InitializeComponent must run before the tab setup, because that setup sets
            // properties on the controls it creates.
            InitializeComponent();
            InitializeSizeTab();
            InitializePictureTab();
        }
        void InitializeSizeTab() {
            lblOriginalHeightValue.Text = viewModel.OriginalHeightValue;
            lblOriginalWidthValue.Text = viewModel.OriginalWidthValue;
            lblRotation.Enabled = viewModel.RotationEnabled;
            edtRotation.Enabled = viewModel.RotationEnabled;
            edtRotation.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            edtHeightPercent.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            edtWidthPercent.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            edtHeightPercent.Properties.EditMask = "##### %%";
            edtWidthPercent.Properties.EditMask = "##### %%";
            // OnPropertyChanged pushes each percent edit into the view model at once. The designer
            // also hooks ValueChanged on these editors, so the same edit then refreshes the height
            // and width editors.
            edtHeightPercent.DataBindings.Add("EditValue", viewModel, "HeightInPercents", true, DataSourceUpdateMode.OnPropertyChanged);
            edtWidthPercent.DataBindings.Add("EditValue", viewModel, "WidthInPercents", true, DataSourceUpdateMode.OnPropertyChanged);
            chkLockAspectRatio.DataBindings.Add("Checked", viewModel, "LockAspectRatio", true, DataSourceUpdateMode.OnPropertyChanged);
            chkRelativeSize.DataBindings.Add("Checked", viewModel, "RelativeResize", true, DataSourceUpdateMode.OnPropertyChanged);
            // Height and width accept 0 through MaxSizeValue, while the crop editors also accept
            // negative values.
            InitializeMeasurementEdit(edtHeight, viewModel.HeightValue, 0, viewModel.MaxSizeValue);
            InitializeMeasurementEdit(edtWidth, viewModel.WidthValue, 0, viewModel.MaxSizeValue);
        }
        void InitializePictureTab() {
            edtBrightness.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            edtContrast.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            edtColorType.Properties.DataSource = viewModel.ColorTypeDataSource;
            edtColorType.DataBindings.Add("EditValue", viewModel, "ColorTypeValue", true, DataSourceUpdateMode.OnPropertyChanged);
            edtBrightness.DataBindings.Add("EditValue", viewModel, "Brightness", true, DataSourceUpdateMode.OnPropertyChanged);
            edtContrast.DataBindings.Add("EditValue", viewModel, "Contrast", true, DataSourceUpdateMode.OnPropertyChanged);
            // Brightness and contrast are each bound to both a spin edit and a track bar, and the
            // two controls share one view model property.
            zoomTrackBarBrigthness.DataBindings.Add("Value", viewModel, "Brightness", true, DataSourceUpdateMode.OnPropertyChanged);
            zoomTrackBarContrast.DataBindings.Add("Value", viewModel, "Contrast", true, DataSourceUpdateMode.OnPropertyChanged);
            InitializeCropEdit(edtCropLeft, viewModel.CropLeftValue);
            InitializeCropEdit(edtCropRight, viewModel.CropRightValue);
            InitializeCropEdit(edtCropTop, viewModel.CropTopValue);
            InitializeCropEdit(edtCropBottom, viewModel.CropBottomValue);
        }
        void InitializeCropEdit(RichTextIndentEdit edit, string value) {
            // The range is symmetric around zero; for example, a MaxSizeValue of 100 gives crop
            // limits of -100 through 100.
            InitializeMeasurementEdit(edit, value, -viewModel.MaxSizeValue, viewModel.MaxSizeValue);
        }
        void InitializeMeasurementEdit(RichTextIndentEdit edit, string value, int minValue, int maxValue) {
            // Unit type, converter and range are set before EditValue, which is assigned last.
            edit.Properties.DefaultUnitType = viewModel.DefaultUnit;
            edit.ValueUnitConverter = viewModel.Control.InnerControl.DocumentModel.UnitConverter;
            edit.Properties.MinValue = minValue;
            edit.Properties.MaxValue = maxValue;
            edit.EditValue = value;
        }
        void btnOk_Click(object sender, EventArgs e) {
            // The flag is set before DialogResult; setting DialogResult on a modal form closes it.
            viewModel.IsUpdateAllowed = true;
            this.DialogResult = DialogResult.OK;
        }
        void edtHeight_ValueChanged(object sender, EventArgs e) {
            // Value is null when the text does not yield a number, and such input is skipped.
            if (edtHeight.Value.HasValue) {
                viewModel.Height = (float)edtHeight.Value.Value;
                // Width is reloaded from the view model after Height is written, so the editor
                // shows the width the view model now holds.
                edtWidth.EditValue = viewModel.WidthValue;
                UpdateHeightAndWidthInPercents();
            }
        }
        void edtWidth_ValueChanged(object sender, EventArgs e) {
            if (edtWidth.Value.HasValue) {
                viewModel.Width = (float)edtWidth.Value.Value;
                edtHeight.EditValue = viewModel.HeightValue;
                UpdateHeightAndWidthInPercents();
            }
        }
        void edtHeightPercent_ValueChanged(object sender, EventArgs e) {
            // The view model already has the new percent through the binding, so only the absolute
            // editors are refreshed.
            UpdateHeightAndWidth();
        }
        void edtWidthPercent_ValueChanged(object sender, EventArgs e) {
            UpdateHeightAndWidth();
        }
        void edtHeight_Spin(object sender, CYMENEX.XtraEditors.Controls.SpinEventArgs e) {
            // The spin steps the text, and the editors are then reloaded from the view model's
            // values.
            UpdateHeightAndWidth();
        }
        void edtWidth_Spin(object sender, CYMENEX.XtraEditors.Controls.SpinEventArgs e) {
            UpdateHeightAndWidth();
        }
        void UpdateHeightAndWidthInPercents() {
            // The percent handlers are detached while the percent editors are written, so these
            // writes do not run UpdateHeightAndWidth. The finally block reattaches them even if a
            // write throws.
            edtHeightPercent.ValueChanged -= new System.EventHandler(this.edtHeightPercent_ValueChanged);
            edtWidthPercent.ValueChanged -= new System.EventHandler(this.edtWidthPercent_ValueChanged);
            try {
                edtHeightPercent.EditValue = viewModel.HeightInPercents;
                edtWidthPercent.EditValue = viewModel.WidthInPercents;
            }
            finally {
                edtHeightPercent.ValueChanged += new System.EventHandler(this.edtHeightPercent_ValueChanged);
                edtWidthPercent.ValueChanged += new System.EventHandler(this.edtWidthPercent_ValueChanged);
            }
        }
        void UpdateHeightAndWidth() {
            // Only an editor that currently holds a usable value is overwritten.
            if (edtHeight.Value.HasValue)
                edtHeight.EditValue = viewModel.HeightValue;
            if (edtWidth.Value.HasValue)
                edtWidth.EditValue = viewModel.WidthValue;
        }
        void btnReset_Click(object sender, EventArgs e) {
            // Unlike btnReset2_Click, this handler assigns no editor afterward.
            viewModel.ResetSizesTab();
        }
        void edtCropLeft_ValueChanged(object sender, EventArgs e) {
            // Each crop handler passes the parsed value to the view model; text without a value is
            // skipped.
            if (edtCropLeft.Value.HasValue)
                viewModel.CropLeft = (float)edtCropLeft.Value.Value;
        }
        void edtCropRight_ValueChanged(object sender, EventArgs e) {
            if (edtCropRight.Value.HasValue)
                viewModel.CropRight = (float)edtCropRight.Value.Value;
        }
        void edtCropTop_ValueChanged(object sender, EventArgs e) {
            if (edtCropTop.Value.HasValue)
                viewModel.CropTop = (float)edtCropTop.Value.Value;
        }
        void edtCropBottom_ValueChanged(object sender, EventArgs e) {
            if (edtCropBottom.Value.HasValue)
                viewModel.CropBottom = (float)edtCropBottom.Value.Value;
        }
        void edtCropLeft_Spin(object sender, CYMENEX.XtraEditors.Controls.SpinEventArgs e) {
            // After a spin, the editor text is replaced by the view model's crop value.
            edtCropLeft.EditValue = viewModel.CropLeftValue;
        }
        void edtCropRight_Spin(object sender, CYMENEX.XtraEditors.Controls.SpinEventArgs e) {
            edtCropRight.EditValue = viewModel.CropRightValue;
        }
        void edtCropTop_Spin(object sender, CYMENEX.XtraEditors.Controls.SpinEventArgs e) {
            edtCropTop.EditValue = viewModel.CropTopValue;
        }
        void edtCropBottom_Spin(object sender, CYMENEX.XtraEditors.Controls.SpinEventArgs e) {
            edtCropBottom.EditValue = viewModel.CropBottomValue;
        }
        void btnReset2_Click(object sender, EventArgs e) {
            viewModel.ResetPictureTab();
            // The crop editors are not data-bound, so they are reloaded by hand after the reset.
            edtCropLeft.EditValue = viewModel.CropLeftValue;
            edtCropRight.EditValue = viewModel.CropRightValue;
            edtCropTop.EditValue = viewModel.CropTopValue;
            edtCropBottom.EditValue = viewModel.CropBottomValue;
        }
    }
}
