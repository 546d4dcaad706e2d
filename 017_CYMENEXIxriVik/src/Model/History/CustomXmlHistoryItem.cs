/*
 * Base for history items that change the document's custom XML parts; it ties each item to the
 * main piece table and keeps the document's part collection for subclasses.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.IxriVik.Model.History {
    public abstract class CustomXmlHistoryItem : HistoryItem {
        readonly CustomXmlPartCollection customXmlParts;

        protected CustomXmlHistoryItem(DocumentModel documentModel)
            : base(documentModel.MainPieceTable) {
            this.customXmlParts = documentModel.CustomXmlParts;
        }

        protected CustomXmlPartCollection CustomXmlParts { get { return customXmlParts; } }

    }
}
