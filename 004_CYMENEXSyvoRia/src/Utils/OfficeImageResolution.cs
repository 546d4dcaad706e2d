/*
 * Holds a target resolution and rescales pixel sizes of images whose own resolution differs from
 * it.
 */
using System;
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Utils {
	class OfficeImageResolution {
		/// <summary>
		/// Both resolutions are guarded as positive before being stored, and Scale divides by them.
		/// </summary>
		public OfficeImageResolution(float horizontalResolution, float verticalResolution) {
			Guard.ArgumentPositive(horizontalResolution, "horizontalResolution");
			Guard.ArgumentPositive(verticalResolution, "verticalResolution");
			HorizontalResolution = horizontalResolution;
			VerticalResolution = verticalResolution;
		}
		public float HorizontalResolution { get; }
		public float VerticalResolution { get; }
		/// <summary>
		/// Differences under one unit on both axes count as equal, and the size is returned
		/// unchanged. Otherwise each axis is multiplied by the image resolution over the target
		/// resolution and rounded: width 100 at an image resolution of 144 against a target of 96
		/// becomes 150.
		/// </summary>
		public Size Scale(Size size, OfficeImage image) {
			if (Math.Abs(image.HorizontalResolution - HorizontalResolution) >= 1 ||
				Math.Abs(image.VerticalResolution - VerticalResolution) >= 1)
				return new Size(
					(int)Math.Round(size.Width * image.HorizontalResolution / HorizontalResolution),
					(int)Math.Round(size.Height * image.VerticalResolution / VerticalResolution)
				);
			return size;
		}
	}
}
