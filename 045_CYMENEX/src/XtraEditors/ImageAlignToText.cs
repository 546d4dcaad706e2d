
/*
 * Positions an image can take relative to text, plus None.
 */
namespace CYMENEX.XtraEditors {
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight}
}
