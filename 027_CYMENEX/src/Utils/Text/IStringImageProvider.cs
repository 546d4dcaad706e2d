/*
 * Looks up images by string id. The SVG variant inherits that lookup and adds an overload that
 * also takes a palette provider.
 */
using System.Drawing;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Text.Internal;

namespace CYMENEX.Utils.Text {
    public interface IStringImageProvider {
        Image GetImage(string id);
    }

    public interface IStringSvgImageProvider : IStringImageProvider {
        Image GetImage(string id, ISvgPaletteProvider palette);
    }

}
