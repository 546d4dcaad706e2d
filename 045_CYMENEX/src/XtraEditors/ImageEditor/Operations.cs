/*
 * Holds a set of image operations, each of which builds a new image from its input through Apply
 * rather than changing the input. A caller can fold a following operation into the current one
 * with Combine: crops add their offsets and rotations add their angles, while the other types keep
 * the base answer of false. RotateOperation and ColorAdjustOperation can also preview themselves:
 * BeforeContentDraw changes the drawing context and AfterContentDraw undoes it, so the two calls
 * must come in that order. Clone returns a shallow memberwise copy.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using CYMENEX.Utils.Drawing;
using System.Drawing.Drawing2D;
namespace CYMENEX.XtraEditors.ImageEditor {
	public abstract class BaseGraphicOperation {
		public abstract Image Apply(Image input);
		/// <summary>
		/// Returning false means the input was not merged, and the caller has to keep it as a
		/// separate operation.
		/// </summary>
		public virtual bool Combine(BaseGraphicOperation input) { return false; }
		public virtual bool IsValid { get { return true; } }
		public virtual bool IsEmpty { get { return false; } }
		public virtual BaseGraphicOperation Clone() {
			return (BaseGraphicOperation)MemberwiseClone();
		}
	}
	public abstract class BaseCachedGraphicOperation : BaseGraphicOperation {
		/// <summary>
		/// Read once from GetHashCode when the object is built, so the key does not change later
		/// even when the operation's properties do.
		/// </summary>
		readonly int key;
		public BaseCachedGraphicOperation() {
			key = GetHashCode();
		}
		public int Key { get { return key; } }
	}
	public class CropOperation : BaseGraphicOperation {
		public CropOperation(Rectangle rect) {
			this.Rect = rect;
		}
		public Rectangle Rect { get; protected set; }
		public override bool IsValid {
			get { return Rect.Width > 0 && Rect.Height > 0; }
		}
		/// <summary>
		/// Offsets the stored rectangle by the new crop's location and takes the new crop's
		/// rectangle size.
		/// </summary>
		public override bool Combine(BaseGraphicOperation input) {
			CropOperation op = input as CropOperation;
			if(IsValid && op != null && op.IsValid) {
				Rectangle rect = Rect;
				// Offsets add up because the new crop is measured inside the image already
				// cropped; for example, (10,10,100,100) followed by (5,5,50,40) gives
				// (15,15,50,40).
				rect.Offset(op.Rect.Location);
				rect.Size = op.Rect.Size;
				this.Rect = rect;
				return IsValid;
			}
			return false;
		}
		public override Image Apply(Image input) {
			Bitmap bitmap = null;
			Rectangle r = Rect;
			// The output bitmap is exactly the size of the crop rectangle, and DrawImage copies
			// the source region starting at Rect's location into it.
			bitmap = new Bitmap(r.Width, r.Height, PixelFormat.Format32bppPArgb);
			using(Graphics g = Graphics.FromImage(bitmap)) {
				g.DrawImage(input, new Rectangle(0, 0, r.Width, r.Height), r.X, r.Y, r.Width, r.Height, GraphicsUnit.Pixel);
			}
			return bitmap;
		}
	}
	public class RotateOperation : BaseGraphicOperation, ISupportDrawPreview {
		GraphicsClipState state;
		public RotateOperation(float angle) {
			Angle = angle;
		}
		public float Angle { get; protected set; }
		public override bool IsEmpty { get { return Angle == 0; } }
		public override bool Combine(BaseGraphicOperation input) {
			RotateOperation op = input as RotateOperation;
			if(op == null) return false;
			this.Angle = this.Angle + op.Angle;
			return true;
		}
		public override Image Apply(Image input) {
			float angle = Angle;
			float posX = Math.Abs(input.Width / 2);
			float posY = Math.Abs(input.Height / 2);
			// outputRect has the same size as the input, so both offsets below are 0 and the
			// rotated corners are cut off at the original frame.
			Rectangle outputRect = new Rectangle(0, 0, input.Width, input.Height);
			int outputWidthOffset = (outputRect.Width - input.Width) / 2;
			int outputHeightOffset = (outputRect.Height - input.Height) / 2;
			Bitmap bitmap = new Bitmap(outputRect.Width, outputRect.Height, PixelFormat.Format32bppPArgb);
			using(Graphics g = Graphics.FromImage(bitmap)) {
				// Translate, rotate, then translate back turns the image about its centre; a
				// 200x100 input turns about (100,50).
				g.TranslateTransform(posX + outputWidthOffset, posY + outputHeightOffset);
				g.RotateTransform(angle);
				g.TranslateTransform(-posX - outputWidthOffset, -posY - outputHeightOffset);
				g.DrawImage(input, new PointF(outputWidthOffset, outputHeightOffset));
			}
			return bitmap;
		}
		void ISupportDrawPreview.BeforeContentDraw(BeforeContentDrawEventArgs e) {
			// The saved clip state is restored in AfterContentDraw, so the two preview calls must
			// be made as a pair.
			state = e.GraphicsInfo.Cache.ClipInfo.SaveAndSetClip(Rectangle.Round(e.ScreenRect));
			float angle = Angle;
			float posX = Math.Abs(e.ScreenRect.Width / 2);
			float posY = Math.Abs(e.ScreenRect.Height / 2);
			var leftOffset = e.ScreenRect.X;
			var topOffset = e.ScreenRect.Y;
			var matrixOffsetX = leftOffset + posX;
			var matrixOffsetY = topOffset + posY;
			// MatrixOrder.Prepend makes the rotation happen about the centre of the screen
			// rectangle, in the coordinates the content is drawn in.
			e.GraphicsInfo.Paint.TranslateTransform(e.GraphicsInfo.Graphics, matrixOffsetX, matrixOffsetY, MatrixOrder.Prepend);
			e.GraphicsInfo.Paint.RotateTransform(e.GraphicsInfo.Graphics, angle, MatrixOrder.Prepend);
			e.GraphicsInfo.Paint.TranslateTransform(e.GraphicsInfo.Graphics, -matrixOffsetX, -matrixOffsetY, MatrixOrder.Prepend);
		}
		void ISupportDrawPreview.AfterContentDraw(AfterContentDrawEventArgs e) {
			// This clears the whole transform, including anything that was set before
			// BeforeContentDraw.
			e.GraphicsInfo.Paint.ResetTransform(e.GraphicsInfo.Graphics);
			 if(state != null) {
				e.GraphicsInfo.Cache.ClipInfo.RestoreClipRelease(state);
			 }
		}
	}
	public class RotateFlipOperation : BaseCachedGraphicOperation {
		public RotateFlipOperation(RotateFlipType value) {
			Value = value;
		}
		public RotateFlipType Value { get; protected set; }
		public override bool IsEmpty { get { return Value == RotateFlipType.RotateNoneFlipNone; } }
		public override Image Apply(Image input) {
			// RotateFlip changes the bitmap it is called on, so the work is done on a copy and the
			// input stays unchanged.
			Image bitmap = new Bitmap(input);
			bitmap.RotateFlip(Value);
			return bitmap;
		}
	}
	public class ResizeOperation : BaseCachedGraphicOperation {
		public ResizeOperation(Size value) {
			Value = value;
		}
		public Size Value { get; protected set; }
		public override Image Apply(Image input) {
			Rectangle outputRect = new Rectangle(0, 0, Value.Width, Value.Height);
			Bitmap bitmap = new Bitmap(Value.Width, Value.Height);
			// Copies the input's DPI, so the resized image keeps the same physical resolution.
			bitmap.SetResolution(input.HorizontalResolution, input.VerticalResolution);
			using(Graphics g = Graphics.FromImage(bitmap)) {
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.CompositingMode = CompositingMode.SourceCopy;
				g.CompositingQuality = CompositingQuality.HighQuality;
				g.SmoothingMode = SmoothingMode.HighQuality;
				using(ImageAttributes wrapMode = new ImageAttributes()) {
					// Mirrored tiling means bicubic sampling at the edges reads pixels from the
					// image itself rather than from transparent space.
					wrapMode.SetWrapMode(WrapMode.TileFlipXY);
					g.DrawImage(input, outputRect, 0, 0, input.Width, input.Height, GraphicsUnit.Pixel, wrapMode);
				}
			}
			return bitmap;
		}
	}
	public class ColorAdjustOperation : BaseCachedGraphicOperation, ISupportDrawPreview {
		/// <summary>
		/// Weights for the channels, mixed into every output channel by the saturation part of the
		/// matrix.
		/// </summary>
		const float lumR = 0.3086f;
		const float lumG = 0.6094f;
		const float lumB = 0.082f;
		public ColorAdjustOperation(int brightnessPercent, int contrastPercent, int saturationPercent) {
			Brightness = brightnessPercent;
			Contrast = contrastPercent;
			Saturation = saturationPercent;
		}
		public int Brightness { get; protected set; }
		public int Contrast { get; protected set; }
		public int Saturation { get; protected set; }
		public override bool IsEmpty { get { return Brightness == 0 && Contrast == 0 && Saturation == 0; } }
		public override Image Apply(Image input) {
			ColorMatrix res = GetColorMatrix();
			// Graphics.FromImage cannot draw onto an indexed pixel format, so in that case the
			// output is 32bpp ARGB instead.
			Image output = new Bitmap(input.Width, input.Height, (input.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : input.PixelFormat);
			using(Graphics g = Graphics.FromImage(output)) {
				using(ImageAttributes attributes = new ImageAttributes()) {
					attributes.SetColorMatrix(res);
					g.DrawImage(input, new Rectangle(0, 0, input.Width, input.Height),
						0, 0, input.Width, input.Height, GraphicsUnit.Pixel, attributes);
				}
			}
			return output;
		}
		ColorMatrix GetColorMatrix() { 
			// For example, Brightness 10, Contrast 20, Saturation 0 gives b=0.1, c=1.2, d=-0.1 and
			// sr=sg=sb=0, so each channel becomes 1.2*x+0. Because d=(1-c)/2, the value 0.5 stays
			// fixed under contrast. Saturation -100 gives sat=0, and every channel becomes the
			// weighted gray.
			float b = Brightness / 100.0f;
			float c = Contrast / 100.0f;
			c++;
			float d = (1.0f - c) / 2.0f;
			float sat = Saturation / 100.0f;
			sat++;
			float sr = (1 - sat) * lumR;
			float sg = (1 - sat) * lumG;
			float sb = (1 - sat) * lumB;
			ColorMatrix res = new ColorMatrix(new float[][] {
				new float[]{c * (sr + sat),c * sr,c * sr,0,0},
				new float[]{c * sg,c * (sg + sat),c * sg,0,0},
				new float[]{c * sb,c * sb,c * (sb + sat),0,0},
				new float[]{0,0,0,1,0},
				new float[]{d + b,d + b,d + b,0,1}});
			return res;
		}
		void ISupportDrawPreview.BeforeContentDraw(BeforeContentDrawEventArgs e) {
			// The preview uses the same matrix as Apply, so what is shown matches the result; no
			// transform is set, so AfterContentDraw has nothing to undo.
			e.CustomColorMatrix = GetColorMatrix();
		}
		void ISupportDrawPreview.AfterContentDraw(AfterContentDrawEventArgs e) {
		}
	}
}
