/*
 * Declares resettable properties of a floating object for export. They cover overlap, lock and
 * hide flags, distances from surrounding text, z-order, text wrap type and side, and horizontal
 * and vertical position type and alignment. They also include absolute and percent offsets,
 * relative size, behind-document placement, the shape, and an options mask.
 */
using System.Drawing;
using CYMENEX.RichEdit.Export.Infrastructure;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface IFloatingObjectProperties : IResettable {
        bool AllowOverlap { get; set; }
        bool Hidden { get; set; }
        bool LayoutInTableCell { get; set; }
        bool Locked { get; set; }
        bool LockAspectRatio { get; set; }
        int LeftDistance { get; set; }
        int RightDistance { get; set; }
        int TopDistance { get; set; }
        int BottomDistance { get; set; }
        int ZOrder { get; set; }

        FloatingObjectTextWrapType TextWrapType { get; set; }
        FloatingObjectTextWrapSide TextWrapSide { get; set; }
        FloatingObjectHorizontalPositionType HorizontalPositionType { get; set; }
        FloatingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get; set; }
        FloatingObjectVerticalPositionType VerticalPositionType { get; set; }
        FloatingObjectVerticalPositionAlignment VerticalPositionAlignment { get; set; }
        /// <summary>
        /// Offset and PercentOffset are both Points, one absolute and one percentage-based, and
        /// they are read against the position type and alignment above.
        /// </summary>
        Point Offset { get; set; }
        Point PercentOffset { get; set; }
        FloatingObjectRelativeWidth RelativeWidth { get; set; }
        FloatingObjectRelativeHeight RelativeHeight { get; set; }
        bool IsBehindDoc { get; set; }
        bool PseudoInline { get; set; }
        /// <summary>
        /// The shape is read-only and marked UseCopier, unlike the settable value properties around
        /// it.
        /// </summary>
        [UseCopier]
        IShapeInfo Shape { get; }
        FloatingObjectOptions.Mask Mask { get; set; }
    }
}
