/*
 * Renders shapes, groups, pictures, canvases and watermarks to images by delegating to
 * ShapeViewInfoCalculator and wrapping its image and bounds in an ImageResult. Overloads without a
 * scale factor use 1. Every GetImage overload except the scaled canvas one catches any exception
 * and returns null, so null can mean either nothing to draw or a failed render. Virtual methods
 * let subclasses replace the metafile and bitmap factories.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Painters;

namespace CYMENEX.IxriVik.Services.Implementation {
	public class ShapeImageService : IShapeImageService {
		/// <summary>
		/// Returns a factory that builds an EMF+ metafile of the requested pixel size. Subclasses
		/// may override it to supply a different factory.
		/// </summary>
		protected virtual Func<int, int, DXImage> ObtainCreateMetafileFunction() {
			return (width, height) => CreateMetafile(width, height);
		}
		public ImageResult GetImage(ModelShapeBase shape, Rectangle bounds) {
			return GetImage(shape, bounds, 1f, null);
		}
		public ImageResult GetImage(ModelShapeBase shape, Rectangle bounds, float scaleFactor) {
			return GetImage(shape, bounds, scaleFactor, null);
		}
		/// <summary>
		/// The shorter overloads pass a null textPathInfo, and it goes to the calculator unchanged.
		/// Any exception thrown during calculation becomes a null result instead of propagating.
		/// </summary>
		public ImageResult GetImage(ModelShapeBase shape, Rectangle bounds, float scaleFactor, RichEditTextRectanglePathInfo textPathInfo) {
			try {
				ImageBasedViewInfo image = ShapeViewInfoCalculator.Calculate(shape, bounds, scaleFactor, textPathInfo);
				return image == null ? null : new ImageResult(image.Image, image.Bounds);
			}
			catch(Exception) {
				return null;
			}
		}
		public ImageResult GetImage(ModelGroupBase shape, Rectangle bounds) {
			try {
				ImageBasedViewInfo image = ShapeViewInfoCalculator.Calculate(shape, bounds, 1f);
				return image == null ? null : new ImageResult(image.Image, image.Bounds);
			}
			catch(Exception) {
				return null;
			}
		}
		public ImageResult GetImage(ModelPicture picture, Rectangle bounds) {
			try {
				ImageBasedViewInfo image = ShapeViewInfoCalculator.Calculate(picture, bounds, 1f);
				return image == null ? null : new ImageResult(image.Image, image.Bounds);
			}
			catch(Exception) {
				return null;
			}
		}		
		public ImageResult GetImage(ModelCanvas canvas, Rectangle bounds) {
			try {
				ImageBasedViewInfo image = ShapeViewInfoCalculator.Calculate(canvas, bounds, 1f);
				return image == null ? null : new ImageResult(image.Image, image.Bounds);
			}
			catch(Exception) {
				return null;
			}
		}
		public ImageResult GetImage(ModelGroupBase shape, Rectangle bounds, float scaleFactor) {
			try {
				ImageBasedViewInfo image = ShapeViewInfoCalculator.Calculate(shape, bounds, scaleFactor);
				return image == null ? null : new ImageResult(image.Image, image.Bounds);
			}
			catch(Exception) {
				return null;
			}
		}
		public ImageResult GetImage(ModelPicture picture, Rectangle bounds, float scaleFactor) {
			try {
				ImageBasedViewInfo image = ShapeViewInfoCalculator.Calculate(picture, bounds, scaleFactor);
				return image == null ? null : new ImageResult(image.Image, image.Bounds);
			}
			catch(Exception) {
				return null;
			}
		}
		public ImageResult GetImage(ModelWatermark watermark, Rectangle bounds, float scaleFactor) {
			try {
				ImageBasedViewInfo image = ShapeViewInfoCalculator.Calculate(watermark, bounds, scaleFactor);
				return image == null ? null : new ImageResult(image.Image, image.Bounds);
			}
			catch(Exception) {
				return null;
			}
		}
		/// <summary>
		/// Picks the factory by the kind of source image. A metafile picture gets a metafile
		/// canvas. A picture with no image, or with a raster image, gets a bitmap. A null picture
		/// throws when Image is read.
		/// </summary>
		protected virtual Func<int, int, DXImage> GetRenderingFunction(ModelPicture picture) {
			if ((picture.Image != null) && (picture.Image.IsMetafile))
				return CreateMetafile;
			else
				return CreateBitmap;
		}
		static DXMetafile CreateMetafile(int width, int height) {
			// The frame unit is pixels, so width and height mean the same thing here as in the
			// bitmap factory.
			return new DXMetafile(new Size(width, height), CYMENEX.Drawing.Internal.DXMetafileFrameUnit.Pixel, CYMENEX.Drawing.Internal.DXEmfType.EmfPlusOnly);
		}
		static DXImage CreateBitmap(int width, int height) {
			return new DXBitmap(width, height);
		}
		/// <summary>
		/// This overload has no try/catch, unlike the others, so exceptions from the calculator
		/// reach the caller.
		/// </summary>
		public ImageResult GetImage(ModelCanvas canvas, Rectangle bounds, float scaleFactor) {
			ImageBasedViewInfo image = ShapeViewInfoCalculator.Calculate(canvas, bounds, scaleFactor);
			return image == null ? null : new ImageResult(image.Image, image.Bounds);
		}		
	}
}
