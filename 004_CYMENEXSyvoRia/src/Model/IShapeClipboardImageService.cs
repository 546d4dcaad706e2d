/*
 * Produces a clipboard image for a picture within given bounds.
 */
using CYMENEX.SyvoRia.Services;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model
{
    public interface IShapeClipboardImageService
    {
       ImageResult GetImage(Picture picture, Rectangle bounds);
    }
}
