/*
 * Draws a custom image into the given bounds through a graphics cache.
 */
using System.Drawing;
using CYMENEX.XtraSplashScreen.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraSplashScreen
{
    public interface ICustomImagePainter
    {
        void Draw(GraphicsCache cache, Rectangle bounds);
    }
}
