/*
 * Undo and redo records that insert or remove an external link at a given position in the
 * workbook's link list. They work on the list's InnerList directly. They can optionally shift the
 * workbook's sheet-definition link references around the changed position, and they can force
 * recalculation. Each item also saves itself through the history writer: it registers the link
 * object, writes the link's body only in the state where the link is not in the list, and writes
 * its scalar fields.
 */
#region Using Directives

using System.Collections.Generic;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model.External;

#endregion

namespace CYMENEX.SyvoRia.Model.History {

    #region ExternalLinkInsertHistoryItem

    public class ExternalLinkInsertHistoryItem : SpreadsheetHistoryItem {
        readonly ExternalLink link;
        readonly int index;
        readonly bool modifyReferences;
        readonly bool callForceCalculate;
        public ExternalLinkInsertHistoryItem(DocumentModel documentModel, ExternalLink link, int index, bool modifyReferences, bool callForceCalculate)
            : base(documentModel) {
            this.link = link;
            this.index = index;
            this.modifyReferences = modifyReferences;
            this.callForceCalculate = callForceCalculate;
        }
        /// <summary>
        /// Removal happens first and the reference shift follows. Redo does the same steps in the
        /// reverse order, so the two cancel. Both pass index + 1 to the shift; for index 2 that is
        /// 3.
        /// </summary>
        protected override void UndoCore() {
            List<ExternalLink> innerList = Workbook.ExternalLinks.InnerList;
            innerList.RemoveAt(index);
            if(modifyReferences)
                Workbook.SheetDefinitions.ShiftDownExternalLinks(index + 1);
            if(callForceCalculate)
                Workbook.CalculationChain.ForceCalculate();
        }
        protected override void RedoCore() {
            List<ExternalLink> innerList = Workbook.ExternalLinks.InnerList;
            if(modifyReferences)
                Workbook.SheetDefinitions.ShiftUpExternalLinks(index + 1);
            innerList.Insert(index, link);
            if(callForceCalculate)
                Workbook.CalculationChain.ForceCalculate();
        }
        /// <summary>
        /// The link is registered in both states so that its object id is available to Write.
        /// </summary>
        public override void Register(IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            writer.RegisterObject(link);
        }
        public override void WriteObjects(IHistoryWriter writer, bool undone) {
            base.WriteObjects(writer, undone);
            // When the item is undone, the link is out of the list, so its body is written here.
            if(undone)
                writer.WriteObject(link);
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(writer.GetObjectId(link));
            writer.Write(index);
            writer.Write(modifyReferences);
            writer.Write(callForceCalculate);
        }
    }
    #endregion

    #region ExternalLinkRemovedHistoryItem

    public class ExternalLinkRemovedHistoryItem : SpreadsheetHistoryItem {
        readonly int index;
        readonly bool moveReferences;
        /// <summary>
        /// Not readonly, because the link is captured from the list during redo or restored by
        /// Read.
        /// </summary>
        ExternalLink link;
        public ExternalLinkRemovedHistoryItem(DocumentModel documentModel, int index, bool moveReferences)
            : base(documentModel) {
            this.index = index;
            this.moveReferences = moveReferences;
        }
        /// <summary>
        /// Relies on link having been set by a prior redo or by Read. Undo shifts references first
        /// and then reinserts the link, which reverses redo's order.
        /// </summary>
        protected override void UndoCore() {
            if(moveReferences)
                Workbook.SheetDefinitions.ShiftUpExternalLinks(index + 1);
            Workbook.ExternalLinks.InnerList.Insert(index, link);
            Workbook.CalculationChain.ForceCalculate();
        }
        protected override void RedoCore() {
            // The link is captured before RemoveAt, so undo can put back the same object.
            link = Workbook.ExternalLinks[index];
            Workbook.ExternalLinks.InnerList.RemoveAt(index);
            if(moveReferences)
                Workbook.SheetDefinitions.ShiftDownExternalLinks(index + 1);
            Workbook.CalculationChain.ForceCalculate();
        }
        public override void Register(IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            writer.RegisterObject(link);
        }
        public override void WriteObjects(IHistoryWriter writer, bool undone) {
            base.WriteObjects(writer, undone);
            // After redo (not undone) the link is out of the list, so its body is written.
            if(!undone)
                writer.WriteObject(link);
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(index);
            writer.Write(moveReferences);
            writer.Write(writer.GetObjectId(link));
        }
        public override void Read(IHistoryReader reader) {
            base.Read(reader);
            link = reader.GetObject(reader.ReadInt32()) as ExternalLink;
        }
    }
    #endregion
}
