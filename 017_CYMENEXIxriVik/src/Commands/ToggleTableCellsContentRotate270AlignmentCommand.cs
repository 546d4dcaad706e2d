/*
 * Abstract base for content-alignment toggles aimed at cells whose text runs
 * BottomToTopLeftToRight. That direction counts as its own. Cells whose direction passes the
 * horizontal or Rotate90 commands' checks are mapped to alternate paragraph and vertical
 * alignments, which concrete subclasses supply through four abstract properties. One command can
 * therefore give each selected cell an alignment that suits its text direction. A direction
 * matching none of the three checks throws ArgumentException.
 */
#region Using Directives

using System;
using CYMENEX.Office;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Commands {
    #region ToggleTableCellsContentRotate270AlignmentCommand (abstract class)
    public abstract class ToggleTableCellsContentRotate270AlignmentCommand : ToggleTableCellsContentAlignmentCommandBase {
        protected ToggleTableCellsContentRotate270AlignmentCommand(IRichEditControl control)
            : base(control) {
        }

        /// <summary>
        /// The Horizontal pair is used for cells whose text is horizontal, and the Rotate90 pair
        /// below for cells matching the 90-degree command's check.
        /// </summary>
        protected internal abstract ParagraphAlignment ParagraphAlignmentHorizontal { get; }
        protected internal abstract VerticalAlignment CellVerticalAlignmentHorizontal { get; }
        protected internal abstract ParagraphAlignment ParagraphAlignmentRotate90 { get; }
        protected internal abstract VerticalAlignment CellVerticalAlignmentRotate90 { get; }

        protected override bool CheckTextDirection(TextDirection textDirection) {
            return CheckTextDirectionCore(textDirection);
        }
        /// <summary>
        /// Static so sibling commands can test for this direction without an instance, the same way
        /// this class calls the horizontal and Rotate90 classes' CheckTextDirectionCore.
        /// </summary>
        internal static bool CheckTextDirectionCore(CYMENEX.Office.TextDirection textDirection) {
            return textDirection == TextDirection.BottomToTopLeftToRight;
        }
        /// <summary>
        /// Tests this class's own direction first, then horizontal, then Rotate90. For example, a
        /// BottomToTopLeftToRight cell gets the inherited CellVerticalAlignment. Callers must pass
        /// only directions one of the three checks accepts, or ArgumentException is thrown.
        /// </summary>
        protected override VerticalAlignment GetVerticalAlignment(TextDirection textDirection) {
            if (CheckTextDirection(textDirection))
                return CellVerticalAlignment;
            else if (ToggleTableCellsContentHorizontalAlignmentCommand.CheckTextDirectionCore(textDirection))
                return CellVerticalAlignmentHorizontal;
            else if (ToggleTableCellsContentRotate90AlignmentCommand.CheckTextDirectionCore(textDirection))
                return CellVerticalAlignmentRotate90;
            else
                throw new ArgumentException("Incorrect text direction");
        }
        /// <summary>
        /// Uses the same order of checks as GetVerticalAlignment; keep the two methods' branches in
        /// step so a cell's paragraph and vertical alignment come from the same direction case.
        /// </summary>
        protected override ParagraphAlignment GetParagraphAlignment(TextDirection textDirection) {
            if (CheckTextDirection(textDirection))
                return ParagraphAlignment;
            else if (ToggleTableCellsContentHorizontalAlignmentCommand.CheckTextDirectionCore(textDirection))
                return ParagraphAlignmentHorizontal;
            else if (ToggleTableCellsContentRotate90AlignmentCommand.CheckTextDirectionCore(textDirection))
                return ParagraphAlignmentRotate90;
            else
                throw new ArgumentException("Incorrect text direction");
        }
    }
    #endregion
}
