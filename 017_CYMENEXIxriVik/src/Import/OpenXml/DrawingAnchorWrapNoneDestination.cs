/*
 * Sets the run's text wrap to the shared WrapNone instance as soon as the element opens; the
 * element's attributes and content are not read.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class DrawingAnchorWrapNoneDestination : LeafElementDestination {
		readonly Model.DrawingObjectRunImportInfo drawingObjectRunInfo;
		public DrawingAnchorWrapNoneDestination(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectRunInfo) : base(importer) {
			Guard.ArgumentNotNull(drawingObjectRunInfo, "drawingObjectRunInfo");
			this.drawingObjectRunInfo = drawingObjectRunInfo;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			drawingObjectRunInfo.TextWrap = Model.WrapNone.Instance;
		}
	}
}
