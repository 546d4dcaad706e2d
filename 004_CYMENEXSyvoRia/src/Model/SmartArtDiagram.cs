/*
 * Models a SmartArt drawing on a worksheet as a floating object. It holds the names of its colors,
 * layout, styles and data parts and of an optional data model extension, plus a set of images
 * keyed by string. It cannot rotate, ignores range insertion and removal, and reports no change
 * actions for batch updates. CopyFrom fills this object from another diagram and clones each image
 * for this document model.
 */
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Utils.Internal;

namespace CYMENEX.SyvoRia.Model {
    public class SmartArtDiagram : FloatingObjectBase<FloatingObjectCommonInfo>, ISupportsCopyFrom<SmartArtDiagram> {
        public const string DefaultName = "Diagram";
        readonly Dictionary<string, string> dataParts;
        readonly Dictionary<string, OfficeImage> images;
        /// <summary>
        /// Uses the drawing object's own worksheet.
        /// </summary>
        public SmartArtDiagram(DrawingObject drawingObject) : this(drawingObject, drawingObject.Worksheet) {
        }
        public SmartArtDiagram(DrawingObject drawingObject, Worksheet worksheet) 
            : base(drawingObject, worksheet) {
            this.dataParts = new Dictionary<string, string>();
            this.images = new Dictionary<string, OfficeImage>();
        }

        public string ColorsPart { get; set; }
        public string LayoutPart { get; set; }
        public string StylesPart { get; set; }
        public Dictionary<string, string> DataParts {
            get { return dataParts; }
        }
        public string DataModelExtensionMinVersion { get; set; }
        public string DataModelExtensionPart { get; set; }
        /// <summary>
        /// True only when both the extension part and its minimum version are non-empty; if either
        /// is missing, the diagram counts as having no extension.
        /// </summary>
        public bool HasDataModelExtension {
            get { return !string.IsNullOrEmpty(DataModelExtensionPart) && !string.IsNullOrEmpty(DataModelExtensionMinVersion); }
        }
        public Dictionary<string, OfficeImage> Images {
            get { return images; }
        }

        /// <summary>
        /// Uses the common floating object info cache of this object's document model, the same
        /// cache TimelineFloatingObject uses.
        /// </summary>
        protected override UniqueItemsCache<FloatingObjectCommonInfo> GetCache(IDocumentModel documentModel) {
            return DocumentModel.Cache.FloatingObjectCommonInfoCache;
        }
        public override DocumentModelChangeActions GetBatchUpdateChangeActions() { return DocumentModelChangeActions.None; }
        public override DrawingObjectType DrawingType { get { return DrawingObjectType.SmartArt; } }
        public override bool CanRotate { get { return false; } }
        public override void Visit(IDrawingObjectVisitor visitor) {
            visitor.Visit(this);
        }
        public override void OnRangeInserting(InsertRangeNotificationContext context) { }
        public override void OnRangeRemoving(RemoveRangeNotificationContext context) { }
        /// <summary>
        /// Closes a pending update on the drawing object with one EndUpdate call when it is locked.
        /// </summary>
        public override void CheckUpdateLocked() {
            if (this.DrawingObject.IsUpdateLocked)
                this.DrawingObject.EndUpdate();
        }
        #region ISupportsCopyFrom members
        public void CopyFrom(SmartArtDiagram source) {
            Guard.ArgumentNotNull(source, "SmartArtDiagram");
            base.CopyFrom(source);
            this.DrawingObject.CopyFrom(source.DrawingObject);
            this.ColorsPart = source.ColorsPart;
            this.LayoutPart = source.LayoutPart;
            this.StylesPart = source.StylesPart;
            this.DataModelExtensionMinVersion = source.DataModelExtensionMinVersion;
            this.DataModelExtensionPart = source.DataModelExtensionPart;
            // Dictionary.Add throws ArgumentException on a key already present, so the target's
            // DataParts and Images must not already hold any of the source's keys.
            foreach (var value in source.DataParts)
                this.DataParts.Add(value.Key, value.Value);
            foreach (var item in source.Images) {
                // Null images stay null; every other image is cloned against this diagram's
                // document model, not the source's.
                OfficeImage image = item.Value == null ? null : item.Value.Clone(this.DocumentModel);
                this.Images.Add(item.Key, image);
            }
        }
        #endregion
    }
}
