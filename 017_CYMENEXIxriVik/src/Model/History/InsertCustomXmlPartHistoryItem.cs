/*
 * Records inserting a custom XML part at a position. Redo inserts Item at Index and undo removes
 * whatever part sits at Index, so the collection must be unchanged between the two.
 */
namespace CYMENEX.IxriVik.Model.History {
    public class InsertCustomXmlPartHistoryItem : CustomXmlHistoryItem {
        public InsertCustomXmlPartHistoryItem(DocumentModel documentModel)
            : base(documentModel) {
        }

        public int Index
        {
            get; set;
        }

        public CustomXmlPart Item
        {
            get; set;
        }

        protected override void RedoCore() {
            CustomXmlParts.Insert(Index, Item);
        }

        protected override void UndoCore() {
            CustomXmlParts.RemoveAt(Index);
        }
    }
}
