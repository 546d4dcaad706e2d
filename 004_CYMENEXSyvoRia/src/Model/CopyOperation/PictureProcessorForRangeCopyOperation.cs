/*
 * Copies a source picture into each target range at that range's offset and registers each copy
 * with the owner under that range. When the whole target is a row or column interval, only the
 * first target range gets a copy.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region PictureProcessorForRangeCopyOperation
	public class PictureProcessorForRangeCopyOperation : RangeCopyProcessorBase {
		#region Constructors
		public PictureProcessorForRangeCopyOperation(IRangeCopyProcessorOwner owner, IRangeCopyPicturePart rangeCopy)
			: base(owner) {
			this.RangeCopy = rangeCopy;
		}
		#endregion

		#region Properties
		public IRangeCopyPicturePart RangeCopy { get; }
		#endregion
		#region Public methods
		public virtual void Execute(RangeCopyInfo rangeInfo, Picture sourcePicture) {
			foreach (CellRange targetRange in rangeInfo.TargetRanges) {
				CellPositionOffset targetOffset = this.Owner.GetTargetRangeOffset(targetRange);
				Picture targetPicture = this.RangeCopy.Copy(sourcePicture, targetOffset);
				this.Owner.RegisterDrawingObject(targetRange, targetPicture);
				// For whole-row or whole-column targets the loop stops after the first copy, so
				// further target ranges get no picture.
				if (rangeInfo.TargetBigRange.IsRowRangeInterval() || rangeInfo.TargetBigRange.IsColumnRangeInterval()) {
					break;
				}
			}
		}
		#endregion
	}
	#endregion
}
