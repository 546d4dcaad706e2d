/*
 * Keeps a column's tables and paragraph frames in collections that are created only when first
 * requested.
 */
using CYMENEX.IxriVik.Layout.TableLayout;
namespace CYMENEX.IxriVik.Layout {
	#region ColumnExtendedBoxes
	public class ColumnExtendedBoxes {
		TableViewInfoCollection tables;
		ParagraphFrameBoxCollection paragraphFrames;
		#region Properties
		/// <summary>
		/// Returns null until Tables has been read, so callers can check for content without
		/// allocating.
		/// </summary>
		protected internal TableViewInfoCollection InnerTables { get { return tables; } }
		public TableViewInfoCollection Tables {
			get {
				if (tables == null)
					tables = new TableViewInfoCollection();
				return tables;
			}
		}
		protected internal ParagraphFrameBoxCollection InnerParagraphFrames { get { return paragraphFrames; } }
		public ParagraphFrameBoxCollection ParagraphFrames {
			get {
				if (paragraphFrames == null)
					paragraphFrames = new ParagraphFrameBoxCollection();
				return paragraphFrames;
			}
		}
		#endregion
	}
	#endregion
}
