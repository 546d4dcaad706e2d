using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.IxriVik.Layout {
	public class ZeroWidthSpaceBox : SpaceBoxa {
		/// <summary>
		/// Uses U+FFFC, the object replacement character, as its mark.
		/// </summary>
		protected internal override char MarkCharacter { get { return '\uFFFC'; } }
		public override Box CreateBox() {
			return new ZeroWidthSpaceBox();
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportZeroWidthSpaceBox(this);
		}
	}
}
