/*
 * Page areas for section headers and footers derive from a shared base that adds a settable
 * content bounds rectangle. Each concrete area hands its header or footer to the PageArea
 * constructor. It later reads that object back by casting the piece table's content type, so the
 * cast depends on what was passed in.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.Office.Core.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.Internal;

namespace CYMENEX.IxriVik.Layout {
	#region HeaderFooterPageAreaBase
	public abstract class HeaderFooterPageAreaBase : PageArea {
		/// <summary>
		/// Holds an empty rectangle at all zeros until a caller assigns ContentBounds.
		/// </summary>
		Rectangle contentBounds;
        protected HeaderFooterPageAreaBase(SectionHeaderFooterBase headerFooter, Section section)
            : base(headerFooter, section) {
		}
		public Rectangle ContentBounds { get { return contentBounds; } set { contentBounds = value; } }
	}
	#endregion
	#region HeaderPageArea
	public class HeaderPageArea : HeaderFooterPageAreaBase {
        public HeaderPageArea(SectionHeader header, Section section)
            : base(header, section) {
		}
		public SectionHeader Header { get { return (SectionHeader)PieceTable.ContentType; } }
	}
	#endregion
	#region FooterPageArea
	public class FooterPageArea : HeaderFooterPageAreaBase {
        public FooterPageArea(SectionFooter footer, Section section)
            : base(footer, section) {
		}
		public SectionFooter Footer { get { return (SectionFooter)PieceTable.ContentType; } }
	}
	#endregion
}
