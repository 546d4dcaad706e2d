/*
 * Handles a picture during a cut. Across different worksheets the source picture is removed and
 * then copied as in a copy operation. On the same worksheet the picture is moved instead, by the
 * offset of the whole target range.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region PictureProcessorForRangeCutOperation
	public class PictureProcessorForRangeCutOperation : PictureProcessorForRangeCopyOperation {
		#region Constructors
		public PictureProcessorForRangeCutOperation(IRangeCopyProcessorOwner owner, IRangeCopyPicturePart rangeCopy) : base(owner, rangeCopy) {
		}
		#endregion
		public override void Execute(RangeCopyInfo rangeInfo, Picture sourcePicture) {
			if (!Owner.IsEqualWorksheets) {
				this.RangeCopy.Remove(sourcePicture);
				base.Execute(rangeInfo, sourcePicture);
				return;
			}
			CellRange targetRange = rangeInfo.TargetBigRange;
			CellPositionOffset targetOffset = this.Owner.GetTargetRangeOffset(targetRange);
			this.RangeCopy.Move(sourcePicture, targetOffset);
		}
	}
	#endregion
}
