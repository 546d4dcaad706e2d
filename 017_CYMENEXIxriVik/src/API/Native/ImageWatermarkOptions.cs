/*
 * Lets callers set washout and scale for a picture watermark, either as detached values or bound
 * to a model picture. When bound, the constructor reads the current state back from the picture,
 * and each setter writes through only when the value changes. Washout adds or removes a
 * LuminanceEffect on the picture's blip, and scale resizes the shape's Transform2D. A scale of 0
 * means the automatic size fitted to the first section's page client area; any other value
 * multiplies the image's size in twips.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Utils;
using System.Drawing;

namespace CYMENEX.IxriVik.API.Native {
    public class ImageWatermarkOptions {
        private double scale;
        readonly ModelPicture picture;
        bool washout;
        /// <summary>
        /// Passed to the LuminanceEffect as both arguments, the second negated.
        /// </summary>
        const int DefaultWatermarkWashedBright = 70000;
        /// <summary>
        /// Detached defaults are washout on and scale 0, the automatic size. With no picture, the
        /// setters only store values.
        /// </summary>
        public ImageWatermarkOptions() {
            this.Washout = true;
            this.scale = 0;
        }
        internal ImageWatermarkOptions(ModelPicture picture) {
            this.picture = picture;
            this.washout = GetWashout();
            this.scale = GetScale(picture);
        }

        internal ModelPicture ModelWatermark { get { return this.picture; } }
        public bool Washout {
            get { return this.washout; }
            set {
                if (this.washout == value)
                    return;
                this.washout = value;
                if (this.picture != null)
                    SetWashout(value);
            }
        }
        public double Scale {
            get { return this.scale; }
            set {
                // Values outside 0 to 65.5 throw before anything changes; 0 selects the automatic
                // size.
                if (value < 0 || value > 65.5)
                    RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_InvalidNumber);
                if (this.scale == value)
                    return;
                this.scale = value;
                if (this.picture != null) {
                    SetScale(this.picture, this.scale);
                }

            }
        }
        double GetScale(ModelPicture picture) {
            Size pictureSize = new Size((int)picture.Transform2D.Cx, (int)picture.Transform2D.Cy);
            Size actualSize = CalculateActualSize(picture);
            // A shape exactly at the automatic size reads back as 0, so an auto-sized picture
            // reads as automatic; any other size gets a scale derived from its width.
            return pictureSize == actualSize ? 0 : CalculateScale(pictureSize, picture);
        }
        void SetScale(ModelPicture picture, double scale) {
            Size size = scale == 0 ? CalculateActualSize(picture) : CalculateScaledSize(scale, picture);
            picture.ShapeProperties.Transform2D.Cx = size.Width;
            picture.ShapeProperties.Transform2D.Cy = size.Height;
        }
        Size CalculateActualSize(ModelPicture picture) {
            DocumentModelUnitToLayoutUnitConverter converter = picture.PieceTable.DocumentModel.ToDocumentLayoutUnitConverter;
            Rectangle clientBounds = new PageBoundsCalculator(converter).CalculatePageClientBounds(picture.PieceTable.DocumentModel.Sections.First);
            Size imageSizeInTwips = picture.BlipFill.Blip.Image.SizeInTwips;
            // Ratio of the page client width, converted to model units, to the image width in
            // twips. The divisor is at least 1, so a zero-size image does not divide by zero.
            double scaleX = (double)converter.ToModelUnits(clientBounds.Width) / Math.Max(1, imageSizeInTwips.Width);
            double scaleY = (double)converter.ToModelUnits(clientBounds.Height) / Math.Max(1, imageSizeInTwips.Height);
            // Takes the tighter of the two ratios but never less than 1. For example, ratios 1.8
            // and 2.4 give 1.8, while 0.5 and 0.7 give 1, so the image is never shrunk below its
            // own twips size.
            double scale = Math.Max(1, Math.Min(scaleX, scaleY));
            return CalculateScaledSize(scale, picture);
        }
        Size CalculateScaledSize(double scale, ModelPicture picture) {
            Size picturetSizeInTwips = picture.BlipFill.Blip.Image.SizeInTwips;
            // Scales in twips, truncates to int, then converts to model units; for example, scale
            // 1.5 on a 1000-twip width gives 1500 twips before conversion.
            int width = picture.PieceTable.DocumentModel.UnitConverter.TwipsToModelUnits((int)(scale * picturetSizeInTwips.Width));
            int height = picture.PieceTable.DocumentModel.UnitConverter.TwipsToModelUnits((int)(scale * picturetSizeInTwips.Height));
            return new Size(width, height);
        }
        double CalculateScale(Size pictureSize, ModelPicture picture) {
            Size pictureSizeInTwips = picture.BlipFill.Blip.Image.SizeInTwips;
            // Divides the shape width by the image's unscaled width in model units; a 3000-unit
            // shape over a 2000-unit image gives 1.5. Height plays no part.
            return (double)pictureSize.Width / picture.PieceTable.DocumentModel.UnitConverter.TwipsToModelUnits(pictureSizeInTwips.Width);
        }
        bool GetWashout() {
            DrawingEffectCollection effects = this.picture.BlipFill.Blip.Effects;
            if (effects.Count == 0)
                return false;
            // Any LuminanceEffect counts as washout, not only one added with the default values.
            foreach (IDrawingEffect effect in effects) {
                if (effect is LuminanceEffect)
                    return true;
            }
            return false;
        }
        void SetWashout(bool washout) {
            if (washout)
                this.picture.BlipFill.Blip.Effects.Add(new LuminanceEffect(DefaultWatermarkWashedBright, -DefaultWatermarkWashedBright));
            else
                RemoveWashout();
        }
        void RemoveWashout() {
            DrawingEffectCollection effects = this.picture.BlipFill.Blip.Effects;
            // Walks backwards so that removing an entry does not shift the ones still to be
            // checked; every LuminanceEffect is removed.
            for (int i = effects.Count - 1; i >= 0; i--) {
                IDrawingEffect effect = effects[i];
                if (effect is LuminanceEffect)
                    effects.Remove(effect);
            }
        }
        /// <summary>
        /// Goes through the setters, so Scale's range check runs here too. A source whose scale was
        /// read from a picture outside 0 to 65.5 throws after Washout has already been applied.
        /// </summary>
        internal void CopyFrom(ImageWatermarkOptions options) {
            this.Washout = options.Washout;
            this.Scale = options.Scale;
        }
    }
}
