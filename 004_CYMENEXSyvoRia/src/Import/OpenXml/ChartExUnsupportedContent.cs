/*
 * Stores an element the model cannot represent as raw outer XML text through a setter from the
 * parent destination, then closes, pops itself and hands the reader back.
 */
using System;
using System.Xml;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ChartExUnsupportedContent
	public class ChartExUnsupportedContent : LeafElementDestination<SpreadsheetMLBaseImporter> {
		const string chartexNamespace = " xmlns:cx=\"http://schemas.microsoft.com/office/drawing/2014/chartex\"";
		const string drawingmlNamespace = " xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"";
		readonly Action<string> setter;

		public ChartExUnsupportedContent(SpreadsheetMLBaseImporter importer, Action<string> setter) : base(importer) {
			this.setter = setter;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// ReadOuterXml consumes the whole element and its children, so the lower destination
			// resumes at whatever follows it.
			string content = ((RelationBasedImporter)(object)Importer).InternalReader.ReadOuterXml();
			// Replace matches only this exact text, leading space and double quotes included; the
			// cx: and a: prefixes stay in the stored fragment.
			content = content.Replace(chartexNamespace, string.Empty);
			content = content.Replace(drawingmlNamespace, string.Empty);
			setter(content);
			ProcessElementClose(reader);
			Importer.PopDestination();
			Importer.PeekDestination().Process(reader);
		}
	}
	#endregion
}
