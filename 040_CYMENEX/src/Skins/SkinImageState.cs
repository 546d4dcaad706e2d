/*
 * Pairs a skin image with its recoloured variants, keyed by colour.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.Skins
{
    public class SkinImageState
    {
        public Dictionary<Color, SkinImage.ImageRef> ColoredImages { get; set; }
        public Image Image { get; set; }
    }
}
