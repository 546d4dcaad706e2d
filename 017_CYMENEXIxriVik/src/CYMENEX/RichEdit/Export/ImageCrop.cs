using System;
using System.Linq;

namespace CYMENEX.RichEdit.Export {
	/// <summary>
	/// Specifies crop values for floating image.
	/// </summary>
	public class ImageCrop : IEquatable<ImageCrop> {
		readonly int top;
		readonly int left;
		readonly int right;
		readonly int bottom;
		readonly CropMode cropMode;
		/// <summary>
		/// Creates new instance of the ImageCrop class from the new crop sizes.
		/// </summary>
		/// <param name="left">left crop value</param>
		/// <param name="top">top crop value</param>
		/// <param name="right">right crop value</param>
		/// <param name="bottom">bottom crop value</param>
		public static ImageCrop FromSize(int left, int top, int right, int bottom) {
			return new ImageCrop(left, top, right, bottom, CropMode.Size);
		}
		/// <summary>
		/// Creates new instance of the ImageCrop class from the hundrethes of percent.
		/// </summary>
		/// <param name="left">left crop value</param>
		/// <param name="top">top crop value</param>
		/// <param name="right">right crop value</param>
		/// <param name="bottom">bottom crop value</param>
		public static ImageCrop FromHundrethOfPercents(int left, int top, int right, int bottom) {
			return new ImageCrop(left, top, right, bottom, CropMode.HundrethOfPercents);
		}
		/// <summary>
		/// Creates new instance of the ImageCrop class from the percent fractions.
		/// </summary>
		/// <param name="left">left crop value</param>
		/// <param name="top">top crop value</param>
		/// <param name="right">right crop value</param>
		/// <param name="bottom">bottom crop value</param>
		public static ImageCrop FromFraction(float left, float top, float right, float bottom) {
			// A fraction is scaled by 100000 and rounded, then stored in HundrethOfPercents mode.
			// For example, 0.25f gives 25000.
			return new ImageCrop(
				(int)Math.Round(left * 100000),
				(int)Math.Round(top * 100000),
				(int)Math.Round(right * 100000),
				(int)Math.Round(bottom * 100000),
				CropMode.HundrethOfPercents);
		}
		/// <summary>
		/// The constructor is private, so instances come only from the factories and Empty. All
		/// fields are readonly, so an instance never changes after it is built.
		/// </summary>
		ImageCrop(int left, int top, int right, int bottom, CropMode cropMode) {
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			this.cropMode = cropMode;
		}
		/// <summary>
		/// Gets the value of the top crop.
		/// </summary>
		public int Top { get { return top; } }
		/// <summary>
		/// Gets the value of the bottom crop.
		/// </summary>
		public int Bottom { get { return bottom; } }
		/// <summary>
		/// Gets the value of the left crop.
		/// </summary>
		public int Left { get { return left; } }
		/// <summary>
		/// Gets the value of the right crop.
		/// </summary>
		public int Right { get { return right; } }
		/// <summary>
		/// Gets the mode of the crop.
		/// </summary>
		public CropMode Mode { get { return cropMode; } }
		public override bool Equals(object other) {
			return Equals(other as ImageCrop);
		}
		public override int GetHashCode() {
			// The hash ignores cropMode, as Equals does. Shifted values can collide, which is
			// allowed for a hash.
			return Top ^ (Bottom << 8) ^ (Left << 16) ^ Right;
		}
		/// <summary>
		/// Mode is not compared, so FromSize(1,2,3,4) equals FromHundrethOfPercents(1,2,3,4). A
		/// null argument returns false.
		/// </summary>
		public bool Equals(ImageCrop other) {
			if((object)other == null)
				return false;
			return Top == other.Top && Bottom == other.Bottom && Left == other.Left && Right == other.Right;
		}
		/// <summary>
		/// The operators call static object.Equals, so two nulls compare equal and a single null
		/// compares unequal without throwing.
		/// </summary>
		public static bool operator ==(ImageCrop crop1, ImageCrop crop2) {
			return Equals(crop1, crop2);
		}
		public static bool operator !=(ImageCrop crop1, ImageCrop crop2) {
			return !Equals(crop1, crop2);
		}
		/// <summary>
		/// Specifies the mode of the ImageCrop.
		/// </summary>
		public enum CropMode {
			/// <summary>
			/// Crop values defined in the hundreths of percent.
			/// </summary>
			HundrethOfPercents = 0,
			/// <summary>
			/// Crop values defined in sizes.
			/// </summary>
			Size = 1
		}
		/// <summary>
		/// Empty has all crops at zero in HundrethOfPercents mode. Because Mode is ignored, it
		/// equals FromSize(0,0,0,0).
		/// </summary>
		public static readonly ImageCrop Empty = new ImageCrop(0, 0, 0, 0, CropMode.HundrethOfPercents);
	}
}
