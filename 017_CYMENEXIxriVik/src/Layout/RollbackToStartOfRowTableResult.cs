/*
 * Holds an immutable result that says where table layout restarts: either from a paragraph index,
 * or from a row of a parent table. Results built from a paragraph carry a null parent table and
 * row index -1.
 */
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout
{
    public class RollbackToStartOfRowTableResult {
        readonly ParagraphIndex restartFrom;
        readonly int parentRowIndex;
		/// <summary>
		/// One shared instance that restarts from paragraph zero.
		/// </summary>
		public static readonly RollbackToStartOfRowTableResult FromDocumentStart = new RollbackToStartOfRowTableResult(ParagraphIndex.Zero, null, -1);

        /// <summary>
        /// The paragraph index is DontCare here, so the restart point comes from the parent table
        /// and row.
        /// </summary>
        public static RollbackToStartOfRowTableResult RollbackParentRow(TableViewInfo parentTable, int parentRowIndex) {
            return new RollbackToStartOfRowTableResult(ParagraphIndex.DontCare, parentTable, parentRowIndex);
        }


        readonly TableViewInfo parentTable;

        private RollbackToStartOfRowTableResult(ParagraphIndex restartFrom, TableViewInfo parentTable, int parentRowIndex) {
            this.parentTable = parentTable;
            this.parentRowIndex = parentRowIndex;
            this.restartFrom = restartFrom;
        }


		public RollbackToStartOfRowTableResult(ParagraphIndex restartFrom)
			: this(restartFrom, null, -1) {
		}
		
		
		public ParagraphIndex RestartFrom { get { return restartFrom; } }
		public TableViewInfo ParentTable { get { return parentTable; } }
        /// <summary>
        /// This is -1 whenever ParentTable is null.
        /// </summary>
        public int ParentRowIndex { get { return parentRowIndex; } }

	}
}
