/*
 * Holds a section's page border settings (display mode, offset origin, z-order and the four side
 * borders) in a PageBordersInfo object that the base class manages, with GetCache pointing it at
 * the document model's page borders cache. Each property setter returns early when the value is
 * unchanged; otherwise it passes its matching Set…Core method to SetPropertyValue. That core
 * method writes the value into the info it is given and returns the change actions looked up in
 * the static calculator table. Undo history items come from the owning container, and CopyFrom
 * carries settings across sections, including sections in another document model.
 */
namespace CYMENEX.IxriVik.Model {
    using System.Collections.Generic;
    using CYMENEX.Office;
    using CYMENEX.Office.Internal;
    using CYMENEX.Office.History;
    using CYMENEX.Office.Layout;
    using CYMENEX.RichEdit.Export;
    using CYMENEX.RichEdit.Internal;
    public class SectionPageBorders : RichEditIndexBasedObject<PageBordersInfo>, ISectionPageBorders, IResettable {
        /// <summary>
        /// The base class is bound to the document's main piece table, and the owner is kept only
        /// so history items can be requested from it later.
        /// </summary>
        public SectionPageBorders(DocumentModel documentModel, ISectionPageBordersContainer owner)
            : base(Section.GetMainPieceTable(documentModel)) {
            this.Owner = owner;
        }
        /// <summary>
        /// Used only by CreateIndexChangedHistoryItem, so the container decides which history item
        /// records a change.
        /// </summary>
        ISectionPageBordersContainer Owner { get; }
        public PageBordersDisplay Display {
            get { return Info.Display; }
            set {
                // An equal value returns here, before SetPropertyValue, so a no-op assignment
                // produces no history item and no change actions.
                if (Display == value)
                    return;
                SetPropertyValue(SetDisplayCore, value);
            }
        }
        /// <summary>
        /// Writes into the info argument rather than Info, because SetPropertyValue decides which
        /// info object is changed; the returned flags come from the Display entry of the calculator
        /// table.
        /// </summary>
        protected internal virtual DocumentModelChangeActions SetDisplayCore(PageBordersInfo info, PageBordersDisplay value) {
            info.Display = value;
            return SectionPageBordersChangeActionsCalculator.CalculateChangeActions(SectionPageBordersChangeType.Display);
        }
        public PageBordersOffsetFrom OffsetFrom {
            get { return Info.OffsetFrom; }
            set {
                if (OffsetFrom == value)
                    return;
                SetPropertyValue(SetOffsetFromCore, value);
            }
        }
        /// <summary>
        /// Same pattern as SetDisplayCore, keyed by the OffsetFrom change type.
        /// </summary>
        protected internal virtual DocumentModelChangeActions SetOffsetFromCore(PageBordersInfo info, PageBordersOffsetFrom value) {
            info.OffsetFrom = value;
            return SectionPageBordersChangeActionsCalculator.CalculateChangeActions(SectionPageBordersChangeType.OffsetFrom);
        }
        public PageBordersZOrder ZOrder {
            get { return Info.ZOrder; }
            set {
                if (ZOrder == value)
                    return;
                SetPropertyValue(SetZOrderCore, value);
            }
        }
        /// <summary>
        /// Same pattern as SetDisplayCore, keyed by the ZOrder change type.
        /// </summary>
        protected internal virtual DocumentModelChangeActions SetZOrderCore(PageBordersInfo info, PageBordersZOrder value) {
            info.ZOrder = value;
            return SectionPageBordersChangeActionsCalculator.CalculateChangeActions(SectionPageBordersChangeType.ZOrder);
        }
        public IBorderInfo LeftBorder {
            get { return Info.LeftBorder; }
            set {
                // Borders are compared with IsEqual instead of ==, so a different border object
                // with the same settings counts as unchanged and is skipped.
                if (this.LeftBorder.IsEqual(value))
                    return;
                SetPropertyValue(SetLeftBorderCore, value);
            }
        }

        /// <summary>
        /// Stores the border reference on the info and reports the LeftBorder change type, which
        /// requests a redraw and a reset of both layouts.
        /// </summary>
        protected internal virtual DocumentModelChangeActions SetLeftBorderCore(PageBordersInfo info, IBorderInfo value) {
            info.LeftBorder = value;
            return SectionPageBordersChangeActionsCalculator.CalculateChangeActions(SectionPageBordersChangeType.LeftBorder);
        }
        public IBorderInfo RightBorder {
            get { return Info.RightBorder; }
            set {
                if (this.RightBorder.IsEqual(value))
                    return;
                SetPropertyValue(SetRightBorderCore, value);
            }
        }
        /// <summary>
        /// Same as SetLeftBorderCore for the right side.
        /// </summary>
        protected internal virtual DocumentModelChangeActions SetRightBorderCore(PageBordersInfo info, IBorderInfo value) {
            info.RightBorder = value;
            return SectionPageBordersChangeActionsCalculator.CalculateChangeActions(SectionPageBordersChangeType.RightBorder);
        }
        public IBorderInfo TopBorder {
            get { return Info.TopBorder; }
            set {
                if (this.TopBorder.IsEqual(value))
                    return;
                SetPropertyValue(SetTopBorderCore, value);
            }
        }
        /// <summary>
        /// Same as SetLeftBorderCore for the top side.
        /// </summary>
        protected internal virtual DocumentModelChangeActions SetTopBorderCore(PageBordersInfo info, IBorderInfo value) {
            info.TopBorder = value;
            return SectionPageBordersChangeActionsCalculator.CalculateChangeActions(SectionPageBordersChangeType.TopBorder);
        }
        public IBorderInfo BottomBorder {
            get { return Info.BottomBorder; }
            set {
                if (this.BottomBorder.IsEqual(value))
                    return;
                SetPropertyValue(SetBottomBorderCore, value);
            }
        }
        /// <summary>
        /// Same as SetLeftBorderCore for the bottom side.
        /// </summary>
        protected internal virtual DocumentModelChangeActions SetBottomBorderCore(PageBordersInfo info, IBorderInfo value) {
            info.BottomBorder = value;
            return SectionPageBordersChangeActionsCalculator.CalculateChangeActions(SectionPageBordersChangeType.BottomBorder);
        }
        /// <summary>
        /// Tells the base class which document-wide cache holds PageBordersInfo values for this
        /// object.
        /// </summary>
        protected internal override UniqueItemsCache<PageBordersInfo> GetCache(DocumentModel documentModel) {
            return documentModel.Cache.PageBordersInfoCache;
        }
        /// <summary>
        /// A batch update asks for the same redraw and both layout resets as any single property
        /// change.
        /// </summary>
        public override DocumentModelChangeActions GetBatchUpdateChangeActions() {
            return SectionPageBordersChangeActionsCalculator.CalculateChangeActions(SectionPageBordersChangeType.BatchUpdate);
        }
        /// <summary>
        /// Resetting through IResettable leaves every page border setting as it is.
        /// </summary>
        void IResettable.Reset() {
        }
        /// <summary>
        /// Copies the whole info first. When the two sections belong to different document models,
        /// each border is then replaced with a clone made for this model, and each replacement goes
        /// through its setter and so through the IsEqual check. Within one model, only the info
        /// copy runs.
        /// </summary>
        public void CopyFrom(SectionPageBorders other) {
            CopyFrom(other.Info);
            if (!ReferenceEquals(this.DocumentModel, other.DocumentModel)) {
                this.LeftBorder = BorderInfo.CloneToNewModel(other.LeftBorder, other.DocumentModel, this.DocumentModel);
                this.RightBorder = BorderInfo.CloneToNewModel(other.RightBorder, other.DocumentModel, this.DocumentModel);
                this.TopBorder = BorderInfo.CloneToNewModel(other.TopBorder, other.DocumentModel, this.DocumentModel);
                this.BottomBorder = BorderInfo.CloneToNewModel(other.BottomBorder, other.DocumentModel, this.DocumentModel);
            }
        }
        /// <summary>
        /// History items for index changes are built by the owner, not by this class.
        /// </summary>
        protected override IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateIndexChangedHistoryItem() {
            return this.Owner.CreateSectionPageBordersChangedHistoryItem();
        }
    }
    /// <summary>
    /// Maps each page border change type to the flags a document model should act on.
    /// </summary>
    public static class SectionPageBordersChangeActionsCalculator {
        /// <summary>
        /// Builds the lookup once. Every type other than None maps to Redraw plus
        /// ResetPrimaryLayout plus ResetSecondaryLayout, and None maps to no actions.
        /// </summary>
        internal static SectionPageBordersChangeActionsTable CreateSectionPageBordersChangeActionsTable() {
            SectionPageBordersChangeActionsTable table = new SectionPageBordersChangeActionsTable();
            table.Add(SectionPageBordersChangeType.None, DocumentModelChangeActions.None);
            table.Add(SectionPageBordersChangeType.Display, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            table.Add(SectionPageBordersChangeType.OffsetFrom, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            table.Add(SectionPageBordersChangeType.ZOrder, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            table.Add(SectionPageBordersChangeType.LeftBorder, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            table.Add(SectionPageBordersChangeType.RightBorder, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            table.Add(SectionPageBordersChangeType.TopBorder, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            table.Add(SectionPageBordersChangeType.BottomBorder, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            table.Add(SectionPageBordersChangeType.BatchUpdate, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
            return table;
        }
        /// <summary>
        /// Plain dictionary lookup. A change type that was never added to the table makes the
        /// indexer throw KeyNotFoundException.
        /// </summary>
        public static DocumentModelChangeActions CalculateChangeActions(SectionPageBordersChangeType change) {
            return sectionPageBordersChangeActionsTable[change];
        }
        /// <summary>
        /// Initialized once when the static class is first used, so every caller shares one table.
        /// </summary>
        internal static SectionPageBordersChangeActionsTable sectionPageBordersChangeActionsTable = CreateSectionPageBordersChangeActionsTable();
        /// <summary>
        /// A named dictionary type, so the table can be passed and stored without repeating the
        /// generic arguments.
        /// </summary>
        internal class SectionPageBordersChangeActionsTable : Dictionary<SectionPageBordersChangeType, DocumentModelChangeActions> { }
    }
}
