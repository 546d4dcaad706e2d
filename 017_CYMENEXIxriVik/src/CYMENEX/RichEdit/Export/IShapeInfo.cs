/*
 * Declares resettable shape styling: fill and outline colors, outline width, rotation and a
 * ShapeOptions mask.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface IShapeInfo : IResettable {
        Color FillColor { get; set; }
        Color OutlineColor { get; set; }
        int OutlineWidth { get; set; }
        int Rotation { get; set; }
        ShapeOptions.Mask Mask { get; set; }
    }
}
