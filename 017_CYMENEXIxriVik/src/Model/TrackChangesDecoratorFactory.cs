/*
 * Chooses the revision-tracking decorator for a history item by the item's exact runtime type. A
 * static table, built once, maps each supported history item type to a lambda. Each lambda casts
 * the item and calls the matching CreateDecorator overload, which constructs the decorator for
 * that item. Create looks up the item's type and returns null for types with no entry, so callers
 * must handle items that get no decorator. Run, paragraph, section, table, table row, table cell
 * and style items are covered.
 */
using System;
using System.Collections.Generic;

using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model {
    #region TrackChangesDecoratorFactory 
    static class TrackChangesDecoratorFactory {
        #region CreateCreatorsTable
        /// <summary>
        /// Each key is paired with a lambda that casts to that same type, so the cast cannot fail
        /// for items reaching it through Create. The cast's static type decides at compile time
        /// which CreateDecorator overload is called. Dictionary.Add throws on a repeated key, and
        /// since this runs from the static field initializer, a duplicate entry would make the
        /// class fail on first use with a TypeInitializationException.
        /// </summary>
        static Dictionary<Type, Func<IHistoryItem, IHistoryItemDecorator>> CreateCreatorsTable() {
            Dictionary<Type, Func<IHistoryItem, IHistoryItemDecorator>> result = new Dictionary<Type, Func<IHistoryItem, IHistoryItemDecorator>>();
            // Run items go to the run-level decorators, which track character properties and
            // character style.
            result.Add(typeof(RunCharacterPropertiesChangedHistoryItem), hi => CreateDecorator((RunCharacterPropertiesChangedHistoryItem) hi));
            result.Add(typeof(ChangeCharacterStyleIndexHistoryItem), hi => CreateDecorator((ChangeCharacterStyleIndexHistoryItem)hi));

            // Paragraph items, covering paragraph, frame and tab properties, list membership, list
            // level and paragraph style index.
            result.Add(typeof(ParagraphParagraphPropertiesChangedHistoryItem), hi => CreateDecorator((ParagraphParagraphPropertiesChangedHistoryItem)hi));
            result.Add(typeof(ParagraphFramePropertiesChangedHistoryItem), hi => CreateDecorator((ParagraphFramePropertiesChangedHistoryItem)hi));
            result.Add(typeof(TabPropertiesChangedHistoryItem), hi => CreateDecorator((TabPropertiesChangedHistoryItem)hi));
            result.Add(typeof(AddParagraphToListHistoryItem), hi => CreateDecorator((AddParagraphToListHistoryItem)hi));
            result.Add(typeof(RemoveParagraphFromListHistoryItem), hi => CreateDecorator((RemoveParagraphFromListHistoryItem)hi));
            result.Add(typeof(ChangeParagraphListLevelHistoryItem), hi => CreateDecorator((ChangeParagraphListLevelHistoryItem)hi));
            result.Add(typeof(ChangeParagraphStyleIndexHistoryItem), hi => CreateDecorator((ChangeParagraphStyleIndexHistoryItem)hi));

            // Section property items, one decorator type per item type.
            result.Add(typeof(SectionPropertiesColumnsChangedHistoryItem), hi => CreateDecorator((SectionPropertiesColumnsChangedHistoryItem)hi));
            result.Add(typeof(SectionPropertiesMarginsChangedHistoryItem), hi => CreateDecorator((SectionPropertiesMarginsChangedHistoryItem)hi));
            result.Add(typeof(SectionPropertiesPageChangedHistoryItem), hi => CreateDecorator((SectionPropertiesPageChangedHistoryItem)hi));
            result.Add(typeof(SectionPropertiesPageNumberingChangedHistoryItem), hi => CreateDecorator((SectionPropertiesPageNumberingChangedHistoryItem)hi));
            result.Add(typeof(SectionPropertiesPageBordersChangedHistoryItem), hi => CreateDecorator((SectionPropertiesPageBordersChangedHistoryItem)hi));
            result.Add(typeof(SectionPropertiesLineNumberingChangedHistoryItem), hi => CreateDecorator((SectionPropertiesLineNumberingChangedHistoryItem)hi));
            result.Add(typeof(SectionPropertiesGeneralSettingsChangedHistoryItem), hi => CreateDecorator((SectionPropertiesGeneralSettingsChangedHistoryItem)hi));
            result.Add(typeof(SectionPropertiesFootNoteChangedHistoryItem), hi => CreateDecorator((SectionPropertiesFootNoteChangedHistoryItem)hi));
            result.Add(typeof(SectionPropertiesEndNoteChangedHistoryItem), hi => CreateDecorator((SectionPropertiesEndNoteChangedHistoryItem)hi));

            // Table, table row and table cell property items, plus table style index changes.
            result.Add(typeof(TablePropertiesMarginChangedHistoryItem), hi => CreateDecorator((TablePropertiesMarginChangedHistoryItem)hi));
            result.Add(typeof(TablePropertiesCellSpacingChangedHistoryItem), hi => CreateDecorator((TablePropertiesCellSpacingChangedHistoryItem)hi));
            result.Add(typeof(TablePropertiesIndentChangedHistoryItem), hi => CreateDecorator((TablePropertiesIndentChangedHistoryItem)hi));
            result.Add(typeof(TablePropertiesPreferredWidthChangedHistoryItem), hi => CreateDecorator((TablePropertiesPreferredWidthChangedHistoryItem)hi));
            result.Add(typeof(TablePropertiesGeneralSettingsChangedHistoryItem), hi => CreateDecorator((TablePropertiesGeneralSettingsChangedHistoryItem)hi));
            result.Add(typeof(TablePropertiesBorderChangedHistoryItem), hi => CreateDecorator((TablePropertiesBorderChangedHistoryItem)hi));
            result.Add(typeof(TablePropertiesFloatingPositionChangedHistoryItem), hi => CreateDecorator((TablePropertiesFloatingPositionChangedHistoryItem)hi));
            result.Add(typeof(ChangeTableStyleIndexHistoryItem), hi => CreateDecorator((ChangeTableStyleIndexHistoryItem)hi));
            result.Add(typeof(TableRowPropertiesWidthUnitChangedHistoryItem), hi => CreateDecorator((TableRowPropertiesWidthUnitChangedHistoryItem)hi));
            result.Add(typeof(TableRowHeightPropertiesChangedHistoryItem), hi => CreateDecorator((TableRowHeightPropertiesChangedHistoryItem)hi));
            result.Add(typeof(TableRowGeneralSettingsPropertiesChangedHistoryItem), hi => CreateDecorator((TableRowGeneralSettingsPropertiesChangedHistoryItem)hi));
            result.Add(typeof(TableCellPropertiesMarginChangedHistoryItem), hi => CreateDecorator((TableCellPropertiesMarginChangedHistoryItem)hi));
            result.Add(typeof(TableCellPropertiesPreferredWidthChangedHistoryItem), hi => CreateDecorator((TableCellPropertiesPreferredWidthChangedHistoryItem)hi));
            result.Add(typeof(TableCellPropertiesBorderChangedHistoryItem), hi => CreateDecorator((TableCellPropertiesBorderChangedHistoryItem)hi));
            result.Add(typeof(TableCellPropertiesGeneralSettingsChangedHistoryItem), hi => CreateDecorator((TableCellPropertiesGeneralSettingsChangedHistoryItem)hi));

            // Style items. The two paragraph style item types are mapped to the same decorator
            // type.
            result.Add(typeof(CharacterStyleCharacterPropertiesChangedHistoryItem), hi => CreateDecorator((CharacterStyleCharacterPropertiesChangedHistoryItem)hi));
            result.Add(typeof(ParagraphStyleCharacterPropertiesChangedHistoryItem), hi => CreateDecorator((ParagraphStyleCharacterPropertiesChangedHistoryItem)hi));
            result.Add(typeof(ParagraphStyleParagraphPropertiesChangedHistoryItem), hi => CreateDecorator((ParagraphStyleParagraphPropertiesChangedHistoryItem)hi));            
            return result;
        }
        #endregion

        /// <summary>
        /// Filled once by the type initializer and only read afterward through TryGetValue in
        /// Create.
        /// </summary>
        static readonly Dictionary<Type, Func<IHistoryItem, IHistoryItemDecorator>> creators = CreateCreatorsTable();

        #region RunHistoryItems
        /// <summary>
        /// Each overload here only constructs the decorator for its item type and is reached only
        /// through the table lambdas. Tracking a new item type needs both an overload and a table
        /// entry, because Create never falls back to these overloads by itself.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(RunCharacterPropertiesChangedHistoryItem historyItem) {
            return new RunCharacterPropertiesChangeHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(ChangeCharacterStyleIndexHistoryItem historyItem) {
            return new ChangeCharacterStyleIndexHistoryItemDecorator(historyItem);
        }
        #endregion

        #region ParagraphHistoryItems
        /// <summary>
        /// These return the paragraph decorators, which take their paragraph from the wrapped
        /// item's Paragraph.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(ParagraphParagraphPropertiesChangedHistoryItem historyItem) {
            return new ParagraphParagraphPropertiesChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(ParagraphFramePropertiesChangedHistoryItem historyItem) {
            return new ParagraphFramePropertiesChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TabPropertiesChangedHistoryItem historyItem) {
            return new TabPropertiesChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(AddParagraphToListHistoryItem historyItem) {
            return new AddParagraphToListHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(RemoveParagraphFromListHistoryItem historyItem) {
            return new RemoveParagraphFromListHistoryItemDecorator(historyItem);
        }
        /// <summary>
        /// List level and paragraph style index changes get decorators of their own, built from the
        /// item the same way.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(ChangeParagraphListLevelHistoryItem historyItem) {
            return new ChangeParagraphListLevelHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(ChangeParagraphStyleIndexHistoryItem historyItem) {
            return new ChangeParagraphStyleIndexHistoryItemDecorator(historyItem);
        }
        #endregion

        #region SectionPropertiesHistoryItems
        /// <summary>
        /// Each section property item type gets its own decorator class, constructed directly from
        /// the item.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(SectionPropertiesColumnsChangedHistoryItem historyItem) {
            return new SectionPropertiesColumnsChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(SectionPropertiesMarginsChangedHistoryItem historyItem) {
            return new SectionPropertiesMarginsChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(SectionPropertiesPageChangedHistoryItem historyItem) {
            return new SectionPropertiesPageChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(SectionPropertiesPageNumberingChangedHistoryItem historyItem) {
            return new SectionPropertiesPageNumberingChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(SectionPropertiesPageBordersChangedHistoryItem historyItem) {
            return new SectionPropertiesPageBordersChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(SectionPropertiesLineNumberingChangedHistoryItem historyItem) {
            return new SectionPropertiesLineNumberingChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(SectionPropertiesGeneralSettingsChangedHistoryItem historyItem) {
            return new SectionPropertiesGeneralSettingsChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(SectionPropertiesFootNoteChangedHistoryItem historyItem) {
            return new SectionPropertiesFootNoteChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(SectionPropertiesEndNoteChangedHistoryItem historyItem) {
            return new SectionPropertiesEndNoteChangedHistoryItemDecorator(historyItem);
        }
        #endregion

        #region TablePropertiesHistoryItems
        /// <summary>
        /// Each table-level item type gets its own decorator class, constructed directly from the
        /// item.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(TablePropertiesMarginChangedHistoryItem historyItem) {
            return new TablePropertiesMarginChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TablePropertiesCellSpacingChangedHistoryItem historyItem) {
            return new TablePropertiesCellSpacingChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TablePropertiesIndentChangedHistoryItem historyItem) {
            return new TablePropertiesIndentChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TablePropertiesPreferredWidthChangedHistoryItem historyItem) {
            return new TablePropertiesPreferredWidthChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TablePropertiesGeneralSettingsChangedHistoryItem historyItem) {
            return new TablePropertiesGeneralSettingsChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TablePropertiesBorderChangedHistoryItem historyItem) {
            return new TablePropertiesBorderChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TablePropertiesFloatingPositionChangedHistoryItem historyItem) {
            return new TablePropertiesFloatingPositionChangedHistoryItemDecorator(historyItem);
        }
        /// <summary>
        /// Table style index changes get their own decorator, grouped with the table property
        /// items.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(ChangeTableStyleIndexHistoryItem historyItem) {
            return new ChangeTableStyleIndexHistoryItemDecorator(historyItem);
        }
        #endregion

        #region TableRowHistoryItems
        /// <summary>
        /// Each table row item type gets its own decorator class, constructed directly from the
        /// item.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(TableRowPropertiesWidthUnitChangedHistoryItem historyItem) {
            return new TableRowPropertiesWidthUnitChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TableRowHeightPropertiesChangedHistoryItem historyItem) {
            return new TableRowHeightPropertiesChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TableRowGeneralSettingsPropertiesChangedHistoryItem historyItem) {
            return new TableRowGeneralSettingsPropertiesChangedHistoryItemDecorator(historyItem);
        }
        #endregion

        #region TableCellHistoryItems
        /// <summary>
        /// Each table cell item type gets its own decorator class, constructed directly from the
        /// item.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(TableCellPropertiesMarginChangedHistoryItem historyItem) {
            return new TableCellPropertiesMarginChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TableCellPropertiesPreferredWidthChangedHistoryItem historyItem) {
            return new TableCellPropertiesPreferredWidthChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TableCellPropertiesBorderChangedHistoryItem historyItem) {
            return new TableCellPropertiesBorderChangedHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(TableCellPropertiesGeneralSettingsChangedHistoryItem historyItem) {
            return new TableCellPropertiesGeneralSettingsChangedHistoryItemDecorator(historyItem);
        }
        #endregion

        #region StylesHistoryItems
        /// <summary>
        /// Character style changes get their own decorator, separate from the one paragraph style
        /// items share.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(CharacterStyleCharacterPropertiesChangedHistoryItem historyItem) {
            return new CharacterStyleCharacterPropertiesChangedHistoryItemDecorator(historyItem);
        }
        /// <summary>
        /// This overload and the next both construct
        /// ParagraphStylePropertyChangeHistoryItemDecorator, which is built from either paragraph
        /// style item type.
        /// </summary>
        static IHistoryItemDecorator CreateDecorator(ParagraphStyleCharacterPropertiesChangedHistoryItem historyItem) {
            return new ParagraphStylePropertyChangeHistoryItemDecorator(historyItem);
        }
        static IHistoryItemDecorator CreateDecorator(ParagraphStyleParagraphPropertiesChangedHistoryItem historyItem) {
            return new ParagraphStylePropertyChangeHistoryItemDecorator(historyItem);
        }
        #endregion

        #region Create
        /// <summary>
        /// The lookup uses GetType(), so only exact types match, and an instance of a subclass of a
        /// listed item type gets null. A null historyItem throws NullReferenceException at GetType.
        /// </summary>
        public static IHistoryItemDecorator Create(IHistoryItem historyItem) {
            Func<IHistoryItem, IHistoryItemDecorator> creator;
            if (creators.TryGetValue(historyItem.GetType(), out creator))
                return creator(historyItem);
            else
                return null;
        }
        #endregion
    }
    #endregion
}
