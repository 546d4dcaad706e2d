/*
 * Records a change of the value that a pivot cache range grouping groups by. Undo and redo apply
 * the old or new value through SetGroupByCore, and Write stores both values as single bytes, old
 * first.
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotCacheRangeGroupByHistoryItem : SpreadsheetSimpleTypeHistoryItem<PivotCacheGroupValuesBy>
    {
        readonly PivotCacheRangeGroupingProperties properties;

        public PivotCacheRangeGroupByHistoryItem(PivotCacheRangeGroupingProperties properties, PivotCacheGroupValuesBy oldValue, PivotCacheGroupValuesBy newValue)
            : base(properties.DocumentModel, oldValue, newValue)
        {
            this.properties = properties;
        }

        public PivotCacheRangeGroupingProperties Properties { get { return properties; } }

        protected override void UndoCore()
        {
            Properties.SetGroupByCore(OldValue);
        }

        protected override void RedoCore()
        {
            Properties.SetGroupByCore(NewValue);
        }

        public override object GetTargetObject()
        {
            return Properties;
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            // Each enum value is written as one byte, so the stored form holds only values that
            // fit in 0 to 255.
            writer.Write((byte)OldValue);
            writer.Write((byte)NewValue);
        }
    }
}
