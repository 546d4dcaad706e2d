/*
 * Lets callers set color, font, size, layout and transparency for a text watermark, either as
 * detached values or bound to a model watermark whose shape they then update. The binding
 * constructor reads the state back: rotation 0 means Horizontal, any other angle means Diagonal,
 * and semitransparency means an alpha transform on a solid fill. When bound, Color and
 * Semitransparent rebuild the solid fill, and FontSize and FontFamily change the text properties
 * and resize the shape through SetTextProperties. Layout stores its enum value as the rotation
 * angle.
 */
using System;
using CYMENEX.Office.API.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using System.Drawing;

namespace CYMENEX.IxriVik.API.Native {
    public class TextWatermarkOptions {
        readonly ModelWatermark watermark;
        string fontFamily;
        int fontSize;
        const string DefaultFontName = "Calibri";
        Color color;
        WatermarkLayout layout;
        bool semitransparent;
        /// <summary>
        /// Detached defaults; FontSize 0 means automatic sizing.
        /// </summary>
        public TextWatermarkOptions() {
            this.Color = Color.Silver;
            this.FontFamily = DefaultFontName;
            this.FontSize = 0;
            this.Semitransparent = true;
            Layout = WatermarkLayout.Diagonal;
        }

        internal TextWatermarkOptions(ModelWatermark modelWatermark) {
            this.watermark = modelWatermark;
            this.color = watermark.FillColor;

            if (watermark.RotationAngle == 0)
                this.layout = WatermarkLayout.Horizontal;
            else
                this.layout = WatermarkLayout.Diagonal;
            this.semitransparent = GetSemitransparent();
            this.fontFamily = watermark.TextProperties.FontName;
            this.fontSize = watermark.TextProperties.FontSize;
        }

        internal ModelWatermark ModelWatermark { get { return this.watermark; } }
        public Color Color {
            get { return this.color; }
            set {
                if (this.color == value)
                    return;
                this.color = value;
                if (this.watermark != null)
                    SetTextWatermarkFill(value);
            }
        }
        public int FontSize {
            get { return this.fontSize; }
            set {
                // Values below 0 or at 3000 and above throw. Unlike Color, this setter has no
                // equality check, so setting the same size still recomputes the shape.
                if (value < 0 || value >= 3000)
                    Exceptions.ThrowInvalidOperationException(String.Format(IxriVikLocalizer.GetString(IxriVikStringId.Msg_InvalidFontSize), 1, 1500));
                this.fontSize = value;
                if (this.watermark == null)
                    return;
                // For automatic size the model font size is set to 1 here, and SetTextProperties
                // then replaces it with the size the bounds adjuster computes.
                if (value == 0) {
                    this.watermark.TextProperties.AutoSize = true;
                    this.watermark.TextProperties.FontSize = 1;
                }
                else {
                    this.watermark.TextProperties.AutoSize = false;
                    this.watermark.TextProperties.FontSize = value;
                }
                SetTextProperties();
            }
        }
        public string FontFamily {
            get { return this.fontFamily; }
            set {
                // Null, empty or whitespace names throw. As with FontSize, an unchanged value is
                // still written and the shape resized.
                if (string.IsNullOrWhiteSpace(value))
                    RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_InvalidString);
                this.fontFamily = value;
                if (this.watermark == null)
                    return;
                this.watermark.TextProperties.FontName = value;
                SetTextProperties();
            }
        }
        public WatermarkLayout Layout {
            get { return layout; }
            set {
                if (this.layout == value)
                    return;
                this.layout = value;
                // The enum value is used directly as the rotation angle; the binding constructor
                // reads only an angle of 0 back as Horizontal.
                if (this.watermark != null)
                    this.watermark.RotationAngle = (int)layout;
            }
        }
        public bool Semitransparent {
            get { return semitransparent; }
            set {
                if (this.semitransparent == value)
                    return;
                this.semitransparent = value;
                // The fill is rebuilt with the current color so that the alpha transform is added
                // or dropped.
                if (this.watermark != null)
                    SetTextWatermarkFill(Color);
            }
        }
        void SetTextWatermarkFill(Color color) {
            // A new solid fill replaces the old one. Any alpha transform it arrives with is
            // stripped, and 0.5 opacity is applied only when semitransparent.
            DrawingSolidFill fill = DrawingSolidFill.Create(watermark.PieceTable.DocumentModel, color);
            DeleteAlphaTransform(fill);
            if (semitransparent)
                BinaryDrawingImportHelper.SetupFillOpacity(fill.Color, 0.5);
            watermark.ShapeProperties.Fill = fill;
            // The color is read back from the model, so Color returns what the watermark reports
            // after the fill change.
            this.color = watermark.FillColor;
        }
        void DeleteAlphaTransform(DrawingSolidFill fill) {
            ColorTransformCollection transforms = fill.Color.Transforms;
            // Walks backwards so removals do not skip entries; every alpha transform goes, not
            // only the first.
            for (int i = transforms.Count - 1; i >= 0; i--) {
                AlphaColorTransform aplfaTransform = transforms[i] as AlphaColorTransform;
                if (aplfaTransform != null)
                    transforms.Remove(aplfaTransform);
            }
        }
        bool GetSemitransparent() {
            IDrawingFill fill = watermark.ShapeProperties.Fill;
            // Only a solid fill can count as semitransparent, and any alpha transform on its color
            // counts, whatever its value.
            if (fill.FillType != DrawingFillType.Solid) return false;
            ColorTransformCollection transforms = DrawingFill.GetColor(watermark.PieceTable.DocumentModel, fill).Transforms;
            for (int i = 0; i < transforms.Count; i++) {
                if (transforms[i] is AlphaColorTransform) return true;
            }
            return false;
        }
        /// <summary>
        /// Recomputes the shape size from the text. With AutoSize, the adjuster's font size and
        /// text size are used; otherwise the text is measured at the stored font size. The result,
        /// in layout units, is converted to model units before it becomes the Transform2D width and
        /// height.
        /// </summary>
        internal void SetTextProperties() {
            WatermarkTextProperties textProperties = ModelWatermark.TextProperties;
            WatermarkTextBoundsAdjuster adjuster = new WatermarkTextBoundsAdjuster(ModelWatermark);

            textProperties.FontSize = textProperties.AutoSize ? adjuster.FontSize : textProperties.FontSize;
            var textSizes = textProperties.AutoSize ? adjuster.TextSize : adjuster.GetTextSize(textProperties, textProperties.FontSize);
            textSizes = ModelWatermark.PieceTable.DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(textSizes);

            ModelWatermark.ShapeProperties.Transform2D.Cx = textSizes.Width;
            ModelWatermark.ShapeProperties.Transform2D.Cy = textSizes.Height;
        }
        internal void CopyFrom(TextWatermarkOptions from) {
            // When bound, each setter writes through: Color rebuilds the fill with this instance's
            // current transparency, and Semitransparent may rebuild it again afterwards. FontSize
            // and FontFamily each resize the shape.
            this.Color = from.Color;
            this.FontSize = from.FontSize;
            this.FontFamily = from.FontFamily;
            this.Layout = from.Layout;
            this.Semitransparent = from.Semitransparent;
        }
    }
}
