/*
 * Builds a 5x5 color matrix from a picture's blip effects by visiting each effect in order and
 * letting the matching Visit overload write matrix entries. The matrix starts as identity. Only
 * luminance effects and the grayscale hook change it; every other effect leaves it as is. Entries
 * are overwritten rather than combined, so a later effect replaces what an earlier one wrote to
 * the same cells. Callers read the result through ColorMatrixElements after Walk.
 */
using System.Drawing.Imaging;
using System.Diagnostics.CodeAnalysis;

using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model {
	public class DrawingEffectWalker : IDrawingEffectVisitor {
		[SuppressMessage("Microsoft.Performance", "CA1823")]
		readonly System.Drawing.Image image;
		readonly DrawingEffectCollection effects;

		readonly float[][] colorMatrixElements = new float[5][];
		public float[][] ColorMatrixElements { get { return colorMatrixElements; } }

		/// <summary>
		/// Non-picture objects get no effect collection, so Walk does nothing and the identity
		/// matrix stays.
		/// </summary>
		public DrawingEffectWalker(IDrawingObject drawingObject) {
			Picture picture = drawingObject as Picture;
			if (picture != null) {
				image = picture.Image.NativeImage;
				effects = picture.PictureFill.Blip.Effects;
			}
			else {
				image = null;
				effects = null;
			}
			colorMatrixElements[0] = new float[] { 1, 0, 0, 0, 0 };
			colorMatrixElements[1] = new float[] { 0, 1, 0, 0, 0 };
			colorMatrixElements[2] = new float[] { 0, 0, 1, 0, 0 };
			colorMatrixElements[3] = new float[] { 0, 0, 0, 1, 0 };
			colorMatrixElements[4] = new float[] { 0, 0, 0, 0, 1 };
		}
		public void Walk() {
			if (effects != null)
				effects.ForEach(ApplyEffect);
		}
		void ApplyEffect(IDrawingEffect effect) {
			effect.Visit(this);
		}
		public virtual void AlphaCeilingEffectVisit() {
		}
		public virtual void AlphaFloorEffectVisit() {
		}
		/// <summary>
		/// Writes 0.2 into every cell of the upper-left 3x3 block, replacing the diagonal and any
		/// contrast value written before.
		/// </summary>
		public virtual void GrayScaleEffectVisit() {
			float element = 0.2f;
			colorMatrixElements[0][0] = element;
			colorMatrixElements[0][1] = element;
			colorMatrixElements[0][2] = element;
			colorMatrixElements[1][0] = element;
			colorMatrixElements[1][1] = element;
			colorMatrixElements[1][2] = element;
			colorMatrixElements[2][0] = element;
			colorMatrixElements[2][1] = element;
			colorMatrixElements[2][2] = element;
		}
		#region IDrawingEffectVisitor implementation
		public virtual void Visit(AlphaBiLevelEffect drawingEffect) { }
		public virtual void Visit(AlphaInverseEffect drawingEffect) { }
		public virtual void Visit(AlphaModulateEffect drawingEffect) { }
		public virtual void Visit(AlphaModulateFixedEffect drawingEffect) { }
		public virtual void Visit(AlphaOutsetEffect drawingEffect) { }
		public virtual void Visit(AlphaReplaceEffect drawingEffect) { }
		public virtual void Visit(BiLevelEffect drawingEffect) { }
		public virtual void Visit(BlendEffect drawingEffect) { }
		public virtual void Visit(BlurEffect drawingEffect) { }
		public virtual void Visit(ColorChangeEffect drawingEffect) { }
		public virtual void Visit(ContainerEffect drawingEffect) { }
		public virtual void Visit(DuotoneEffect drawingEffect) { }
		public virtual void Visit(Effect drawingEffect) { }
		public virtual void Visit(FillEffect drawingEffect) { }
		public virtual void Visit(FillOverlayEffect drawingEffect) { }
		public virtual void Visit(GlowEffect drawingEffect) { }
		public virtual void Visit(HSLEffect drawingEffect) { }
		public virtual void Visit(InnerShadowEffect drawingEffect) { }
		/// <summary>
		/// Brightness and contrast each apply only when nonzero. Brightness writes its factor into
		/// row 3, columns 0 to 2; for example, Bright 50000 gives 0.5.
		/// </summary>
		public virtual void Visit(LuminanceEffect drawingEffect) {
			if (drawingEffect.Bright != 0) {
				float koef = drawingEffect.Bright / 100000f; // -1 to 1
				colorMatrixElements[3][0] = koef;
				colorMatrixElements[3][1] = koef;
				colorMatrixElements[3][2] = koef;
			}
			// Contrast scales the diagonal by Contrast/50000 and writes -Contrast/100000 into row
			// 3. For example, Contrast 25000 gives 0.5 on the diagonal and -0.25 in row 3. When
			// both values are nonzero, this replaces the brightness entries.
			if (drawingEffect.Contrast != 0) {
				int m = 50000;
				float koef = drawingEffect.Contrast / (float)m;
				colorMatrixElements[0][0] = koef;
				colorMatrixElements[1][1] = koef;
				colorMatrixElements[2][2] = koef;

				float offset = -drawingEffect.Contrast / 100000f; // -1 to 1
				colorMatrixElements[3][0] = offset;
				colorMatrixElements[3][1] = offset;
				colorMatrixElements[3][2] = offset;
			}
	}
		public virtual void Visit(OuterShadowEffect drawingEffect) { }
		public virtual void Visit(PresetShadowEffect drawingEffect) { }
		public virtual void Visit(ReflectionEffect drawingEffect) { }
		public virtual void Visit(RelativeOffsetEffect drawingEffect) { }
		public virtual void Visit(SoftEdgeEffect drawingEffect) { }
		public virtual void Visit(SolidColorReplacementEffect drawingEffect) { }
		public virtual void Visit(TintEffect drawingEffect) { }
		public virtual void Visit(TransformEffect drawingEffect) { }
		#endregion
	}
}
