/*
 * Abstract API wrapper around a model form control, shared by the concrete control types. Each
 * public member calls CheckValid before reaching the model. Text, fill and outline wrappers are
 * created lazily on first access, and only when the subclass enables them through
 * AllowCreateShapeText or AllowCreateFillAndOutline. Once created they are cached, and SetIsValid
 * passes validity changes on to them. ExpressionToRange and RangeToExpression convert between the
 * model's parsed reference formulas and API cell ranges for subclass properties such as linked
 * cells.
 */
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;
using System;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    internal abstract class NativeFormControl : NativeDrawingObject, FormControl
    {
        #region Fields

        /// <summary>
        /// The model control behind this wrapper. The base constructor receives its DrawingObject,
        /// while ModelDrawing returns this control itself.
        /// </summary>
        readonly FormControlBase modelFormControl;
        /// <summary>
        /// Stays null until ShapeText is first read, and stays null for good when
        /// AllowCreateShapeText is false.
        /// </summary>
        NativeShapeText nativeShapeText;
        NativeShapeFill nativeFill;
        NativeShapeOutline nativeOutline;

        #endregion

        #region Ctor

        internal NativeFormControl(FormControlBase modelFormControl, NativeWorksheet worksheet)
            : base(modelFormControl.DrawingObject, worksheet)
        {
            this.modelFormControl = modelFormControl;
        }
        #endregion

        internal FormControlBase ModelFormControl { get { return modelFormControl; } }

        #region Public Properties

        public abstract FormControlType FormControlType { get; }
        /// <summary>
        /// False by default, so ShapeText returns null unless a subclass overrides this.
        /// </summary>
        protected virtual bool AllowCreateShapeText { get { return false; } }
        /// <summary>
        /// One flag controls both Fill and Outline.
        /// </summary>
        protected virtual bool AllowCreateFillAndOutline { get { return false; } }

        public bool PrintObject
        {
            get
            {
                CheckValid();
                // PrintObject maps directly onto the model's PrintsWithSheet flag.
                return ModelFormControl.PrintsWithSheet;
            }
            set
            {
                CheckValid();
                ModelFormControl.PrintsWithSheet = value;
            }
        }
        public bool Locked
        {
            get
            {
                CheckValid();
                return ModelFormControl.LocksWithSheet;
            }
            set
            {
                CheckValid();
                ModelFormControl.LocksWithSheet = value;
            }
        }

        #endregion
        #region Native realization
        protected internal override IDrawingObject ModelDrawing { get { return modelFormControl; } }

        public override ShapeType ShapeType
        {
            get { CheckValid(); return ShapeType.FormControl; }
        }
        public override int ZOrderPosition
        {
            get
            {
                CheckValid();
                return modelFormControl.ZOrder;
            }
            set
            {
                CheckValid();
                modelFormControl.ZOrder = value;
            }
        }

        public override int Rotation
        {
            get
            {
                CheckValid();
                // The model keeps rotation in its own units; the workbook's unit converter turns
                // it into degrees.
                return NativeWorkbook.UnitConverter.Converter.ModelUnitsToDegree(((ShapePropertiesBase)modelFormControl.ShapeProperties).Transform2D.Rotation);
            }
            set
            {
                CheckValid();
            }
        }

        public override void IncrementRotation(int degrees)
        {
            CheckValid();
        }

        #region hyperlink
        public override ShapeHyperlink Hyperlink
        {
            get
            {
                CheckValid();
                return null;
            }
        }

        public override ShapeHyperlink InsertHyperlink(string uri, bool isExternal)
        {
            CheckValid();
            return null;
        }
        #endregion


        public override ShapeGeometry ShapeGeometry { get { CheckValid(); return null; } }

        public override ShapeText ShapeText
        {
            get
            {
                CheckValid();
                // The first read with creation allowed builds and caches the wrapper. Later reads
                // return the same instance.
                if (nativeShapeText == null && AllowCreateShapeText) 
                    nativeShapeText = new NativeShapeText(modelFormControl.TextProperties, this,modelFormControl);
                return nativeShapeText;
            }
        }
        public override CYMENEX.Spreadsheet.Drawings.ShapeFill Fill
        {
            get
            {
                CheckValid();
                // Fill and Outline each cache their own wrapper, but both depend on
                // AllowCreateFillAndOutline.
                if (nativeFill == null && AllowCreateFillAndOutline)
                    nativeFill = new NativeShapeFill(modelFormControl.ShapeProperties, this.NativeWorkbook);
                return nativeFill;
            }
        }
        public override CYMENEX.Spreadsheet.Drawings.ShapeOutline Outline
        {
            get
            {
                CheckValid();
                if (nativeOutline == null && AllowCreateFillAndOutline)
                    nativeOutline = new NativeShapeOutline(modelFormControl.ShapeProperties.Outline, this.NativeWorkbook);
                return nativeOutline;
            }
        }




        /// <summary>
        /// Renders the control through the document's IFormControlImageService at the shape's
        /// initial bounds. It returns null when no such service is registered or when the service
        /// returns no image.
        /// </summary>
        public override OfficeImage ExportToImage()
        {
            CheckValid();
            IFormControlImageService service = this.NativeWorkbook.DocumentModel.GetService<IFormControlImageService>();
            if (service != null)
            {
                DXImage image = service.GetImage(modelFormControl, GetShapeInitialBounds(modelFormControl));
                if (image != null)
                    return OfficeImage.CreateImage(image);
            }
            return null;
        }



        /// <summary>
        /// Only wrappers already created are updated; a null field is simply skipped.
        /// </summary>
        protected override void SetIsValid(bool value)
        {
            base.SetIsValid(value);
            if (nativeShapeText != null)
                nativeShapeText.IsValid = value;
            if (nativeFill != null)
                nativeFill.IsValid = value;
            if (nativeOutline != null)
                nativeOutline.IsValid = value;
        }
        #endregion

        /// <summary>
        /// Returns null for a null or empty expression, and also when the evaluated value is not a
        /// cell range.
        /// </summary>
        protected CYMENEX.Spreadsheet.CellRange ExpressionToRange(ParsedExpression expression)
        {
            if (expression != null && expression.Count > 0)
            {
                VariantValue value = expression.Evaluate(this.NativeWorkbook.ModelWorkbook.DataContext);
                // The range is bound to the wrapper of the sheet it lies on, looked up by name.
                if (value.IsCellRange)
                    return new NativeRange(value.CellRangeValue, (NativeWorksheet)this.NativeWorkbook.Worksheets[value.CellRangeValue.Worksheet.Name]);
            }
            return null;
        }
        /// <summary>
        /// Returns null for a null range, and when parsing yields nothing or an empty expression.
        /// </summary>
        protected ParsedExpression RangeToExpression(CYMENEX.Spreadsheet.CellRange range)
        {
            if (range == null)
                return null;
            WorkbookDataContext context = this.NativeWorkbook.DocumentModel.DataContext;
            // The sheet name goes into the reference text only when the range lies on a different
            // sheet from this control. A range on the control's own sheet is written as a plain A1
            // reference.
            string referenceText = range.Worksheet.Name != Worksheet.Name ? range.GetReferenceA1(ReferenceElement.IncludeSheetName) : range.GetReferenceA1();
            ParsedExpression result = context.ParseExpression(referenceText, OperandDataType.Default, false);
            if (result != null && result.Count > 0)
                return result;
            return null;
        }
    }
}
