/*
 * Holds the RtfBuilder given to the constructor, which rejects a null builder through
 * Guard.ArgumentNotNull, and exposes it read-only through the RtfBuilder property.
 */
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class MailMergePropertiesExporter {
		readonly RtfBuilder rtfBuilder;
		public MailMergePropertiesExporter(RtfBuilder rtfBuilder) {
			Guard.ArgumentNotNull(rtfBuilder, "rtfBuilder");
			this.rtfBuilder = rtfBuilder;
		}
		public RtfBuilder RtfBuilder { get { return rtfBuilder; } }
		public void Export(MailMergeProperties properties) {
		}
	}
}
