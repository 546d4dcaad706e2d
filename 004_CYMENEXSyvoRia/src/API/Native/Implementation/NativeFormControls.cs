/*
 * Concrete wrappers for the button, check box and combo box form controls, built on
 * NativeFormControl. Each one shadows ModelFormControl with a cast to its own model type, reports
 * a fixed FormControlType and turns on the lazy wrappers it needs. The button enables text only,
 * the check box enables text, fill and outline, and the combo box enables none. Every member calls
 * CheckValid before reaching the model. Cell-reference properties go through the base class's
 * conversions between expressions and ranges.
 */
using CYMENEX.Drawing;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;
using System;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    #region NativeButtonFormControl

    internal class NativeButtonFormControl : NativeFormControl, CYMENEX.Spreadsheet.ButtonFormControl
    {
        #region Ctor
        internal NativeButtonFormControl(CYMENEX.SyvoRia.Model.ButtonFormControl modelFormControl, NativeWorksheet worksheet)
            : base(modelFormControl, worksheet)
        {
        }
        #endregion
        /// <summary>
        /// The constructor takes only the model button type and the base stores that object, so
        /// this cast always succeeds.
        /// </summary>
        internal CYMENEX.SyvoRia.Model.ButtonFormControl ModelFormControl { get { return (CYMENEX.SyvoRia.Model.ButtonFormControl)base.ModelFormControl; } }

        public override FormControlType FormControlType { get { return FormControlType.Button; } }
        /// <summary>
        /// Needed so ShapeText is created; without it, ShapeText returns null and PlainText throws
        /// NullReferenceException.
        /// </summary>
        protected override bool AllowCreateShapeText { get { return true; } }

        #region TextFormControl
        public string PlainText
        {
            get
            {
                CheckValid();
                // The plain text is read from, and written to, the characters of the shape text
                // rather than a model property.
                return ShapeText.Characters().Text;
            }
            set
            {
                CheckValid();
                ShapeText.Characters().Text = value;
            }
        }
        public bool LockText
        {
            get
            {
                CheckValid();
                return ModelFormControl.LockText;
            }
            set
            {
                CheckValid();
                ModelFormControl.LockText = value;
            }
        }
        #endregion
    }
    #endregion
    #region NativeCheckBoxFormControl

    internal class NativeCheckBoxFormControl : NativeFormControl, CYMENEX.Spreadsheet.CheckBoxFormControl
    {
        #region Ctor
        internal NativeCheckBoxFormControl(CYMENEX.SyvoRia.Model.CheckBoxFormControl modelFormControl, NativeWorksheet worksheet)
            : base(modelFormControl, worksheet)
        {
        }
        #endregion
        /// <summary>
        /// The constructor accepts only the model check box type, so this cast holds.
        /// </summary>
        internal CYMENEX.SyvoRia.Model.CheckBoxFormControl ModelFormControl { get { return (CYMENEX.SyvoRia.Model.CheckBoxFormControl)base.ModelFormControl; } }

        public override FormControlType FormControlType { get { return FormControlType.CheckBox; } }
        protected override bool AllowCreateShapeText { get { return true; } }
        /// <summary>
        /// A check box also exposes Fill and Outline; for the other two controls those stay null.
        /// </summary>
        protected override bool AllowCreateFillAndOutline { get { return true; } }

        #region CheckBoxFormControl
        public FormControlCheckState CheckState
        {
            get
            {
                CheckValid();
                // The two check state enums are cast by numeric value in both directions, so their
                // values must line up.
                return (FormControlCheckState)ModelFormControl.Checked;
            }
            set
            {
                CheckValid();
                ModelFormControl.Checked = (CheckedState)value;
            }
        }
        #endregion
        #region TextFormControl
        public string PlainText
        {
            get
            {
                CheckValid();
                return ShapeText.Characters().Text;
            }
            set
            {
                CheckValid();
                ShapeText.Characters().Text = value;
            }
        }
        public bool LockText
        {
            get
            {
                CheckValid();
                return ModelFormControl.LockText;
            }
            set
            {
                CheckValid();
                ModelFormControl.LockText = value;
            }
        }
        #endregion
        #region LinkedCellFormControl
        public CYMENEX.Spreadsheet.CellRange LinkedCell
        {
            get
            {
                CheckValid();
                // Returns null when the control has no cell link or the link does not evaluate to
                // a range.
                return ExpressionToRange(ModelFormControl.CellLink);
            }
            set
            {
                CheckValid();
                // Assigning null stores a null link, because RangeToExpression returns null for a
                // null range.
                ModelFormControl.CellLink = RangeToExpression(value);
            }
        }
        #endregion
        #region ShadedFormControl
        public bool Shading3D
        {
            get
            {
                CheckValid();
                return ModelFormControl.Use3DShading;
            }
            set
            {
                CheckValid();
                ModelFormControl.Use3DShading = value;
            }
        }
        #endregion
    }
    #endregion
    #region NativeComboBoxFormControl

    internal class NativeComboBoxFormControl : NativeFormControl, CYMENEX.Spreadsheet.ComboBoxFormControl
    {
        #region Ctor
        internal NativeComboBoxFormControl(CYMENEX.SyvoRia.Model.ComboBoxFormControl modelFormControl, NativeWorksheet worksheet)
            : base(modelFormControl, worksheet)
        {
        }
        #endregion
        /// <summary>
        /// The constructor accepts only the model combo box type, so this cast holds.
        /// </summary>
        internal CYMENEX.SyvoRia.Model.ComboBoxFormControl ModelFormControl { get { return (CYMENEX.SyvoRia.Model.ComboBoxFormControl)base.ModelFormControl; } }

        /// <summary>
        /// The combo box overrides neither Allow flag, so its ShapeText, Fill and Outline all
        /// return null.
        /// </summary>
        public override FormControlType FormControlType { get { return FormControlType.ComboBox; } }

        #region DataSelectorFormControl
        public int DropDownLines
        {
            get
            {
                CheckValid();
                return ModelFormControl.DropDownLines;
            }
            set
            {
                CheckValid();
                // The bounds are inclusive: 0 and 30000 are accepted, while -1 or 30001 throws
                // before the model is changed.
                if (value < 0 || value > 30000)
                    throw new ArgumentOutOfRangeException(nameof(value), "DropDownLines must be between 0 and 30000.");
                ModelFormControl.DropDownLines = value;
            }
        }

        public CYMENEX.Spreadsheet.CellRange SourceRange
        {
            get
            {
                CheckValid();
                // The list source uses the same conversion as LinkedCell: null when the model
                // holds no input range or it does not evaluate to a range.
                return ExpressionToRange(ModelFormControl.InputRange);
            }
            set
            {
                CheckValid();
                ModelFormControl.InputRange = RangeToExpression(value);
            }
        }

        public int SelectedIndex
        {
            get
            {
                CheckValid();
                // The model counts items from 1 and the API from 0. A model value of 3 reads as 2,
                // and a model value of 0 reads as -1.
                return ModelFormControl.SelectedItem - 1;
            }
            set
            {
                CheckValid();
                // The reverse shift: setting 2 stores 3, and setting -1 stores 0.
                ModelFormControl.SelectedItem = value + 1;
            }
        }
        #endregion
        #region LinkedCellFormControl

        public CYMENEX.Spreadsheet.CellRange LinkedCell
        {
            get
            {
                CheckValid();
                // The combo box's linked cell is resolved from the model CellLink expression the
                // same way as for the check box.
                return ExpressionToRange(ModelFormControl.CellLink);
            }
            set
            {
                CheckValid();
                ModelFormControl.CellLink = RangeToExpression(value);
            }
        }
        #endregion
        #region ShadedFormControl
        public bool Shading3D
        {
            get
            {
                CheckValid();
                return ModelFormControl.Use3DShading;
            }
            set
            {
                CheckValid();
                ModelFormControl.Use3DShading = value;
            }
        }
        #endregion
    }
    #endregion
}
