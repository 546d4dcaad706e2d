/*
 * Exposes graphic-frame lock flags by forwarding every property to one wrapped CommonDrawingLocks,
 * which is given at construction and never replaced. Nothing is stored here, so writes go straight
 * into that shared instance. Clone builds a fresh inner lock set on the same document model part
 * and copies the values into it.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
	public class GraphicalObjectFrameLocking : IGraphicFrameLocks, ISupportsCopyFrom<GraphicalObjectFrameLocking>, ICloneable<GraphicalObjectFrameLocking> {
		readonly CommonDrawingLocks innerLocks;
		public GraphicalObjectFrameLocking(CommonDrawingLocks innerLocks) {
			Guard.ArgumentNotNull(innerLocks, "innerLocks"); 
			this.innerLocks = innerLocks;
		}
		IDocumentModel DocumentModel { get { return innerLocks.DocumentModel; } }
		public bool NoGroup {
			get { return innerLocks.NoGroup; }
			set { innerLocks.NoGroup = value; }
		}
		public bool NoDrillDown {
			get { return innerLocks.NoDrillDown; }
			set { innerLocks.NoDrillDown = value; }
		}
		public bool NoSelect {
			get { return innerLocks.NoSelect; }
			set { innerLocks.NoSelect = value; }
		}
		public bool NoChangeAspect {
			get { return innerLocks.NoChangeAspect; }
			set { innerLocks.NoChangeAspect = value; }
		}
		public bool NoMove {
			get { return innerLocks.NoMove; }
			set { innerLocks.NoMove = value; }
		}
		public bool NoResize {
			get { return innerLocks.NoResize; }
			set { innerLocks.NoResize = value; }
		}
		public bool IsEmpty { get { return innerLocks.IsEmpty(); } } 
		public GraphicalObjectFrameLocking Clone() {
			GraphicalObjectFrameLocking result = new GraphicalObjectFrameLocking(new CommonDrawingLocks(this.innerLocks.DocumentModelPart));
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(GraphicalObjectFrameLocking value) {
			this.innerLocks.CopyFrom(value.innerLocks); 
		}
		/// <summary>
		/// Copies four of the flags inside a BeginUpdate/EndUpdate pair, and the finally block ends
		/// the update even if a setter throws. NoDrillDown and NoResize are left as they were.
		/// </summary>
		public void CopyFrom(ICommonDrawingLocks value) {
			DocumentModel.BeginUpdate();
			try {
				this.NoChangeAspect = value.NoChangeAspect;
				this.NoGroup = value.NoGroup;
				this.NoMove = value.NoMove;
				this.NoSelect = value.NoSelect;
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
	}
}
