/*
 * Produces rendered images of shapes at a given scale; plain shapes and groups also take a DPI
 * scale, while pictures take only scaleFactor.
 */
using CYMENEX.SyvoRia.Services;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model
{
    public interface IShapeCachedImageService
    {
        ImageResult GetImage(ModelShapeBase shape, Rectangle bounds, float scaleFactor, float dpiScale);
        ImageResult GetImage(GroupShape shape, Rectangle bounds, float scaleFactor, float dpiScale);
        ImageResult GetImage(Picture picture, Rectangle bounds, float scaleFactor);
    }
}
