/*
 * Declares a service that returns image results for shapes, group shapes and pictures within
 * bounds. It has settable switches for rendering unsupported items and for image stream support.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public interface IShapeImageService {
		bool RenderUnsupportedItems { get; set; }
		bool SupportsImageStream { get; set; }
		ImageResult GetImage(ModelShapeBase shape, Rectangle bounds);
		ImageResult GetImage(GroupShape shape, Rectangle bounds);
		ImageResult GetImage(Picture picture, Rectangle bounds);
	}
}
