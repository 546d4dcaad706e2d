/*
 * Holds a floating drawing object's placement as plain settable values: offsets, alignment and
 * position type on each axis, text wrap, size, relative-size options and effect extents. The
 * integer width and height are the only derived members; each is read from its float counterpart,
 * so the float setters are the single place a size is written.
 */
namespace CYMENEX.IxriVik.Layout {
    #region ExplicitFloatingDrawingObjectPlacement
    public class ExplicitFloatingDrawingObjectPlacement : Model.IFloatingDrawingObjectPlacement {
        #region Fields
        int horizontalOffset;
        int verticalOffset;
        Model.DrawingObjectHorizontalPositionAlignment horizontalPositionAlignment;
        Model.DrawingObjectVerticalPositionAlignment verticalPositionAlignment;
        Model.DrawingObjectHorizontalPositionType horizontalPositionType;
        Model.DrawingObjectVerticalPositionType verticalPositionType;
        Model.DrawingObjectTextWrapType textWrapType;
        #endregion
        #region Properties
        public int HorizontalOffset { get { return horizontalOffset; } set { horizontalOffset = value; } }
        public int VerticalOffset { get { return verticalOffset; } set { verticalOffset = value; } }
        public Model.DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return horizontalPositionAlignment; } set { horizontalPositionAlignment = value; } }
        public Model.DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return verticalPositionAlignment; } set { verticalPositionAlignment = value; } }
        public Model.DrawingObjectHorizontalPositionType HorizontalPositionType { get { return horizontalPositionType; } set { horizontalPositionType = value; } }
        public Model.DrawingObjectVerticalPositionType VerticalPositionType { get { return verticalPositionType; } set { verticalPositionType = value; } }
        public Model.DrawingObjectTextWrapType TextWrapType { get { return textWrapType; } set { textWrapType = value; } }
        /// <summary>
        /// The cast truncates toward zero, so an ActualWidthF of 12.9 gives 12 and -3.7 gives -3;
        /// read ActualWidthF when the fraction matters.
        /// </summary>
        public int ActualWidth { get { return (int)ActualWidthF; } }
        public float ActualWidthF { get; set; }
        /// <summary>
        /// Truncates like ActualWidth, so 40.6 gives 40.
        /// </summary>
        public int ActualHeight { get { return (int)ActualHeightF; } }
        public float ActualHeightF { get; set; }
        /// <summary>
        /// The flag and RelativeHorizontalSize are stored independently; nothing here clears or
        /// checks one when the other changes.
        /// </summary>
        public bool UseRelativeHorizontalSize { get; set; }
        public bool UseRelativeVerticalSize { get; set; }
        public Model.DrawingObjectRelativeHorizontalSize RelativeHorizontalSize { get; set; }
        public Model.DrawingObjectRelativeVerticalSize RelativeVerticalSize { get; set; }
        /// <summary>
        /// Percent offsets are kept apart from HorizontalOffset and VerticalOffset; setting one
        /// leaves the other unchanged.
        /// </summary>
        public int PercentHorizontalOffset { get; set; }
        public int PercentVerticalOffset { get; set; }
        public bool LayoutInTableCell { get; set; }
        /// <summary>
        /// Stored as given, with no range check.
        /// </summary>
        public int EffectExtentWidth { get; set; }
        public int EffectExtentHeight { get; set; }
        #endregion
    }
    #endregion
}
