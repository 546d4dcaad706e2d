/*
 * Leaf-element handlers for timeline definitions that take all their data from attributes in
 * ProcessElementOpen. One resolves a pivot table from a sheet tab id and a table name, then
 * appends it to a collection shared with the caller. The other two read startDate and endDate into
 * a new TimelineRange. They assign it to a TimelineState as either its selection or its bounds.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using System.Xml;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region TimelineCachePivotTableDestination
    public class TimelineCachePivotTableDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
    {
        /// <summary>
        /// Shared with the caller. Each processed element appends one entry, and duplicates are not
        /// filtered.
        /// </summary>
        private readonly ReferencedPivotTableCollection pivotTables;

        public TimelineCachePivotTableDestination(SpreadsheetMLBaseImporter importer, ReferencedPivotTableCollection pivotTables) : base(importer)
        {
            this.pivotTables = pivotTables;
        }

        public override void ProcessElementOpen(XmlReader reader)
        {
            var tabId = Importer.GetWpSTIntegerValue(reader, "tabId");
            var pivotTableName = Importer.GetWpSTXString(reader, "name");
            // The tab id is resolved through SheetIdsTable, so the sheet must already be
            // registered when this element is read. The ! affects only nullable analysis; the
            // lookup result is added as returned.
            var worksheet = Importer.SheetIdsTable[tabId];
            var pivotTable = worksheet.PivotTables[pivotTableName] !;
            pivotTables.Add(pivotTable);
        }
    }
    #endregion

    #region TimelineStateSelectionDestination
    public class TimelineStateSelectionDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
    {
        readonly TimelineState state;

        public TimelineStateSelectionDestination(SpreadsheetMLBaseImporter importer, TimelineState state) : base(importer)
        {
            this.state = state;
        }

        public override void ProcessElementOpen(XmlReader reader)
        {
            // Each element assigns a new range, replacing any earlier selection rather than
            // adjusting it.
            state.Selection = new TimelineRange
            {
                StartDate = Importer.ReadDateTime(reader, "startDate"),
                EndDate = Importer.ReadDateTime(reader, "endDate"),
            };
        }
    }
    #endregion

    #region TimelineStateBoundsDestination
    public class TimelineStateBoundsDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
    {
        readonly TimelineState state;

        public TimelineStateBoundsDestination(SpreadsheetMLBaseImporter importer, TimelineState state) : base(importer)
        {
            this.state = state;
        }

        public override void ProcessElementOpen(XmlReader reader)
        {
            // Reads the same attribute names as the selection but stores them in Bounds, kept
            // separate from Selection.
            state.Bounds = new TimelineRange
            {
                StartDate = Importer.ReadDateTime(reader, "startDate"),
                EndDate = Importer.ReadDateTime(reader, "endDate"),
            };
        }
    }
    #endregion
}
