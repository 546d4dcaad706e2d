/*
 * Exposes a drawing's text model through the ShapeText API by reading and writing the model's body
 * properties. Margins and column spacing are converted between model units and API units through
 * the owning workbook. Public members check validity before they touch the model. Formula handling
 * parses a link string against the drawing's workbook and worksheet and requires it to resolve to
 * one non-union range on a non-external worksheet; it then runs a command that creates the text
 * link, while an empty string runs a command that turns the link back into plain text. Length
 * counts characters across paragraphs, and Characters builds range objects from that count.
 */
using System;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    internal class NativeShapeText : NativeObjectBase, ShapeText
    {
        /// <summary>
        /// Taken from the text properties at construction. It supplies the data context for parsing
        /// and evaluation, the R1C1 reference-style setting, and the owner of new normal auto-fit
        /// objects.
        /// </summary>
        readonly DocumentModel modelWorkbook;
        readonly NativeDrawingObject nativeDrawingObject;
        /// <summary>
        /// Holds the stored link string that Formula and IsLinked read. It is also the object that
        /// the create-link and convert-to-text commands act on.
        /// </summary>
        readonly IDrawingTextLink drawingTextLink;

        public NativeShapeText(TextProperties modelShapeText, NativeDrawingObject nativeDrawingObject, IDrawingTextLink drawingTextLink)
        {
            this.ModelShapeText = modelShapeText;
            this.nativeDrawingObject = nativeDrawingObject;
            modelWorkbook = modelShapeText.DocumentModel;
            this.drawingTextLink = drawingTextLink;
        }

        #region Internal Properties

        internal TextProperties ModelShapeText { get; }

        /// <summary>
        /// Delegates to the drawing object's workbook, which performs the unit conversions used by
        /// the margin and spacing properties.
        /// </summary>
        internal NativeWorkbook NativeWorkbook { get { return nativeDrawingObject.NativeWorkbook; } }

        #endregion

        #region ShapeText Members

        public ShapeTextAutoSizeType AutoSize
        {
            get
            {
                CheckValid();

                return ModelShapeText.BodyProperties.AutoFit.Type;
            }
            set
            {
                CheckValid();

                // Maps each API value onto a model auto-fit. None, Shape and Automatic assign
                // static values from DrawingTextAutoFit, while Normal creates a new normal
                // auto-fit bound to the workbook. Any other value throws
                // ArgumentOutOfRangeException.
                switch (value)
                {
                    case ShapeTextAutoSizeType.None:
                        ModelShapeText.BodyProperties.AutoFit = Office.DrawingML.DrawingTextAutoFit.None;
                        break;
                    case ShapeTextAutoSizeType.Normal:
                        ModelShapeText.BodyProperties.AutoFit = new Office.DrawingML.DrawingTextNormalAutoFit(modelWorkbook);
                        break;
                    case ShapeTextAutoSizeType.Shape:
                        ModelShapeText.BodyProperties.AutoFit = Office.DrawingML.DrawingTextAutoFit.Shape;
                        break;
                    case ShapeTextAutoSizeType.Automatic:
                        ModelShapeText.BodyProperties.AutoFit = Office.DrawingML.DrawingTextAutoFit.Automatic;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("value", value, null);
                }
            }
        }

        public int ColumnsCount
        {
            get
            {
                CheckValid();

                return ModelShapeText.BodyProperties.NumberOfColumns;
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.NumberOfColumns = value;
            }
        }

        public float ColumnSpacing
        {
            get
            {
                CheckValid();

                // Spacing is stored in model units. Reads convert it to API units, and the setter
                // converts back, so a round trip goes through both conversions.
                return NativeWorkbook.ModelUnitsToUnitsF(ModelShapeText.BodyProperties.SpaceBetweenColumns);
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.SpaceBetweenColumns = NativeWorkbook.UnitsToModelUnitsF(value);
            }
        }

        public Shape Shape
        {
            get
            {
                CheckValid();

                return nativeDrawingObject;
            }
        }

        public ShapeTextHorizontalAnchorType HorizontalAnchor
        {
            get
            {
                CheckValid();

                // The model keeps only a center flag. Any anchor other than Center therefore reads
                // back as None.
                return ModelShapeText.BodyProperties.AnchorCenter ? ShapeTextHorizontalAnchorType.Center : ShapeTextHorizontalAnchorType.None;
            }
            set
            {
                CheckValid();

                switch (value)
                {
                    case ShapeTextHorizontalAnchorType.None:
                        ModelShapeText.BodyProperties.AnchorCenter = false;
                        break;
                    case ShapeTextHorizontalAnchorType.Center:
                        ModelShapeText.BodyProperties.AnchorCenter = true;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("value", value, null);
                }
            }
        }

        public ShapeTextHorizontalOverflowType HorizontalOverflow
        {
            get
            {
                CheckValid();

                return ModelShapeText.BodyProperties.HorizontalOverflow;
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.HorizontalOverflow = value;
            }
        }

        public float MarginBottom
        {
            get
            {
                CheckValid();

                // All four margins map onto the model's inset and use the same workbook unit
                // conversion in both directions.
                return NativeWorkbook.ModelUnitsToUnitsF(ModelShapeText.BodyProperties.Inset.Bottom);
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.Inset.Bottom = NativeWorkbook.UnitsToModelUnitsF(value);
            }
        }

        public float MarginLeft
        {
            get
            {
                CheckValid();

                return NativeWorkbook.ModelUnitsToUnitsF(ModelShapeText.BodyProperties.Inset.Left);
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.Inset.Left = NativeWorkbook.UnitsToModelUnitsF(value);
            }
        }

        public float MarginTop
        {
            get
            {
                CheckValid();

                return NativeWorkbook.ModelUnitsToUnitsF(ModelShapeText.BodyProperties.Inset.Top);
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.Inset.Top = NativeWorkbook.UnitsToModelUnitsF(value);
            }
        }

        public float MarginRight
        {
            get
            {
                CheckValid();

                return NativeWorkbook.ModelUnitsToUnitsF(ModelShapeText.BodyProperties.Inset.Right);
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.Inset.Right = NativeWorkbook.UnitsToModelUnitsF(value);
            }
        }

        public ShapeTextOrientationType Orientation
        {
            get
            {
                CheckValid();

                return ModelShapeText.BodyProperties.VerticalText;
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.VerticalText = value;
            }
        }

        public bool RotateWithShape
        {
            get
            {
                CheckValid();

                // The two flags are inverses: text that rotates with the shape is not upright, so
                // true here stores false in UprightText, and the reverse.
                return !ModelShapeText.BodyProperties.UprightText;
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.UprightText = !value;
            }
        }

        public bool HasText
        {
            get
            {
                CheckValid();

                // True as soon as one paragraph exists, even when that paragraph has no runs or
                // only empty runs.
                return ModelShapeText.Paragraphs.Count > 0;
            }
        }

        public bool IsLinked
        {
            get
            {
                CheckValid();

                // Both conditions must hold: a non-empty link string and a text-link field inside
                // the model text. Either one alone gives false.
                return !String.IsNullOrEmpty(drawingTextLink.TextLink) && ModelShapeText.HasTextLinkField();
            }
        }

        public string Formula
        {
			get
			{
                CheckValid();

                return GetFormulaString();
			}
			set
			{
                CheckValid();

                SetFormula(value);
			}
		}

        public ShapeTextVerticalAnchorType VerticalAnchor
        {
            get
            {
                CheckValid();

                return ModelShapeText.BodyProperties.Anchor;
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.Anchor = value;
            }
        }

        public ShapeTextVerticalOverflowType VerticalOverflow
        {
            get
            {
                CheckValid();

                return ModelShapeText.BodyProperties.VerticalOverflow;
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.VerticalOverflow = value;
            }
        }

        public ShapeTextWarpFormat TextWarpFormat
        {
            get
            {
                CheckValid();

                return ModelShapeText.BodyProperties.PresetTextWarp;
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.PresetTextWarp = value;
            }
        }

        public bool WordWrap
        {
            get
            {
                CheckValid();

                // Any wrapping type other than WrapText reads as false. Setting false always
                // stores DoesNotWrapText.
                return ModelShapeText.BodyProperties.TextWrapping == Office.DrawingML.DrawingTextWrappingType.WrapText;
            }
            set
            {
                CheckValid();

                ModelShapeText.BodyProperties.TextWrapping = value ? Office.DrawingML.DrawingTextWrappingType.WrapText : Office.DrawingML.DrawingTextWrappingType.DoesNotWrapText;
            }
        }

        public int Length
        {
            get
            {
                CheckValid();

                // Each paragraph except the last adds one separator character, then its run
                // lengths are summed. For example, paragraphs "ab" and "cde" give 2 + 1 + 3 = 6.
                if (ModelShapeText.Paragraphs.Count == 0)
                    return 0;

                int result = 0;
                for (int i = 0; i < ModelShapeText.Paragraphs.Count; i++)
                {
                    Office.Drawing.DrawingTextParagraph paragraph = ModelShapeText.Paragraphs[i];
                    if (i != ModelShapeText.Paragraphs.Count - 1)
                        result++;

                    foreach (Office.Drawing.IDrawingTextRun run in paragraph.Runs)
                        result += run.Text.Length;
                }
                return result;
            }
        }

        public ShapeTextRange Characters()
        {
            return Characters(0);
        }

        public ShapeTextRange Characters(int start)
        {
            // The count runs to the end of the text. For example, Length 6 and start 2 give a
            // count of 4.
            return Characters(start, Length - start);
        }

        public ShapeTextRange Characters(int start, int count)
        {
            Guard.ArgumentNonNegative(start, "Start");
            Guard.ArgumentNonNegative(count, "Count");

            CheckValid();

            // The range is built from start and end offsets rather than a count. For example,
            // start 2 and count 3 give end 5.
            return new NativeShapeTextRange(this, start, start + count);
        }

        #endregion

        #region Representation

        /// <summary>
        /// Returns an empty string when no link is stored. If the link parses to a single reference
        /// that evaluates to a cell range, the text is rebuilt in the workbook's A1 or R1C1 style.
        /// The rebuild keeps the top-left cell's row and column reference types, and passes whether
        /// the parsed token carries a sheet definition. Otherwise the stored string is used
        /// unchanged, and the result is always prefixed with "=".
        /// </summary>
        string GetFormulaString()
        {
            string textLink = drawingTextLink.TextLink;
            if (string.IsNullOrEmpty(textLink))
                return string.Empty;
            ParsedExpression expression = GetTextLinkExpression(textLink);
            if (expression != null && expression.Count == 1 && expression[0] is ParsedThingRefBase)
            {
                VariantValue value = expression.Evaluate(modelWorkbook.DataContext);
                if (value.IsCellRange)
                {
                    CellRangeBase cellRange = value.CellRangeValue;
                    textLink = CellRangeToString.GetReferenceCommon(cellRange, modelWorkbook.Properties.UseR1C1ReferenceStyle, CellPosition.InvalidValue, cellRange.TopLeft.RowType, cellRange.TopLeft.ColumnType, expression[0] is IParsedThingWithSheetDefinition);
                }
            }
            return "=" + textLink;
        }

        /// <summary>
        /// Pushes the workbook and the drawing's worksheet onto the shared data context so that
        /// parsing runs with them as current. The finally block pops them in reverse order, which
        /// restores the context stack even when parsing throws.
        /// </summary>
        ParsedExpression GetTextLinkExpression(string textLink)
        {
            WorkbookDataContext context = modelWorkbook.DataContext;
            context.PushCurrentWorkbook(modelWorkbook);
            context.PushCurrentWorksheet(nativeDrawingObject.ModelDrawing.Worksheet);
            try
            {
                return context.ParseExpression(textLink, OperandDataType.Default, true);
            }
            finally
            {
                context.PopCurrentWorksheet();
                context.PopCurrentWorkbook();
            }
        }

        void SetFormula(string formula)
        {
            // A null formula is reported as an invalid reference through the API error handler.
            if (formula == null)
                ApiErrorHandler.Instance.HandleError(ModelErrorType.InvalidReference);
            // An empty string removes the link: the command converts the linked text to plain
            // text, and the method returns without parsing anything.
            if (formula == String.Empty)
            {
                ConvertShapeTextLinkToTextCommand command = new ConvertShapeTextLinkToTextCommand(drawingTextLink);
                command.Execute();
                return;
            }
            ParsedExpression expression = GetTextLinkExpression(formula);
            // The formula must parse to exactly one token; anything else is reported as an invalid
            // reference.
            if (expression == null || expression.Count != 1)
                ApiErrorHandler.Instance.HandleError(ModelErrorType.InvalidReference);
            IParsedThing expressionThing = expression[0];
            // A direct reference is stored in the same normalized form that GetFormulaString
            // produces. For a defined name, the stored text is the expression string built from
            // the parsed name, and the range comes from evaluating that name. Other token kinds
            // are rejected.
            if (expressionThing is ParsedThingRefBase)
            {
                CellRangeBase range = GetFormulaRange(expression);
                string expressionString = CellRangeToString.GetReferenceCommon(range, modelWorkbook.Properties.UseR1C1ReferenceStyle, CellPosition.InvalidValue, range.TopLeft.RowType, range.TopLeft.ColumnType, expression[0] is IParsedThingWithSheetDefinition);
                SetFormulaCore(expressionString, range);
            }
            else if (expressionThing is ParsedThingName)
            {
                CellRangeBase range = GetFormulaRange(expression);
                string expressionString = expression.BuildExpressionString(modelWorkbook.DataContext);
                SetFormulaCore(expressionString, range);
            }
            else
                ApiErrorHandler.Instance.HandleError(ModelErrorType.InvalidReference);
        }

        /// <summary>
        /// Evaluates the expression with the workbook data context. The error handler is called
        /// with InvalidReference for a non-range result, a range with no worksheet or a range on an
        /// external sheet, and with UnionRangeNotAllowed for a union range.
        /// </summary>
        CellRangeBase GetFormulaRange(ParsedExpression expression)
        {
            VariantValue value = expression.Evaluate(modelWorkbook.DataContext);
            if (!value.IsCellRange)
                ApiErrorHandler.Instance.HandleError(ModelErrorType.InvalidReference);
            CellRangeBase range = value.CellRangeValue;
            if (range.Worksheet == null || range.Worksheet.SheetType == SheetType.External)
                ApiErrorHandler.Instance.HandleError(ModelErrorType.InvalidReference);
            if (range.RangeType == CellRangeType.UnionRange)
                ApiErrorHandler.Instance.HandleError(ModelErrorType.UnionRangeNotAllowed);
            return range;
        }

        /// <summary>
        /// Hands the normalized link text and the resolved range to a command that creates the link
        /// on the drawing text link.
        /// </summary>
        void SetFormulaCore(string textLink, CellRangeBase range)
        {
            CreateShapeTextLinkCommand command = new CreateShapeTextLinkCommand(drawingTextLink, textLink, range);
            command.Execute();
        }

        #endregion
    }
}
