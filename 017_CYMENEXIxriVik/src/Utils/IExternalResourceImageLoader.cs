/*
 * Declares loading external images by name in small, large, SVG or plain form, opening raw
 * resource streams, and reporting whether images are available.
 */
using System.Drawing;
using System.IO;

namespace CYMENEX.IxriVik.Utils
{
    public interface IExternalResourceImageLoader
    {
        bool ImagesIsAvailable { get; }
        Image LoadSmallImage(string imageName);

        Image LoadLargeImage(string imageName);

        CYMENEX.Utils.Svg.SvgImage LoadSvgImage(string name);

        Image LoadImage(string imageName);

        Stream GetResourceStream(string name);
    }
}
