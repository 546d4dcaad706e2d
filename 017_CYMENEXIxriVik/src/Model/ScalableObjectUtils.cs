/*
 * Scale helpers for objects that have an original size, an actual size and a crop. Scale is the
 * actual size divided by the cropped original size. The setters work backwards from a new scale
 * and the cropped size to the new ActualSize.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Office.Model;
namespace CYMENEX.IxriVik.Model {
	public static class ScalableObjectUtils {
		public static SizeF CalculateScale(this IRectangularScalableObject obj) {
			return CalculateScale(obj.OriginalSize, obj.ActualSize, obj.SourceRect);
		}
		public static SizeF CalculateRunScale(this IPictureContainerRun run) {
			return CalculateScale(run.OriginalSize, run.ActualSize, run.SourceRect);
		}
		/// <summary>
		/// The crop is applied to the original size first, so scale is measured against the visible
		/// part only.
		/// </summary>
		internal static SizeF CalculateScale(SizeF originalSize, SizeF actualSize, RelativeRect sourceRect) {
			SizeF croppedSize = sourceRect.GetActualRectF(originalSize).Size;
			return CalculateScaleCore(actualSize, croppedSize);
		}
		internal static SizeF CalculateScale(SizeF originalSize, SizeF actualSize, RectangleOffset rectangleOffset) {
			// In this overload the offsets are absolute amounts taken off each edge, not
			// fractions.
			SizeF croppedSize = new SizeF((originalSize.Width - rectangleOffset.LeftOffset - rectangleOffset.RightOffset),
				(originalSize.Height - rectangleOffset.TopOffset - rectangleOffset.BottomOffset));
			return CalculateScaleCore(actualSize, croppedSize);
		}
		/// <summary>
		/// A cropped side that is zero or negative keeps a scale of 1 and is never divided by.
		/// Example: cropped 400×200 and actual 200×200 gives a scale of 0.5×1.
		/// </summary>
		internal static SizeF CalculateScaleCore(SizeF actualSize, SizeF croppedSize) {
			float scaleX = 1f;
			float scaleY = 1f;
			if (croppedSize.Width > 0)
				scaleX = (float)actualSize.Width / croppedSize.Width;
			if (croppedSize.Height > 0)
				scaleY = (float)actualSize.Height / croppedSize.Height;
			return new SizeF(scaleX, scaleY);
		}
		public static void UpdateScaleX(this IRectangularScalableObject obj, float newScaleX) {
			Guard.ArgumentNonNegative(newScaleX, "newScaleX");
			// Size.Round turns the float result into an integer ActualSize.
			obj.ActualSize = Size.Round(UpdateScaleX(obj.OriginalSize, obj.ActualSize, obj.SourceRect, newScaleX));
		}
		internal static SizeF UpdateScaleX(SizeF originalSize, SizeF actualSize, RelativeRect sourceRect, float newScaleX) {
			SizeF uncroppedSize = actualSize;
			SizeF croppedSize = sourceRect.GetActualRectF(originalSize).Size;
			// Only the width changes; the height comes from the current ActualSize.
			return new SizeF(croppedSize.Width * newScaleX, uncroppedSize.Height);
		}
		public static void UpdateScaleY(this IRectangularScalableObject obj, float newScaleY) {
			Guard.ArgumentNonNegative(newScaleY, "newScaleY");
			obj.ActualSize = Size.Round(UpdateScaleY(obj.OriginalSize, obj.ActualSize, obj.SourceRect, newScaleY));
		}
		internal static SizeF UpdateScaleY(SizeF originalSize, SizeF actualSize, RelativeRect sourceRect, float newScaleY) {
			SizeF uncroppedSize = actualSize;
			SizeF croppedSize = sourceRect.GetActualRectF(originalSize).Size;
			// The new height is rounded to a whole number here, before the caller rounds again.
			return new SizeF(uncroppedSize.Width, (int)Math.Round((double)(croppedSize.Height * newScaleY)));
		}
		public static void UpdateScale(this IRectangularScalableObject obj, float newScaleX, float newScaleY) {
			Guard.ArgumentNonNegative(newScaleX, "newScaleX");
			Guard.ArgumentNonNegative(newScaleY, "newScaleY");
			Size uncroppedSize = obj.ActualSize;
			SizeF croppedSize = obj.SourceRect.GetActualRectF(obj.OriginalSize).Size;
			// Both sides are computed from the cropped original size and rounded with Math.Round's
			// default to-even rule at midpoints.
			int width = (int)Math.Round((double)(croppedSize.Width * newScaleX));
			int height = (int)Math.Round((double)(croppedSize.Height * newScaleY));
			obj.ActualSize = new Size(width, height);
		}
	}
}
