/*
 * Builds preview controls for a numbering-list gallery from the abstract lists of one requested
 * numbering type. The lists come first from the control's document model and then from its
 * template. Each new list gets a control from the caller's factory, and its preview document is
 * filled in one update: a copy of the list, placeholder paragraphs, underline formatting, tab
 * stops and list assignment. Multi-level lists put a growing level on each paragraph, while other
 * lists apply the requested level to every paragraph.
 */
namespace CYMENEX.IxriVik.Model {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using CYMENEX.Office;
    using CYMENEX.Office.Model;
    using CYMENEX.Office.Model.History;
    using CYMENEX.Utils;
    using CYMENEX.IxriVik.Extensions;
    using CYMENEX.IxriVik.Forms;
    using CYMENEX.IxriVik.Model.History;
    #endregion
    public static class NumberingListPreviewHelper {
        /// <summary>
        /// Both calls share one result list, so the document's lists come first and a template list
        /// equal to one already added is skipped. Only control is checked for null.
        /// </summary>
        public static List<T> CreateSimpleRichEditControlList<T>(IRichEditControl control, NumberingType numberingType, int levelIndex, int itemHeight, Func<T> createSimpleControl)
        where T : ISimpleRichEditControl {
            Guard.ArgumentNotNull(control, "control");
            List<T> result = new List<T>();
            AddControlListForNumberingTypeCore(numberingType, control.InnerControl.DocumentModel, levelIndex, itemHeight, createSimpleControl, result);
            AddControlListForNumberingTypeCore(numberingType, control.InnerControl.DocumentModelTemplate, levelIndex, itemHeight, createSimpleControl, result);
            return result;
        }
        /// <summary>
        /// Scans every abstract list in the source model in index order and skips any whose type
        /// differs from numberingType.
        /// </summary>
        static void AddControlListForNumberingTypeCore<T>(NumberingType numberingType, DocumentModel sourceModel, int levelIndex, int itemHeight, Func<T> createSimpleControl, List<T> controlList) where T : ISimpleRichEditControl {
            AbstractNumberingListCollection abstractLists = sourceModel.AbstractNumberingLists;
            AbstractNumberingListIndex count = new AbstractNumberingListIndex(abstractLists.Count);
            AbstractNumberingListIndex index = new AbstractNumberingListIndex(0);
            while(index < count) {
                AbstractNumberingList abstractList = abstractLists[index];
                NumberingType listType = NumberingListHelper.GetListType(abstractList);
                if (numberingType != listType) {
                    ++index;
                    continue;
                }
                // An equal list already in controlList, possibly from the previous model, prevents
                // a second preview of the same formatting.
                if (!ContainsListWithSameProperties<T>(abstractList, controlList)) {
                    T simpleControl = createSimpleControl();
                    simpleControl.AbstractList = abstractList;
                    // Each preview document is built with four placeholder paragraphs.
                    PrepareListPreviewContent(simpleControl.InnerControl.DocumentModel, 4, abstractList, levelIndex, itemHeight);
                    controlList.Add(simpleControl);
                }
                ++index;
            }
        }
        static void PrepareListPreviewContent(DocumentModel documentModel, int previewParagraphCount, AbstractNumberingList sourceList, int levelIndex, int itemHeight) {
            // All edits sit inside one update, and the finally block closes it even if a step
            // throws.
            documentModel.BeginUpdate();
            try {
                CreateNumberingListCopy(documentModel, sourceList);
                PieceTable pieceTable = documentModel.MainPieceTable;
                CreatePreviewContent(pieceTable, previewParagraphCount);
                FormatPreviewContent(pieceTable);
                // Puts the caret at the start of the preview after the content has been inserted.
                documentModel.Selection.Start = DocumentLogPosition.Zero;
                documentModel.Selection.End = DocumentLogPosition.Zero;
                // The list type decides the layout: one level per paragraph for multi-level lists,
                // or the requested level on every paragraph otherwise.
                if(NumberingListHelper.GetListType(sourceList) == NumberingType.MultiLevel)
                    AddMultiLevelNumberingListsToParagraph(pieceTable, itemHeight);
                else
                    AddNumberingListsToParagraph(pieceTable, levelIndex, itemHeight);
            }
            finally {
                documentModel.EndUpdate();
            }
        }
        /// <summary>
        /// The copy is added last to the target model's lists, and the later steps find it at index
        /// NumberingLists.Count - 1, so nothing may add a list between them. Callers ignore the
        /// returned value.
        /// </summary>
        static NumberingList CreateNumberingListCopy(DocumentModel targetDocumentModel, AbstractNumberingList sourceList) {
            AbstractNumberingList newAbstractList = new AbstractNumberingList(targetDocumentModel);
            newAbstractList.CopyFrom(sourceList);
            targetDocumentModel.AddAbstractNumberingListUsingHistory(newAbstractList);
            NumberingList newlist = new NumberingList(targetDocumentModel, new AbstractNumberingListIndex());
            targetDocumentModel.AddNumberingListUsingHistory(newlist);
            return newlist;
        }
        /// <summary>
        /// Adds tab stops from the level's indents, then assigns the list level to the paragraph.
        /// itemHeight is turned into model units at DpiX for the last stop. A hanging level gets
        /// stops at LeftIndent and LeftIndent plus that width. Any other level gets stops at
        /// FirstLineIndent, a quarter inch past it, and FirstLineIndent plus that width.
        /// </summary>
        static void AddNumberingListLevelToParagraph(PieceTable pieceTable, Paragraph paragraph, NumberingListIndex numberinglistIndex, int levelIndex, int itemHeight) {
            DocumentModel documentModel = pieceTable.DocumentModel;
            IListLevel level = documentModel.NumberingLists[numberinglistIndex].Levels[levelIndex];
            TabFormattingInfo tabsInfo = paragraph.GetOwnTabs();
            if(level.FirstLineIndentType == ParagraphFirstLineIndent.Hanging) {
                tabsInfo.Add(new TabInfo(level.LeftIndent));
                tabsInfo.Add(new TabInfo(level.LeftIndent + documentModel.UnitConverter.PixelsToModelUnits(itemHeight, (int)DocumentModelBase<DocumentFormat>.DpiX)));
            }
            else {
                tabsInfo.Add(new TabInfo(level.FirstLineIndent));
                int quarteInch = (int)documentModel.UnitConverter.InchesToModelUnitsF(0.25F);
                tabsInfo.Add(new TabInfo(level.FirstLineIndent + quarteInch));
                tabsInfo.Add(new TabInfo(level.FirstLineIndent + documentModel.UnitConverter.PixelsToModelUnits(itemHeight, (int)DocumentModelBase<DocumentFormat>.DpiX)));
            }
            paragraph.SetOwnTabs(tabsInfo);
            pieceTable.AddNumberingListToParagraph(paragraph, numberinglistIndex, levelIndex);
        }
        static void AddMultiLevelNumberingListsToParagraph(PieceTable pieceTable, int itemHeight) {
            DocumentModel documentModel = pieceTable.DocumentModel;
            NumberingListIndex listIndex = new NumberingListIndex(documentModel.NumberingLists.Count - 1);
            NumberingList list = documentModel.NumberingLists[listIndex];
            ParagraphCollection paragraphs = pieceTable.Paragraphs;
            // Despite its name, this holds the last paragraph's index, so the loop covers every
            // paragraph but the last one. Paragraph i gets level i, so the list needs at least as
            // many levels as the loop visits.
            ParagraphIndex paragraphCount = new ParagraphIndex(paragraphs.Count - 1);
            for(ParagraphIndex i = ParagraphIndex.Zero; i < paragraphCount; i++) {
                int levelIndex = ((IConvertToInt<ParagraphIndex>)i).ToInt();
                AdjustLevel(list.Levels[levelIndex], levelIndex, (int)DocumentModelBase<DocumentFormat>.DpiX);
                AddNumberingListLevelToParagraph(pieceTable, paragraphs[i], listIndex, levelIndex, itemHeight);
            }
            // The last paragraph gets level 0 with no indent change and no tab stops.
            pieceTable.AddNumberingListToParagraph(paragraphs[paragraphCount], listIndex, 0);
        }
        /// <summary>
        /// Only levels in the preview copy are changed. The indent from the level's own settings is
        /// removed first, then 20 pixels per level index are added, so the preview steps evenly.
        /// Example: hanging, LeftIndent 720, FirstLineIndent 360 gives an adjustment of 360, so
        /// LeftIndent becomes 360 before levelIndex times 20 pixels is added.
        /// </summary>
        static void AdjustLevel(IListLevel level, int levelIndex, int dpiX) {
            int levelIndent = level.DocumentModel.UnitConverter.PixelsToModelUnits(20, dpiX);
            int levelIndentAdjustement = CalculateLevelIndentAdjustement(level);
            level.LeftIndent -= levelIndentAdjustement;
            level.LeftIndent += levelIndex * levelIndent;
            level.ListLevelProperties.Alignment = ListNumberAlignment.Left;
        }
        /// <summary>
        /// Hanging returns LeftIndent minus FirstLineIndent, Indented returns the whole LeftIndent,
        /// and any other type returns 0, which leaves LeftIndent as it is.
        /// </summary>
        static int CalculateLevelIndentAdjustement(IListLevel level) {
            switch(level.FirstLineIndentType) {
                case ParagraphFirstLineIndent.Hanging:
                    return level.LeftIndent - level.FirstLineIndent;
                case ParagraphFirstLineIndent.Indented:
                    return level.LeftIndent;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// AdjustLevel is called with index 0, so it only removes the level's own indent. Unlike
        /// the multi-level path, the loop bound is Count, so every paragraph gets the same level.
        /// </summary>
        static void AddNumberingListsToParagraph(PieceTable pieceTable, int levelIndex, int itemHeight) {
            DocumentModel documentModel = pieceTable.DocumentModel;
            NumberingListIndex listIndex = new NumberingListIndex(documentModel.NumberingLists.Count - 1);
            IListLevel level = documentModel.NumberingLists[listIndex].Levels[levelIndex];
            AdjustLevel(level, 0, (int)DocumentModelBase<DocumentFormat>.DpiX);
            ParagraphCollection paragraphs = pieceTable.Paragraphs;
            ParagraphIndex paragraphCount = new ParagraphIndex(paragraphs.Count);
            for(ParagraphIndex i = ParagraphIndex.Zero; i < paragraphCount; i++)
                AddNumberingListLevelToParagraph(pieceTable, paragraphs[i], listIndex, levelIndex, itemHeight);
        }
        /// <summary>
        /// Applies a thick single underline in SystemColors.ControlDark from the document start to
        /// the document end.
        /// </summary>
        static void FormatPreviewContent(PieceTable pieceTable) {
            DocumentLogPosition pos = pieceTable.DocumentStartLogPosition;
            int length = pieceTable.DocumentEndLogPosition - pieceTable.DocumentStartLogPosition;
            pieceTable.ApplyCharacterFormatting(pos, length, RunPropertyModifiers.UnderlineType, UnderlineType.ThickSingle);
            pieceTable.ApplyCharacterFormatting(pos, length, RunPropertyModifiers.UnderlineColor, SystemColors.ControlDark);
        }
        /// <summary>
        /// Each paragraph holds tab, U+000B, tab, tab. Every new paragraph and its text are
        /// inserted at position zero, so the lines build from the top down but stay identical. The
        /// loop runs paragraphCount - 1 times, so a count of 1 or less inserts only the first line.
        /// </summary>
        static void CreatePreviewContent(PieceTable pieceTable, int paragraphCount) {
            string tab = new string('\t', 1);
            string tab2 = new string('\u000B', 1);
            string mark = tab + tab2 + tab + tab;
            pieceTable.InsertPlainText(DocumentLogPosition.Zero, mark);
            for(int i = 1; i < paragraphCount; i++) {
                pieceTable.InsertParagraph(DocumentLogPosition.Zero);
                pieceTable.InsertPlainText(DocumentLogPosition.Zero, mark);
            }
        }
        /// <summary>
        /// A linear scan that skips entries holding NumberingListFormController.NoneList and
        /// compares the rest with IsEqual.
        /// </summary>
        static bool ContainsListWithSameProperties<T>(AbstractNumberingList abstractList, List<T> controlList) where T : ISimpleRichEditControl {
            int count = controlList.Count;
            for(int i = 0; i < count; i++) {
                AbstractNumberingList other = controlList[i].AbstractList;
                if(other == NumberingListFormController.NoneList)
                    continue;
                if(other.IsEqual(abstractList))
                    return true;
            }
            return false;
        }
    }
}
