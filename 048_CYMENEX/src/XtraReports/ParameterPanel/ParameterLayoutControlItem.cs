/*
 * Turns one parameter view model into a layout item. SetContext puts the model into an MVVM
 * context and gets an editor from the factory. With a horizontal label orientation the editor is
 * placed straight in the item, captioned on the left by the item's own text. Otherwise the editor
 * goes inside a ParameterItemUserControl, which draws its own label. Item visibility and editor
 * enabled state are bound to the model, and data-error validation is added when the editor is a
 * BaseEdit. The measure methods report DPI-scaled sizes for the hosted content.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.MVVM;
using CYMENEX.XtraLayout;
using CYMENEX.XtraReports.Parameters;
using CYMENEX.XtraReports.Parameters.ViewModels;

namespace CYMENEX.XtraReports.ParameterPanel
{
    [System.ComponentModel.DesignerCategory("")]
    public class ParameterLayoutControlItem : LayoutControlItem
    {
        private readonly MVVMContext context;
        /// <summary>
        /// Stays null unless SetContext attaches validation to a BaseEdit editor; Dispose allows
        /// for null.
        /// </summary>
        private IDisposable validation = null;
        private readonly DefaultParameterPanelEditorFactory editorFactory;
        private readonly ScaleHelper dpiAwareScaleHelper;

        /// <summary>
        /// Names come from the parameter name, so "p1" gives "p1LayoutItem", "p1Editor" and
        /// "p1UserControl".
        /// </summary>
        static string CreateLayoutItemName(ParameterItemViewModel parameterModel) =>
            parameterModel.Name + "LayoutItem";
        static string CreateEditorName(ParameterItemViewModel parameterModel) =>
            parameterModel.Name + "Editor";
        static string CreateUserControlName(ParameterItemViewModel parameterModel) =>
            parameterModel.Name + "UserControl";

        public ParameterItemViewModel DataContext { get; private set; }

        public ParameterLayoutControlItem(DefaultParameterPanelEditorFactory editorFactory, ScaleHelper dpiAwareScaleHelper)
        {
            context = new MVVMContext();
            this.editorFactory = editorFactory;
            this.dpiAwareScaleHelper = dpiAwareScaleHelper;
        }

        public void SetContext(ParameterItemViewModel parameterModel)
        {
            DataContext = parameterModel;
            Name = CreateLayoutItemName(parameterModel);
            // The model is registered under its runtime type; OfType then gives typed binding
            // access as ParameterItemViewModel.
            context.SetViewModel(DataContext.GetType(), DataContext);
            var ctx = context.OfType<ParameterItemViewModel>();
            var editor = editorFactory.CreateEditor(ctx);
            // The editor does not start WinForms validation on focus change; BaseEdit editors get
            // data-error validation through the binding added below.
            editor.CausesValidation = false;
            editor.Name = CreateEditorName(parameterModel);
            if(parameterModel.LabelOrientation == Orientation.Horizontal)
            {
                Control = editor;
                TextAlignMode = TextAlignModeItem.AutoSize;
                this.Text = parameterModel.ActualDescription;
                this.TextLocation = Locations.Left;
            }
            else
            {
                // Editor is assigned before EditorMinSize because the EditorMinSize setter reads
                // Editor.MinimumSize. Description comes first, and while Editor is still null its
                // Arrange call returns at once.
                Control = new ParameterItemUserControl(dpiAwareScaleHelper)
                {
                    Name = CreateUserControlName(parameterModel),
                    Description = DataContext.ActualDescription,
                    Editor = editor,
                    LabelMinSize = new System.Drawing.Size(ParameterLayoutItem.MinLabelWidth, 0),
                    EditorMinSize = new System.Drawing.Size(ParameterLayoutItem.MinEditorWidth, 0),
                };
                // The user control shows the description itself, so the item caption is hidden.
                this.TextVisible = false;
            }

            ctx.SetBinding(this, x => x.Visibility,
                x => x.Visible,
                BindingConverters.VisibilityConverter.Convert,
                BindingConverters.VisibilityConverter.ConvertBack);
            ctx.SetBinding(editor, c => c.Enabled, x => x.Enabled);
            if (editor is XtraEditors.BaseEdit baseEditor)
                validation = BindingConverters.AddDataErrorValidation(ctx, baseEditor, a => a.Value);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the context, any validation subscription and the hosted control, and clears
            // the model.
            if (disposing)
            {
                context.Dispose();
                validation?.Dispose();
                Control?.Dispose();
                DataContext = null;
            }
            base.Dispose(disposing);
        }

        public int MeasureContentBestWidth()
        {
            // For example, at a horizontal scale of 1.5 the result is 180, unless the editor's
            // minimum width is larger.
            if (Control is ParameterItemUserControl c)
                return Math.Max(c.Editor.MinimumSize.Width, dpiAwareScaleHelper.ScaleHorizontal(120));
            return dpiAwareScaleHelper.ScaleHorizontal(120);
        }

        /// <summary>
        /// Each dimension is the larger of the editor minimum and the scaled floors MinEditorWidth
        /// and EditorMinimumHeight (22); when the editor is placed directly in the item, only the
        /// floors are returned.
        /// </summary>
        public System.Drawing.Size MeasureContentMinSize()
        {
            if (Control is ParameterItemUserControl c)
            {
                var width = c.Editor.MinimumSize.Width;
                var height = c.Editor.MinimumSize.Height;
                return new System.Drawing.Size(
                    Math.Max(width,dpiAwareScaleHelper.ScaleHorizontal(ParameterLayoutItem.MinEditorWidth)),
                    Math.Max(height, dpiAwareScaleHelper.ScaleHorizontal(ParameterItemUserControl.EditorMinimumHeight))
                );
            }

            return new System.Drawing.Size(
                dpiAwareScaleHelper.ScaleHorizontal(ParameterLayoutItem.MinEditorWidth),
                dpiAwareScaleHelper.ScaleHorizontal(ParameterItemUserControl.EditorMinimumHeight)
            );
        }
    }
}
