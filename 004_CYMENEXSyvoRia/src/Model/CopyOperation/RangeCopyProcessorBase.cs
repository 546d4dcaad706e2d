/*
 * Copies or cuts shapes, connection shapes and group shapes from a source range into target
 * ranges, using three parallel processor pairs that share one owner. A copy processor asks the
 * owner for each target range's offset, has its part create a shifted copy, and registers that
 * copy with the owner under that range. A cut processor on another worksheet removes the source
 * and then copies it like the copy processor. On the same worksheet it instead moves the source
 * once by the offset of TargetBigRange and registers nothing.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region RangeCopyProcessorBase
	/// <summary>
	/// Holds the owner that supplies target offsets, the worksheet comparison and drawing
	/// registration.
	/// </summary>
	public abstract class RangeCopyProcessorBase {
		#region Constructors
		protected RangeCopyProcessorBase(IRangeCopyProcessorOwner owner) {
			Owner = owner;
		}
		#endregion
		#region Properties
		protected IRangeCopyProcessorOwner Owner { get; }
		#endregion
	}
	#endregion
	#region ShapeProcessorForRangeCopyOperation
	public class ShapeProcessorForRangeCopyOperation : RangeCopyProcessorBase {
		#region Constructors
		public ShapeProcessorForRangeCopyOperation(IRangeCopyProcessorOwner owner, IRangeCopyShapePart rangeCopy)
			: base(owner) {
			RangeCopy = rangeCopy;
		}
		#endregion
		#region Properties
		public IRangeCopyShapePart RangeCopy { get; }
		#endregion
		/// <summary>
		/// One copy per target range: with three target ranges the part is called three times, each
		/// time with its own offset.
		/// </summary>
		public virtual void Execute(RangeCopyInfo rangeInfo, ModelShape sourceShape) {
			foreach (CellRange targetRange in rangeInfo.TargetRanges) {
				CellPositionOffset offset = Owner.GetTargetRangeOffset(targetRange);
				ModelShape targetShape = RangeCopy.Copy(sourceShape, offset);
				Owner.RegisterDrawingObject(targetRange, targetShape);
			}
		}
	}
	#endregion
	#region ShapeProcessorForRangeCutOperation
	public class ShapeProcessorForRangeCutOperation : ShapeProcessorForRangeCopyOperation {
		#region Constructors
		public ShapeProcessorForRangeCutOperation(IRangeCopyProcessorOwner owner, IRangeCopyShapePart rangeCopy) : base(owner, rangeCopy) {
		}
		#endregion
		public override void Execute(RangeCopyInfo rangeInfo, ModelShape sourceShape) {
			// Remove runs before the copy loop, which still reads sourceShape as the template for
			// every copy.
			if (!Owner.IsEqualWorksheets) {
				RangeCopy.Remove(sourceShape);
				base.Execute(rangeInfo, sourceShape);
			}
			else {
				// The whole target area is treated as a single block here, so one move takes the
				// place of the per-range copies.
				CellRange targetBigRange = rangeInfo.TargetBigRange;
				CellPositionOffset offset = Owner.GetTargetRangeOffset(targetBigRange);
				RangeCopy.Move(sourceShape, offset);
			}
		}
	}
	#endregion
	#region ConnectionShapeProcessorForRangeCopyOperation
	public class ConnectionShapeProcessorForRangeCopyOperation : RangeCopyProcessorBase {
		#region Constructors
		public ConnectionShapeProcessorForRangeCopyOperation(IRangeCopyProcessorOwner owner, IRangeCopyConnectionShapePart rangeCopy)
			: base(owner) {
			RangeCopy = rangeCopy;
		}
		#endregion
		#region Properties
		public IRangeCopyConnectionShapePart RangeCopy { get; }
		#endregion
		/// <summary>
		/// Same flow as the plain shape processor, typed for connection shapes and their part.
		/// </summary>
		public virtual void Execute(RangeCopyInfo rangeInfo, ConnectionShape sourceShape) {
			foreach (CellRange targetRange in rangeInfo.TargetRanges) {
				CellPositionOffset offset = Owner.GetTargetRangeOffset(targetRange);
				ConnectionShape targetShape = RangeCopy.Copy(sourceShape, offset);
				Owner.RegisterDrawingObject(targetRange, targetShape);
			}
		}
	}
	#endregion
	#region ConnectionShapeProcessorForRangeCutOperation
	public class ConnectionShapeProcessorForRangeCutOperation : ConnectionShapeProcessorForRangeCopyOperation {
		#region Constructors
		public ConnectionShapeProcessorForRangeCutOperation(IRangeCopyProcessorOwner owner, IRangeCopyConnectionShapePart rangeCopy)
			: base(owner, rangeCopy) {
		}
		#endregion
		public override void Execute(RangeCopyInfo rangeInfo, ConnectionShape sourceShape) {
			if (!Owner.IsEqualWorksheets) {
				// Source removal precedes copying, as in the shape cut processor.
				RangeCopy.Remove(sourceShape);
				base.Execute(rangeInfo, sourceShape);
			} else {
				CellRange targetBigRange = rangeInfo.TargetBigRange;
				CellPositionOffset offset = Owner.GetTargetRangeOffset(targetBigRange);
				// Only the offset of TargetBigRange is used, whatever the number of target ranges.
				RangeCopy.Move(sourceShape, offset);
			}
		}
	}
	#endregion
	#region GroupShapeProcessorForRangeCopyOperation
	public class GroupShapeProcessorForRangeCopyOperation : RangeCopyProcessorBase {
		#region Constructors
		public GroupShapeProcessorForRangeCopyOperation(IRangeCopyProcessorOwner owner, IRangeCopyGroupShapePart rangeCopy)
			: base(owner) {
			RangeCopy = rangeCopy;
		}
		#endregion
		#region Properties
		public IRangeCopyGroupShapePart RangeCopy { get; }
		#endregion
		/// <summary>
		/// Each target range gets its own copy of the whole group through the group part.
		/// </summary>
		public virtual void Execute(RangeCopyInfo rangeInfo, GroupShape sourceShape) {
			foreach (CellRange targetRange in rangeInfo.TargetRanges) {
				CellPositionOffset offset = Owner.GetTargetRangeOffset(targetRange);
				GroupShape targetShape = RangeCopy.Copy(sourceShape, offset);
				Owner.RegisterDrawingObject(targetRange, targetShape);
			}
		}
	}
	#endregion
	#region GroupShapeProcessorForRangeCutOperation
	public class GroupShapeProcessorForRangeCutOperation : GroupShapeProcessorForRangeCopyOperation {
		#region Constructors
		public GroupShapeProcessorForRangeCutOperation(IRangeCopyProcessorOwner owner, IRangeCopyGroupShapePart rangeCopy) : base(owner, rangeCopy) {
		}
		#endregion
		/// <summary>
		/// On the same worksheet the group is moved rather than copied, so no new drawing is
		/// registered.
		/// </summary>
		public override void Execute(RangeCopyInfo rangeInfo, GroupShape sourceShape) {
			if (!Owner.IsEqualWorksheets) {
				RangeCopy.Remove(sourceShape);
				base.Execute(rangeInfo, sourceShape);
			}
			else {
				CellRange targetBigRange = rangeInfo.TargetBigRange;
				CellPositionOffset offset = Owner.GetTargetRangeOffset(targetBigRange);
				RangeCopy.Move(sourceShape, offset);
			}
		}
	}
	#endregion
}
