/*
 * Shows one parameter editor next to a description label in a two-column table. It keeps the label
 * column width and the control's minimum and maximum sizes in step with the editor's minimum size
 * and the measured description text. Setting Description, Editor or the size properties updates
 * the stored values and then calls SetLabelWidth and Arrange. OnSizeChanged works out the label
 * width again from the current width. During a DPI change the description is measured again, and
 * width work is held off by dpiChangeStarted until the parent has rescaled. The accessible name
 * includes the description.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Helpers;
using CYMENEX.Utils.Layout;
using CYMENEX.XtraEditors;
using CYMENEX.XtraReports.Parameters;

namespace CYMENEX.XtraReports.ParameterPanel
{
    [ToolboxItem(false)]
    public partial class ParameterItemUserControl : XtraUserControl
    {
        class ParameterItemUserControlAccessible : BaseControlAccessible
        {
            public ParameterItemUserControlAccessible(System.Windows.Forms.Control control) : base(control)
            {
            }

            public string DescriptionAccessible { get; set; }

            protected override string GetName()
            {
                // For example, the description "Start date" gives "parameter Start date value";
                // DescriptionAccessible is refreshed each time the accessibility instance is
                // requested.
                return "parameter " + DescriptionAccessible + " value";
            }
        }

        ParameterItemUserControlAccessible accessible;
        public const int EditorMinimumHeight = 22;

        /// <summary>
        /// The editor width floor starts at MinEditorWidth with no height floor, and the label's
        /// maximum height is EditorMinimumHeight.
        /// </summary>
        Size editorMinSize = new Size(ParameterLayoutItem.MinEditorWidth, 0);
        Size labelMaxSize = new Size(ParameterLayoutItem.MaxLabelWidth, EditorMinimumHeight);
        Size labelMinSize = new Size(ParameterLayoutItem.MinLabelWidth, 0);
        readonly ScaleHelper dpiAwareScaleHelper;
        /// <summary>
        /// True from DoDpiChange until DoDpiChangeAfterParent; OnSizeChanged does nothing while it
        /// is set.
        /// </summary>
        bool dpiChangeStarted = false;

        public string Description
        {
            get => labelControl1.Text;
            set
            {
                // The text is measured before Arrange runs, so Arrange uses the new
                // DescriptionSize; the label column is reset to its maximum width.
                labelControl1.Text = value;
                DescriptionSize = CalcLabelSize(labelControl1);
                SetLabelWidth(LabelMaxSize.Width);
                Arrange();
            }
        }
        public Size DescriptionSize { get; private set; }

        public Size EditorMinSize
        {
            get
            {
                return editorMinSize;
            }
            set
            {
                SetEditorMinSizeValue(value);
                Arrange();
            }
        }

        void SetEditorMinSizeValue(Size minSize)
        {
            // Takes the larger value in each dimension of the requested size and the editor's
            // current minimum, so a request of (100,0) against an editor minimum of (150,20) gives
            // (150,20); the result is written back to the editor, so while the same editor stays
            // in place the values never shrink. Editor must already be set.
            editorMinSize = new Size(Math.Max(minSize.Width, Editor.MinimumSize.Width), Math.Max(minSize.Height, Editor.MinimumSize.Height));
            Editor.MinimumSize = EditorMinSize;
        }

        public Control Editor
        {
            // The editor is the first child of editorHost, or null while there is none.
            get => editorHost.Controls.Count > 0 ? editorHost.Controls[0] : null;
            set
            {
                value.Dock = DockStyle.Fill;
                value.Margin = new Padding();
                editorHost.Controls.Add(value);
                // Applies the stored minimum size to the new editor, raising it to at least the
                // editor's own minimum.
                SetEditorMinSizeValue(EditorMinSize);
                Arrange();
            }
        }

        public Size LabelMaxSize
        {
            get
            {
                return labelMaxSize;
            }
            set
            {
                labelMaxSize = value;
                SetLabelWidth(labelMaxSize.Width);
                Arrange();
            }
        }

        public Size LabelMinSize
        {
            get
            {
                return labelMinSize;
            }
            set
            {
                labelMinSize = value;
                SetLabelWidth(labelMaxSize.Width);
                Arrange();
            }
        }

        public ParameterItemUserControl(ScaleHelper dpiAwareScaleHelper)
        {
            InitializeComponent();
            labelControl1.SizeChanged += LabelControl1_SizeChanged;
            LookAndFeel.StyleChanged += OnStyleChanged;
            this.dpiAwareScaleHelper = dpiAwareScaleHelper;
        }

        void OnStyleChanged(object sender, EventArgs e)
        {
            Arrange();
        }

        void LabelControl1_SizeChanged(object sender, EventArgs e)
        {
            // The label stays centred while it is no taller than the editor; otherwise its text is
            // aligned to the top.
            if (editorHost.Controls.Count > 0)
                labelControl1.Appearance.TextOptions.VAlignment = labelControl1.Height <= editorHost.Controls[0].Height ?
                    VertAlignment.Center : VertAlignment.Top;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Editor == null || dpiChangeStarted) return;
            // Example with a scaled label minimum of 50, an editor minimum of 200 and
            // LabelMaxSize.Width 150: Width 400 leaves 150, which is more than 100, so the label
            // gets 150; Width 300 leaves 50, so the label gets 100; Width 240 leaves -10, so the
            // label gets 50. LabelMaxSize.Width is used without scaling.
            var labelMinWidth = dpiAwareScaleHelper.ScaleHorizontal(ParameterLayoutItem.MinLabelWidth);
            var widthWithoutLabel = Width - Editor.MinimumSize.Width - labelMinWidth;
            var maxLabelWidth = LabelMaxSize.Width - labelMinWidth;
            if (widthWithoutLabel <= 0)
            {
                SetLabelWidth(labelMinWidth);
                return;
            }
            if (widthWithoutLabel <= maxLabelWidth)
            {
                SetLabelWidth(labelMinWidth + widthWithoutLabel);
                return;
            }
            SetLabelWidth(LabelMaxSize.Width);
        }

        void Arrange()
        {
            if (Editor == null)
                return;
            var descriptionHeight = DescriptionSize.Height;
            // A maximum width of 0 leaves the width unlimited. The maximum and minimum heights are
            // equal, both the taller of the editor and the description, so the height is fixed.
            // The minimum width is the editor minimum plus the scaled label minimum.
            MaximumSize = new Size(0, Math.Max(Editor.Height, descriptionHeight));
            var labelMinWidth = dpiAwareScaleHelper.ScaleHorizontal(ParameterLayoutItem.MinLabelWidth);
            MinimumSize = new Size(Editor.MinimumSize.Width + labelMinWidth, Math.Max(Editor.Height, descriptionHeight));
        }

        Size CalcLabelSize(LabelControl lc)
        {
            using (var graphics = lc.CreateGraphics())
            using (var cache = new CYMENEX.Utils.Drawing.GraphicsCache(graphics, ScaleDPI))
            {
                var textSize = lc.Appearance.CalcTextSizeInt(cache, lc.Text, 0);
                // Adds DPI-scaled padding of 8 by 5 to the measured text size.
                return new Size(textSize.Width, textSize.Height) + ScaleDPI.ScaleSize(new Size(8, 5));
            }
        }

        protected override void DoDpiChange(int deviceDpiOld, int deviceDpiNew)
        {
            base.DoDpiChange(deviceDpiOld, deviceDpiNew);
            // Only an actual change of DPI starts the hold-off and the new measurement.
            if (deviceDpiOld != deviceDpiNew)
            {
                dpiChangeStarted = true;
                DescriptionSize = CalcLabelSize(labelControl1);
            }
        }

        protected override void DoDpiChangeAfterParent()
        {
            base.DoDpiChangeAfterParent();
            dpiChangeStarted = false;
            // Runs the label width logic again now that the flag is cleared.
            OnSizeChanged(null);
        }
        internal TablePanelColumn GetLabelColumn() =>
            tablePanel1.Columns.FirstOrDefault(a => a.Tag as string == "labelColumn");
        void SetLabelWidth(int width)
        {
            var sizeF = ((IXtraLayoutPanel)tablePanel1).ScaleFactorSz;
            // Divides the pixel width by the panel's scale factor, so a width of 150 at factor 1.5
            // gives 100. The designer code gives the label column the tag "labelColumn", which
            // GetLabelColumn matches.
            GetLabelColumn().Width = width / sizeF.Width;
        }

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            DXAccessibility.Activate();
            // If accessibility is disabled in the settings, the base accessible object is returned
            // instead.
            if (WindowsFormsSettings.DisableAccessibility == DefaultBoolean.True)
                return base.CreateAccessibilityInstance();
            // Created once and reused; only the description is refreshed.
            if (accessible == null)
                accessible = new ParameterItemUserControlAccessible(this);
            accessible.DescriptionAccessible = Description;
            return accessible.Accessible;
        }
    }
}
