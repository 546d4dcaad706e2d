/*
 * Records clearing every custom XML part. Redo copies the collection into a list before clearing
 * it, and undo adds each saved part back in that list's order.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model.History {
    public class ClearCustomXmlPartsHistoryItem : InsertCustomXmlPartHistoryItem {
        IList<CustomXmlPart> items;

        public ClearCustomXmlPartsHistoryItem(DocumentModel documentModel)
            : base(documentModel) {
        }

        protected override void RedoCore() {
            items = new List<CustomXmlPart>(CustomXmlParts);
            CustomXmlParts.Clear();
        }

        protected override void UndoCore() {
            foreach (CustomXmlPart item in items)
                CustomXmlParts.Add(item);
        }
    }
}
