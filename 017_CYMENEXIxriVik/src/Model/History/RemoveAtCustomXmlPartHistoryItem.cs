/*
 * Records removing the custom XML part at Index. Redo saves the part found there before removing
 * it, and undo inserts that saved part back at the same index.
 */
namespace CYMENEX.IxriVik.Model.History {
    public class RemoveAtCustomXmlPartHistoryItem : CustomXmlHistoryItem {
        public RemoveAtCustomXmlPartHistoryItem(DocumentModel documentModel)
            : base(documentModel) {
        }

        public int Index
        {
            get; set;
        }

        CustomXmlPart Item
        {
            get; set;
        }

        protected override void RedoCore() {
            Item = CustomXmlParts[Index];
            CustomXmlParts.RemoveAt(Index);
        }

        protected override void UndoCore() {
            CustomXmlParts.Insert(Index, Item);
        }
    }
}
