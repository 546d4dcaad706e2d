/*
 * Records the replacement of one pivot cache by another, adding history serialization for both
 * caches on top of the action item base. Register makes both caches known to the writer,
 * WriteObjects writes only one of them, and Write stores their object ids, old first.
 */
using System;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class ActionPivotCacheHistoryItem : ActionHistoryItem<PivotCache>
    {
        public ActionPivotCacheHistoryItem(IDocumentModelPart documentModelPart, PivotCache oldValue, PivotCache newValue, Action<PivotCache> action)
            : base(documentModelPart, oldValue, newValue, action)
        {
        }
        public override void Register(IHistoryWriter writer, bool undone)
        {
            base.Register(writer, undone);
            writer.RegisterObject(this.OldValue);
            writer.RegisterObject(this.NewValue);
        }

        public override void WriteObjects(IHistoryWriter writer, bool undone)
        {
            base.WriteObjects(writer, undone);
            writer.WriteObject(undone ? this.NewValue : this.OldValue);
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            // The pair goes out old then new, and changing that order changes the stored format.
            writer.Write(writer.GetObjectId(this.OldValue));
            writer.Write(writer.GetObjectId(this.NewValue));
        }
    }
}
