/*
 * A rich text property that applies itself to an ImportXmlRichTextInfo.
 */
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	public interface IRichTextProperty {
		void ApplyProperty(ImportXmlRichTextInfo info);
	}
}
