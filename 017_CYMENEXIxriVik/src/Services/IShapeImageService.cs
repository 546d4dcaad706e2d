/*
 * Produces ImageResult images of shapes, watermarks, groups, pictures and canvases within given
 * bounds, optionally scaled.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Painters;
namespace CYMENEX.IxriVik.Services {
	#region IShapeImageService
	public interface IShapeImageService {
		/// <summary>
		/// Overloads bind by the argument's compile-time type, so a ModelShapeBase-typed variable
		/// reaches the ModelShapeBase overloads whatever its runtime type.
		/// </summary>
		ImageResult GetImage(ModelShapeBase shape, Rectangle bounds);
		ImageResult GetImage(ModelShapeBase shape, Rectangle bounds, float scaleFactor);
		/// <summary>
		/// Only ModelShapeBase has an overload that takes text path information.
		/// </summary>
		ImageResult GetImage(ModelShapeBase shape, Rectangle bounds, float scaleFactor, RichEditTextRectanglePathInfo textPathInfo);
		/// <summary>
		/// Watermarks have only the scaled form.
		/// </summary>
		ImageResult GetImage(ModelWatermark shape, Rectangle bounds, float scaleFactor);
		ImageResult GetImage(ModelGroupBase shape, Rectangle bounds);
		ImageResult GetImage(ModelPicture picture, Rectangle bounds);
		ImageResult GetImage(ModelCanvas canvas, Rectangle bounds);
		ImageResult GetImage(ModelGroupBase shape, Rectangle bounds, float scaleFactor);
		ImageResult GetImage(ModelPicture picture, Rectangle bounds, float scaleFactor);
		ImageResult GetImage(ModelCanvas canvas, Rectangle bounds, float scaleFactor);
	}
	#endregion
}
