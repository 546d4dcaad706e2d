/*
 * Maps each kind of list-level change to the document-model actions it requires, using a lookup
 * table built once when the class is first used. CalculateChangeActions reads from that table and
 * does no computing of its own. Callers get a flag combination: either no action, or redraw plus a
 * reset of both the primary and secondary layout.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model
{
    public static class ListLevelChangeActionsCalculator
    {
        /// <summary>
        /// Named subclass of the dictionary, so the table type can be referred to by one name
        /// instead of the generic form.
        /// </summary>
        internal class ListLevelChangeActionsTable : Dictionary<ListLevelChangeType, DocumentModelChangeActions> { }

        /// <summary>
        /// Static readonly initializer runs once during type initialization, so every call shares
        /// this single table and nothing here changes it afterwards.
        /// </summary>
        internal static readonly ListLevelChangeActionsTable listLevelChangeActionsTable = CreateListLevelChangeActionsTable();
        internal static ListLevelChangeActionsTable CreateListLevelChangeActionsTable()
        {
            // Dictionary.Add throws on a repeated key, so each change type may appear only once; a
            // duplicate would make type initialization fail and leave the class unusable.
            ListLevelChangeActionsTable result = new ListLevelChangeActionsTable();
            result.Add(ListLevelChangeType.None, DocumentModelChangeActions.None);
            // Layout-affecting changes combine three flags into one value; for example, Start
            // yields Redraw, ResetPrimaryLayout and ResetSecondaryLayout set together.
            result.Add(ListLevelChangeType.Start, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.Format, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.Alignment, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.ConvertPreviousLevelNumberingToDecimal, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.Separator, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.SuppressRestart, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.SuppressBulletResize, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.DisplayFormatString, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.RelativeRestartLevel, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            // TemplateCode maps to None, the same as ListLevelChangeType.None, so changing it
            // triggers no redraw and no layout reset.
            result.Add(ListLevelChangeType.TemplateCode, DocumentModelChangeActions.None);
            result.Add(ListLevelChangeType.Legacy, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.LegacyIndent, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.LegacySpace, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            result.Add(ListLevelChangeType.BatchUpdate, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            return result;
        }
        public static DocumentModelChangeActions CalculateChangeActions(ListLevelChangeType change)
        {
            // The dictionary indexer throws KeyNotFoundException for a change type that has no
            // entry in the table; there is no fallback value.
            return listLevelChangeActionsTable[change];
        }
    }
}
