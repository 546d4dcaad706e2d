/*
 * Defines four table-cell alignment toggle commands that have no state or logic of their own and
 * differ only in the constants they return. Each returns a command Id, menu caption and
 * description string ids, an image name, and pairs of cell vertical alignment and paragraph
 * alignment. Two derive from the Rotate270 base and two from the Rotate90 base. Each class
 * supplies three pairs: its own, one for horizontal text, and one for the other rotation. Changing
 * behavior here means editing those constants and keeping the three pairs of a class consistent
 * with each other.
 */
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
    #region ToggleTableCellsBottomCenterRotate270AlignmentCommand
    /// <summary>
    /// Stores Bottom vertical alignment with Center paragraphs for 270-degree rotation. Its
    /// caption, description and image use the MiddleRight entries, so only the class name and the
    /// Id carry the BottomCenterRotate270 name.
    /// </summary>
    public class ToggleTableCellsBottomCenterRotate270AlignmentCommand : ToggleTableCellsContentRotate270AlignmentCommand {
        public ToggleTableCellsBottomCenterRotate270AlignmentCommand(IRichEditControl control) : base(control) { }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsMiddleRightAlignment; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsMiddleRightAlignmentDescription; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsBottomCenterRotate270Alignment; } }
        public override string ImageName { get { return "AlignMiddleRightRotated"; } }
        protected internal override VerticalAlignment CellVerticalAlignment { get { return VerticalAlignment.Bottom; } }
        protected internal override ParagraphAlignment ParagraphAlignment { get { return ParagraphAlignment.Center; } }
        /// <summary>
        /// Alternative pair for horizontal text: Center vertically and Right paragraphs, the pair
        /// the MiddleRight caption names.
        /// </summary>
        protected internal override VerticalAlignment CellVerticalAlignmentHorizontal { get { return VerticalAlignment.Center; } }
        protected internal override ParagraphAlignment ParagraphAlignmentHorizontal { get { return ParagraphAlignment.Right; } }
        /// <summary>
        /// Pair for 90-degree rotation: the Top edge instead of the Bottom used for 270 rotation,
        /// with the same Center paragraph alignment.
        /// </summary>
        protected internal override VerticalAlignment CellVerticalAlignmentRotate90 { get { return VerticalAlignment.Top; } }
        protected internal override ParagraphAlignment ParagraphAlignmentRotate90 { get { return ParagraphAlignment.Center; } }
    }
    #endregion
    #region ToggleTableCellsBottomCenterRotate90AlignmentCommand
    /// <summary>
    /// Counterpart of the 270 bottom-center command for 90-degree rotation. Its own pair is also
    /// Bottom/Center, but its horizontal pair is Center/Left and its labels use the MiddleLeft
    /// entries.
    /// </summary>
    public class ToggleTableCellsBottomCenterRotate90AlignmentCommand : ToggleTableCellsContentRotate90AlignmentCommand {
        public ToggleTableCellsBottomCenterRotate90AlignmentCommand(IRichEditControl control) : base(control) { }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsMiddleLeftAlignment; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsMiddleLeftAlignmentDescription; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsBottomCenterRotate90Alignment; } }
        public override string ImageName { get { return "AlignMiddleLeftRotated"; } }
        protected internal override VerticalAlignment CellVerticalAlignment { get { return VerticalAlignment.Bottom; } }
        protected internal override ParagraphAlignment ParagraphAlignment { get { return ParagraphAlignment.Center; } }
        protected internal override VerticalAlignment CellVerticalAlignmentHorizontal { get { return VerticalAlignment.Center; } }
        protected internal override ParagraphAlignment ParagraphAlignmentHorizontal { get { return ParagraphAlignment.Left; } }
        /// <summary>
        /// Pair for 270-degree rotation is Top/Center, the same values as the 90 pair of the
        /// previous command.
        /// </summary>
        protected internal override VerticalAlignment CellVerticalAlignmentRotate270 { get { return VerticalAlignment.Top; } }
        protected internal override ParagraphAlignment ParagraphAlignmentRotate270 { get { return ParagraphAlignment.Center; } }
    }
    #endregion
    #region ToggleTableCellsBottomLeftRotate270AlignmentCommand
    /// <summary>
    /// Stores Bottom/Left for 270-degree rotation and is labelled with the BottomRight caption,
    /// description and image.
    /// </summary>
    public class ToggleTableCellsBottomLeftRotate270AlignmentCommand : ToggleTableCellsContentRotate270AlignmentCommand {
        public ToggleTableCellsBottomLeftRotate270AlignmentCommand(IRichEditControl control) : base(control) { }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsBottomRightAlignment; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsBottomRightAlignmentDescription; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsBottomLeftRotate270Alignment; } }
        public override string ImageName { get { return "AlignBottomRightRotated"; } }
        protected internal override VerticalAlignment CellVerticalAlignment { get { return VerticalAlignment.Bottom; } }
        protected internal override ParagraphAlignment ParagraphAlignment { get { return ParagraphAlignment.Left; } }
        /// <summary>
        /// Its horizontal pair keeps the Bottom edge but switches the paragraphs to Right.
        /// </summary>
        protected internal override VerticalAlignment CellVerticalAlignmentHorizontal { get { return VerticalAlignment.Bottom; } }
        protected internal override ParagraphAlignment ParagraphAlignmentHorizontal { get { return ParagraphAlignment.Right; } }
        /// <summary>
        /// For 90-degree rotation both values change: the edge flips to Top and the paragraphs stay
        /// Right, unlike the Left of the command's own pair.
        /// </summary>
        protected internal override VerticalAlignment CellVerticalAlignmentRotate90 { get { return VerticalAlignment.Top; } }
        protected internal override ParagraphAlignment ParagraphAlignmentRotate90 { get { return ParagraphAlignment.Right; } }
    }
    #endregion
    #region ToggleTableCellsBottomLeftRotate90AlignmentCommand
    /// <summary>
    /// Stores Bottom/Left for 90-degree rotation and is labelled with the TopLeft entries. Its
    /// horizontal pair is Top/Left, not the Bottom/Right used by the 270 version.
    /// </summary>
    public class ToggleTableCellsBottomLeftRotate90AlignmentCommand : ToggleTableCellsContentRotate90AlignmentCommand {
        public ToggleTableCellsBottomLeftRotate90AlignmentCommand(IRichEditControl control) : base(control) { }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsTopLeftAlignment; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsTopLeftAlignmentDescription; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsBottomLeftRotate90Alignment; } }
        public override string ImageName { get { return "AlignTopLeftRotated"; } }
        protected internal override VerticalAlignment CellVerticalAlignment { get { return VerticalAlignment.Bottom; } }
        protected internal override ParagraphAlignment ParagraphAlignment { get { return ParagraphAlignment.Left; } }
        protected internal override VerticalAlignment CellVerticalAlignmentHorizontal { get { return VerticalAlignment.Top; } }
        protected internal override ParagraphAlignment ParagraphAlignmentHorizontal { get { return ParagraphAlignment.Left; } }
        /// <summary>
        /// Pair for 270-degree rotation is Top/Right, the same values as the 90 pair of the 270
        /// bottom-left command.
        /// </summary>
        protected internal override VerticalAlignment CellVerticalAlignmentRotate270 { get { return VerticalAlignment.Top; } }
        protected internal override ParagraphAlignment ParagraphAlignmentRotate270 { get { return ParagraphAlignment.Right; } }
    }
    #endregion
}
