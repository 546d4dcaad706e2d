/*
 * Records a tracked change to section formatting by holding a private copy of every section
 * property group. These are margins, columns, page, general settings, page numbering, page
 * borders, line numbering, and footnote and endnote settings. Seven of the groups are created with
 * the revision as their container, so the revision implements their container interfaces and
 * builds their change history items against its own piece table. The two note groups receive only
 * the document model. Equals, GetHashCode and AreFormatsEqual all work over the same nine Info
 * values, so the revision can be compared with another revision or with a live section. The
 * revision is drawn in the track-changes formatting color.
 */
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
using System;

namespace CYMENEX.IxriVik.Model
{
    #region SectionPropertiesChangeRevision
    public class SectionPropertiesChangeRevision : Revision, ISectionMarginsContainer, ISectionColumnsContainer, ISectionPageContainer, ISectionGeneralSettingsContainer, ISectionPageNumberingContainer, ISectionPageBordersContainer, ISectionLineNumberingContainer {
        readonly SectionMargins margins;
        readonly SectionColumns columns;
        readonly SectionPage page;
        readonly SectionGeneralSettings generalSettings;
        readonly SectionPageNumbering pageNumbering;
        readonly SectionPageBorders pageBorders;
        readonly SectionLineNumbering lineNumbering;
        readonly SectionNoteSettings footNote;
        readonly SectionNoteSettings endNote;
        public SectionPropertiesChangeRevision(PieceTable pieceTable, string author, DateTime? dateTime)
            : base(pieceTable, author, dateTime) {
            // These seven groups get the revision as their container; the explicit interface
            // members further down supply their change history items.
            this.margins = new SectionMargins(DocumentModel, this);
            this.columns = new SectionColumns(DocumentModel, this);
            this.page = new SectionPage(DocumentModel, this);
            this.generalSettings = new SectionGeneralSettings(DocumentModel, this);
            this.pageNumbering = new SectionPageNumbering(DocumentModel, this);
            this.pageBorders = new SectionPageBorders(DocumentModel, this);
            this.lineNumbering = new SectionLineNumbering(DocumentModel, this);
            // The note settings get no container argument, so none of the container hooks below
            // apply to them.
            this.footNote = new SectionNoteSettings(DocumentModel);
            this.endNote = new SectionNoteSettings(DocumentModel);
            // Only the endnote group is set to the cache's default endnote index; the footnote
            // group keeps the value SectionNoteSettings starts with.
            this.endNote.SetIndexInitial(FootNoteInfoCache.DefaultEndNoteItemIndex);
        }
        #region Properties
        public override RevisionType Type { get { return RevisionType.SectionPropertiesChange; } }
        public SectionMargins Margins { get { return margins; } }
        public SectionColumns Columns { get { return columns; } }
        public SectionPage Page { get { return page; } }
        public SectionGeneralSettings GeneralSettings { get { return generalSettings; } }
        public SectionPageNumbering PageNumbering { get { return pageNumbering; } }
        public SectionPageBorders PageBorders { get { return pageBorders; } }
        public SectionLineNumbering LineNumbering { get { return lineNumbering; } }
        public SectionNoteSettings FootNote { get { return footNote; } }
        public SectionNoteSettings EndNote { get { return endNote; } }
        #endregion
        /// <summary>
        /// The table cell, table and table row property revisions use this same formatting color.
        /// </summary>
        internal override RevisionColor GetColorCore() {
            return DocumentModel.AnnotationOptions.TrackChanges.FormattingColor;
        }
        /// <summary>
        /// Checks whether a live section's current groups match the ones stored in this revision.
        /// The section's Footnotes and Endnotes are compared with FootNote and EndNote.
        /// </summary>
        public bool AreFormatsEqual(Section section) {
            return EqualsCore(section.Columns, section.Margins, section.Page, section.PageBorders, section.GeneralSettings, section.PageNumbering, section.LineNumbering, section.Footnotes, section.Endnotes);
        }
        /// <summary>
        /// Hashes the same nine Info values that EqualsCore compares, so revisions that are equal
        /// also produce equal hashes.
        /// </summary>
        public override int GetHashCode() {
            return HashCodeHelper.Calculate(base.GetHashCode(), Columns.Info.GetHashCode(), Margins.Info.GetHashCode(), Page.Info.GetHashCode(), PageBorders.Info.GetHashCode(), GeneralSettings.Info.GetHashCode(), PageNumbering.Info.GetHashCode(), LineNumbering.Info.GetHashCode(), FootNote.Info.GetHashCode(), EndNote.Info.GetHashCode());
        }
        public override bool Equals(object obj) {
            // Base equality must hold first; after that, all nine Info values of the other
            // revision must match this one.
            if(!base.Equals(obj)) return false;
            SectionPropertiesChangeRevision other = obj as SectionPropertiesChangeRevision;
            if(other == null) return false;
            return EqualsCore(other.Columns, other.Margins, other.Page, other.PageBorders, other.GeneralSettings, other.PageNumbering, other.LineNumbering, other.FootNote, other.EndNote);
        }
        /// <summary>
        /// Stops at the first group that differs. The order is columns, margins, page, page
        /// borders, general settings, page numbering, line numbering, footnote, endnote.
        /// </summary>
        private bool EqualsCore(SectionColumns sectionColumns, SectionMargins sectionMargins, SectionPage sectionPage, SectionPageBorders sectionPageBorders, SectionGeneralSettings sectionGeneralSettings, SectionPageNumbering sectionPageNumbering, SectionLineNumbering sectionLineNumbering, SectionNoteSettings sectionFootNote, SectionNoteSettings sectionEndNote) {
            return Columns.Info.Equals(sectionColumns.Info) && Margins.Info.Equals(sectionMargins.Info) && Page.Info.Equals(sectionPage.Info) && PageBorders.Info.Equals(sectionPageBorders.Info) && GeneralSettings.Info.Equals(sectionGeneralSettings.Info) && PageNumbering.Info.Equals(sectionPageNumbering.Info) && LineNumbering.Info.Equals(sectionLineNumbering.Info) && FootNote.Info.Equals(sectionFootNote.Info) && EndNote.Info.Equals(sectionEndNote.Info);
        }
        #region ISectionPageContainer Members
        /// <summary>
        /// Each of the seven Create...ChangedHistoryItem members follows this pattern: an
        /// index-change history item bound to the revision's piece table and to the matching group.
        /// </summary>
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ISectionPageContainer.CreateSectionPageChangedHistoryItem() {
            return new CYMENEX.Office.History.IndexChangedHistoryItem<DocumentModelChangeActions>(PieceTable, Page);
        }
        /// <summary>
        /// As with the other six On...Changed members, a change needs no follow-up work in the
        /// revision, so the body is empty.
        /// </summary>
        void ISectionPageContainer.OnSectionPageChanged() {
        }
        #endregion
        #region ISectionMarginsContainer Members
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ISectionMarginsContainer.CreateSectionMarginsChangedHistoryItem() {
            return new CYMENEX.Office.History.IndexChangedHistoryItem<DocumentModelChangeActions>(PieceTable, Margins);
        }
        void ISectionMarginsContainer.OnSectionMarginsChanged() {
        }
        #endregion
        #region ISectionColumnsContainer Members
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ISectionColumnsContainer.CreateSectionColumnsChangedHistoryItem() {
            return new CYMENEX.Office.History.IndexChangedHistoryItem<DocumentModelChangeActions>(PieceTable, Columns);
        }
        void ISectionColumnsContainer.OnSectionColumnsChanged() {
        }
        #endregion
        #region ISectionGeneralSettingsContainer Members
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ISectionGeneralSettingsContainer.CreateSectionGeneralSettingsChangedHistoryItem() {
            return new CYMENEX.Office.History.IndexChangedHistoryItem<DocumentModelChangeActions>(PieceTable, GeneralSettings);
        }
        void ISectionGeneralSettingsContainer.OnSectionGeneralSettingsChanged() {
        }
        #endregion
        #region ISectionPageNumberingContainer Members
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ISectionPageNumberingContainer.CreateSectionPageNumberingChangedHistoryItem() {
            return new CYMENEX.Office.History.IndexChangedHistoryItem<DocumentModelChangeActions>(PieceTable, PageNumbering);
        }
        void ISectionPageNumberingContainer.OnSectionPageNumberingChanged() {
        }
        #endregion
        #region ISectionPageBordersContainer Members
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ISectionPageBordersContainer.CreateSectionPageBordersChangedHistoryItem() {
            return new CYMENEX.Office.History.IndexChangedHistoryItem<DocumentModelChangeActions>(PieceTable, PageBorders);
        }
        void ISectionPageBordersContainer.OnSectionPageBordersChanged() {
        }
        #endregion
        #region ISectionLineNumberingContainer Members
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ISectionLineNumberingContainer.CreateSectionLineNumberingChangedHistoryItem() {
            return new CYMENEX.Office.History.IndexChangedHistoryItem<DocumentModelChangeActions>(PieceTable, LineNumbering);
        }
        void ISectionLineNumberingContainer.OnSectionLineNumberingChanged() {
        }
        #endregion
    }
    #endregion
}
