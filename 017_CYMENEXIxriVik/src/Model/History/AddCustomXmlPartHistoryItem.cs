/*
 * Records adding one custom XML part to the document's collection, so redo appends Item and undo
 * removes that same part again.
 */
namespace CYMENEX.IxriVik.Model.History {
    public class AddCustomXmlPartHistoryItem : CustomXmlHistoryItem {
        public AddCustomXmlPartHistoryItem(DocumentModel documentModel)
            : base(documentModel) {
        }

        public CustomXmlPart Item
        { 
            get; 
            set; 
        }

        protected override void RedoCore() {
            CustomXmlParts.Add(Item);
        }

        protected override void UndoCore() {
            CustomXmlParts.Remove(Item);
        }
    }
}
