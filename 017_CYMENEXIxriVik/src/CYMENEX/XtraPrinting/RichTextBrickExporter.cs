/*
 * Exports rich text bricks. On graphics that implement IRichTextLimitedGraphics, it renders the
 * brick's content to an image and draws that image instead of drawing directly. The image DPI is
 * the target DPI times a product of two coarse scale steps, capped at MaxScaleValue. A flag marks
 * image rendering: a nested call during it takes the base drawing path, and a transparent
 * background is painted white. The cache key part comes from the hash of the brick's RTF text.
 */
namespace CYMENEX.XtraPrinting
{
	using System;

	using System.Drawing;

	using CYMENEX.Utils;

	public class RichTextBrickExporter : RichTextBrickBaseExporter {
		const int MaxScaleValue = 4;
		bool DrawingToImageInProgress = false;
		/// <summary>
		/// This maps a scale to a step: below 2 gives 1, below 4 gives 2, and anything larger,
		/// including NaN, gives MaxScaleValue.
		/// </summary>
		static int GetDeterministicValue(float baseValue) {
			return baseValue < 2 ? 1 : baseValue < 4 ? 2 : MaxScaleValue;
		}
		RichTextBrick RichTextBrick { get => (RichTextBrick)Brick; }
		protected override float GetScaleFactor(IGraphics gr) {
			return RichTextBrick.ScaleFactor;
		}
		protected override void DrawClientContent(IGraphics gr, RectangleF clientRect) {
			if(gr is IRichTextLimitedGraphics && !DrawingToImageInProgress) {
				try {
					DrawingToImageInProgress = true;
					// The client rectangle is converted from a 300-unit basis to a 96-unit basis
					// before rendering.
					RectangleF documentRect = GraphicsUnitConverter.Convert(clientRect, 300, 96);
					CYMENEX.Drawing.DXImage image = DrawContentToImage(RichTextBrick.PrintingSystem, documentRect, GetActualContentImageDpi(gr));
					if(image != null)
						gr.DrawImage(image, clientRect);
				}
				finally {
					// Clearing the flag in finally lets later draws rasterize again even if
					// rendering throws.
					DrawingToImageInProgress = false;
				}
			}
			else {
				base.DrawClientContent(gr, clientRect);
			}
		}
		CYMENEX.Drawing.DXImage DrawContentToImage(PrintingSystemBase ps, RectangleF rect, float actualDpi) {
			return base.DrawContentToImage(ps, ps.GarbageImages, rect, true, actualDpi);
		}
		/// <summary>
		/// For example, a document scale of 1.5 gives step 1 and a transform X scale of 2.5 gives
		/// step 2, so 96 dpi becomes 192. With steps 4 and 4, the product 16 is capped at 4. With
		/// no transform, the X scale counts as 1.
		/// </summary>
		float GetActualContentImageDpi(IGraphics gr) {
			float currentBrickScaleFactor = gr.PrintingSystem.Document.ScaleFactor;
			float userTransformScaleFactor = gr.Transform?.Elements[0] ?? 1.0f;
			int deterministicScale = GetDeterministicValue(currentBrickScaleFactor) * GetDeterministicValue(userTransformScaleFactor);
			return gr.Dpi * Math.Min(MaxScaleValue, deterministicScale);
		}
		protected override Color GetActualBackColor() {
			Color actualBackColor = base.GetActualBackColor();
			// Only during image rendering is a transparent back color replaced with white;
			// otherwise the base color passes through.
			return DrawingToImageInProgress && DXColor.IsTransparentColor(actualBackColor) ? DXColor.White : actualBackColor;
		}
		protected override object[] GetSpecificKeyPart() {
			return new object[] { RichTextBrick.RtfText.GetHashCode() };
		}
	}
}
