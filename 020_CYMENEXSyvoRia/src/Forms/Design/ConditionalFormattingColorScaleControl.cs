/*
 * Lets a user edit a color-scale conditional formatting rule by binding the designer-built editors
 * to a view model and drawing a gradient preview of the chosen colors. InitializeViewModel must be
 * called after construction. It stores the view model, binds the editors, hooks the view model's
 * type-change event and the preview panel's paint, then sets the middle-point visibility.
 * Completed color bindings repaint the preview. A switch of scale type refreshes the point colors
 * and shows or hides the middle column.
 */
namespace CYMENEX.SyvoRia.Forms.Design {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraLayout.Utils;
    using CYMENEX.Utils;

    [DXToolboxItem(false)]
    public partial class ConditionalFormattingColorScaleControl : XtraUserControl {
        /// <summary>
        /// Null until InitializeViewModel runs; the handlers that read it are attached only after
        /// it is assigned.
        /// </summary>
        ConditionalFormattingRuleViewModelBase viewModel;

        public ConditionalFormattingColorScaleControl() {
            InitializeComponent();
        }
        public void InitializeViewModel(ConditionalFormattingRuleViewModelBase viewModel) {
            // A null argument is rejected before any state is stored; a second call would add
            // bindings to the same editor properties again, which Windows Forms rejects with an
            // exception.
            Guard.ArgumentNotNull(viewModel, "viewModel");

            this.viewModel = viewModel;
            SetBindings();
            SubscribeEvents();
            SetMiddlePointControlsVisibility();
        }
        /// <summary>
        /// Every binding uses OnPropertyChanged, so the view model is updated on each edit rather
        /// than on validation. Only the low and high value editors have their Enabled state bound;
        /// the middle value editor stays enabled.
        /// </summary>
        void SetBindings() {
            edtFormatStyle.Properties.DataSource = viewModel.FormatCellsBasedOnValuesTypeList;
            edtFormatStyle.DataBindings.Add("EditValue", viewModel, "FormatCellsBasedOnValuesTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);

            edtLowPointValue.DataBindings.Add("Enabled", viewModel, "LowPointValueEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            edtHighPointValue.DataBindings.Add("Enabled", viewModel, "HighPointValueEnabled", false, DataSourceUpdateMode.OnPropertyChanged);

            edtLowPointValueType.Properties.DataSource = viewModel.LowPointValueTypeList;
            edtLowPointValueType.DataBindings.Add("EditValue", viewModel, "LowPointValueTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);

            edtMiddlePointValueType.Properties.DataSource = viewModel.MiddlePointValueTypeList;
            edtMiddlePointValueType.DataBindings.Add("EditValue", viewModel, "MiddlePointValueTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);

            edtHighPointValueType.Properties.DataSource = viewModel.HighPointValueTypeList;
            edtHighPointValueType.DataBindings.Add("EditValue", viewModel, "HighPointValueTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);


            edtLowPointValue.DataBindings.Add("EditValue", viewModel, "LowPointValue", false, DataSourceUpdateMode.OnPropertyChanged);
            edtMiddlePointValue.DataBindings.Add("EditValue", viewModel, "MiddlePointValue", false, DataSourceUpdateMode.OnPropertyChanged);
            edtHighPointValue.DataBindings.Add("EditValue", viewModel, "HighPointValue", false, DataSourceUpdateMode.OnPropertyChanged);

            // Unlike the other bindings, formatting is on for the three color bindings.
            // BindingComplete fires after each transfer in either direction, and each handler
            // repaints the preview.
            edtLowPointColor.DataBindings.Add("EditValue", this.viewModel, "LowPointColor", true, DataSourceUpdateMode.OnPropertyChanged).BindingComplete += OnLowPointColorBindingComplete;
            edtMiddlePointColor.DataBindings.Add("EditValue", this.viewModel, "MiddlePointColor", true, DataSourceUpdateMode.OnPropertyChanged).BindingComplete += OnMiddlePointColorBindingComplete;
            edtHighPointColor.DataBindings.Add("EditValue", this.viewModel, "HighPointColor", true, DataSourceUpdateMode.OnPropertyChanged).BindingComplete += OnHighPointColorBindingComplete;
        }
        void SubscribeEvents() {
            this.viewModel.FormatCellsBasedOnValuesTypeChanged += OnFormatCellsBasedOnValuesTypeChanged;
            this.drawPanel.Paint += OnDrawPanelPaint;
        }
        void SetMiddlePointControlsVisibility() {
            // Shows or hides the header, type, value and color items of the middle column
            // together. BeginUpdate/EndUpdate batch the relayout, and finally ensures EndUpdate
            // runs even if a setter throws.
            LayoutVisibility visibility = viewModel.ConditionalFormattingHasMiddlePointColorScale ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutControlGroup1.BeginUpdate();
            try {
                lblMidpointLayoutControlItem.Visibility = visibility;
                edtMiddlePointValueTypeLayoutControlItem.Visibility = visibility;
                edtMiddlePointValueLayoutControlItem.Visibility = visibility;
                edtMiddlePointColorLayoutControlItem.Visibility = visibility;
            } finally {
                layoutControlGroup1.EndUpdate();
            }
        }
        void OnFormatCellsBasedOnValuesTypeChanged(object sender, EventArgs e) {
            // Only the two- and three-color scale types react; any other type leaves colors and
            // visibility unchanged. Colors are refreshed before the middle column is shown or
            // hidden.
            if (this.viewModel.FormatCellsBasedOnValuesType == ConditionalFormattingCellsBasedOnValuesType.TwoColorScale || this.viewModel.FormatCellsBasedOnValuesType == ConditionalFormattingCellsBasedOnValuesType.ThreeColorScale) {
                this.viewModel.UpdatePointsColorValues();
                SetMiddlePointControlsVisibility();
            }
        }
        void OnDrawPanelPaint(object sender, PaintEventArgs e) {
            LinearGradientBrush brush;
            // At angle 0 the gradient runs left to right from the low color to the high color.
            if (!this.viewModel.ConditionalFormattingHasMiddlePointColorScale) {
                brush = new LinearGradientBrush(drawPanel.ClientRectangle, viewModel.LowPointColor, viewModel.HighPointColor, 0, false);
            } else {
                // The Black endpoints are placeholders that InterpolationColors replaces. The
                // middle color sits at half the width, so on a 200-pixel panel it falls at x =
                // 100.
                brush = new LinearGradientBrush(drawPanel.ClientRectangle, Color.Black, Color.Black, 0, false);
                ColorBlend cblend = new ColorBlend();
                cblend.Positions = new float[] { 0f, 0.5f, 1f };
                cblend.Colors = new Color[] { viewModel.LowPointColor, viewModel.MiddlePointColor, viewModel.HighPointColor };
                brush.InterpolationColors = cblend;
            }
            e.Graphics.FillRectangle(brush, this.drawPanel.ClientRectangle);
        }
        void OnLowPointColorBindingComplete(object sender, BindingCompleteEventArgs e) {
            // Refresh invalidates the panel and repaints it at once, so the preview follows each
            // color change.
            drawPanel.Refresh();
        }
        void OnMiddlePointColorBindingComplete(object sender, BindingCompleteEventArgs e) {
            drawPanel.Refresh();
        }
        void OnHighPointColorBindingComplete(object sender, BindingCompleteEventArgs e) {
            drawPanel.Refresh();
        }
    }
}
