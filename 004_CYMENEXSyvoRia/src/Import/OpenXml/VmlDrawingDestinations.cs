/*
 * Reads a VML drawing part into the model through a stack of element destinations. Each
 * destination maps child element names to static handlers in a shared table. A handler peeks the
 * destination on top of the importer's stack and returns a new destination that fills one model
 * object. VmlDrawingDestination creates a fresh drawing on the importer when it is constructed and
 * registers it when the root element closes. Shapes and shape types go into that drawing's
 * collections. Groups build a GroupShape and make it the importer's current drawing-objects
 * container while their children are read, then restore the previous container and add the group
 * to it.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml {
    using System;
    using System.Globalization;
    using System.Xml;
    using CYMENEX.Office;
    using CYMENEX.Office.Drawing;
    using CYMENEX.Office.Import.OpenXml;
    using CYMENEX.SyvoRia.Export.OpenXml;
    using CYMENEX.SyvoRia.Internal;
    using CYMENEX.SyvoRia.Model;
    #region VmlDrawingDestinationBase
    /// <summary>
    /// Shared base for the root drawing destination and group destinations, so both accept the same
    /// shape, shape type and group children.
    /// </summary>
    public abstract class VmlDrawingDestinationBase : ElementDestination<SpreadsheetMLBaseImporter> {
        /// <summary>
        /// Both the root and group tables call this, which lets groups nest to any depth and hold
        /// the same kinds of shapes as the root.
        /// </summary>
        protected static void AddCommonHandlers(ElementHandlerTable<SpreadsheetMLBaseImporter> table) {
            table.Add("shapetype", OnShapeType);
            table.Add("shape", OnShape);
            table.Add("rect", OnRectangle);
            table.Add("roundrect", OnRoundRectangle);
            table.Add("group", OnGroup);
        }
        /// <summary>
        /// Handlers run while the destination that owns the element is on top of the importer's
        /// stack. The cast throws if some other destination type is there.
        /// </summary>
        static VmlDrawingDestinationBase GetThis(SpreadsheetMLBaseImporter importer) {
            return (VmlDrawingDestinationBase)importer.PeekDestination();
        }
        protected VmlDrawingDestinationBase(SpreadsheetMLBaseImporter importer)
            : base(importer) {
        }
        internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
        /// <summary>
        /// Not stored here: it reads whichever drawing the importer currently holds, which is the
        /// one the enclosing VmlDrawingDestination created.
        /// </summary>
        public VmlDrawing Drawing { get { return Importer.CurrentVmlDrawing; } }
        /// <summary>
        /// Each destination instance has its own counter starting at zero. Shapes inside a group
        /// are therefore numbered from zero again, even though they go into the same drawing-wide
        /// Shapes collection.
        /// </summary>
        protected int ShapesCount { get; set; }
        static Destination OnShapeType(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlDrawing drawing = GetThis(importer).Drawing;
            return new VmlDrawingShapeTypeDestination(importer, drawing.ShapeTypes);
        }
        static Destination OnShape(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlShapeCollection shapes = GetThis(importer).Drawing.Shapes;
            // Post-increment hands the current count to the new destination, so the first shape
            // gets 0 and the second 1. Rectangles and round rectangles share the same counter.
            return new VmlShapeDestination(importer, shapes, GetThis(importer).ShapesCount++);
        }
        static Destination OnRectangle(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlShapeCollection shapes = GetThis(importer).Drawing.Shapes;
            return new VmlRectangleDestination(importer, shapes, GetThis(importer).ShapesCount++);
        }
        static Destination OnRoundRectangle(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlShapeCollection shapes = GetThis(importer).Drawing.Shapes;
            return new VmlRoundRectangleDestination(importer, shapes, GetThis(importer).ShapesCount++);
        }   
        static Destination OnGroup(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            // A group consumes no index from the counter; it starts its own count for its
            // children.
            return new VmlGroupDestination(importer);
        }
    }
    #endregion
    #region VmlGroupDestination
    public class VmlGroupDestination : VmlDrawingDestinationBase {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
        /// <summary>
        /// Filled from the style attribute when the element opens, and read again on close to
        /// anchor the group when no ClientData child was seen.
        /// </summary>
        readonly VmlShapeStyleProperties styleProperties = new VmlShapeStyleProperties();
        readonly GroupShape groupShape;
        /// <summary>
        /// Captured in the constructor, before ProcessElementOpen switches the importer's container
        /// to this group, so it can be restored on close.
        /// </summary>
        readonly IDrawingObjectsContainer previousContainer;
        /// <summary>
        /// Set by OnClientData; stays null when the group has no ClientData child.
        /// </summary>
        VmlClientData clientData;
        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            AddCommonHandlers(result);
            result.Add("ClientData", OnClientData);
            return result;
        }
        public VmlGroupDestination(SpreadsheetMLBaseImporter importer)
            : base(importer) {
            // BeginUpdate on the drawing object and on the group shape is matched by the EndUpdate
            // calls in ProcessElementClose, in reverse order.
            DrawingObject drawingObject = new DrawingObject(Importer.CurrentSheet);
            drawingObject.BeginUpdate();
            this.groupShape = new GroupShape(drawingObject);
            this.groupShape.BeginUpdate();
            previousContainer = importer.CurrentDrawingObjectsContainer;
        }
        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
        public override void ProcessElementOpen(XmlReader reader) {
            // From here until close, nested shapes and groups are added to this group rather than
            // to the sheet-level container.
            Importer.CurrentDrawingObjectsContainer = groupShape;
            string vmlShapeId = Importer.ReadAttribute(reader, "id");
            string vmlShapeOfficeId = Importer.ReadAttribute(reader, "spid", Importer.VmlDrawingOfficeNamespace);
            // The office spid attribute takes precedence over id whenever it is present and
            // non-empty.
            int drawingObjectId = FormControlHelper.GetIdFromVmlId(String.IsNullOrEmpty(vmlShapeOfficeId) ? vmlShapeId : vmlShapeOfficeId, -1);
            groupShape.DrawingObject.Properties.Id = drawingObjectId;
            // Without spid the name is built from the numeric id, for example "Group 5". With
            // spid, the id attribute is used with each "_x0020_" turned into a space, so
            // "Group_x0020_3" becomes "Group 3".
            groupShape.DrawingObject.Properties.Name = String.IsNullOrEmpty(vmlShapeOfficeId) ? "Group" + " " + drawingObjectId.ToString() : vmlShapeId.Replace("_x0020_", " ");
            // The child coordinate space starts at 21600 by 21600 before the coordsize attribute
            // is applied, and the origin starts from a default VmlCoordUnit before coordorigin is
            // applied.
            VmlCoordUnit shapeCoordSize = new VmlCoordUnit(21600, 21600);
            VmlDrawingImportHelper.PrepareCoordSize(Importer.ReadAttribute(reader, "coordsize"), shapeCoordSize);
            VmlCoordUnit shapeCoordOrigin = new VmlCoordUnit();
            VmlDrawingImportHelper.PrepareCoordOrigin(Importer.ReadAttribute(reader, "coordorigin"), shapeCoordOrigin);
            VmlDrawingImportHelper.PrepareShapeStyleProperties(styleProperties, Importer.ReadAttribute(reader, "style"));
            GroupShapeProperties groupShapeProperties = this.groupShape.GroupShapeProperties;
            DocumentModelUnitConverter inch = Importer.DocumentModel.UnitConverter;
            Transform2D shapeTransform2D = groupShapeProperties.ChildTransform2D;
            // The coordsize and coordorigin values pass through EmuToModelUnitsF to become the
            // child transform's extent and offset.
            shapeTransform2D.SetCxCore(inch.EmuToModelUnitsF(shapeCoordSize.X));
            shapeTransform2D.SetCyCore(inch.EmuToModelUnitsF(shapeCoordSize.Y));
            shapeTransform2D.SetOffsetXCore(inch.EmuToModelUnitsF(shapeCoordOrigin.X));
            shapeTransform2D.SetOffsetYCore(inch.EmuToModelUnitsF(shapeCoordOrigin.Y));
            Transform2D transform2D = groupShapeProperties.Transform2D;
            // The outer transform comes from the CSS-like style; its offset may be replaced on
            // close if the group is anchored.
            VmlDrawingImportHelper.SetupShapeTransform(transform2D, styleProperties);
        }
        public override void ProcessElementClose(XmlReader reader) {
            // Anchor data and offsets are only updated when the group's container is an
            // AnchorData. Otherwise close just ends the updates and attaches the group.
            AnchorData anchorData = this.groupShape.Container as AnchorData;
            if (anchorData != null) {
                // A ClientData anchor takes priority over the margins and size in the style
                // attribute.
                if (clientData != null)
                    anchorData.CopyFrom(clientData.Anchor.AnchorData);
                else
                    SetupAnchorDataFromVmlShapeStyle(anchorData, styleProperties);
                // The outer offset is set to the anchor's coordinates, overwriting what
                // SetupShapeTransform placed there when the element opened.
                Transform2D transform2D = groupShape.GroupShapeProperties.Transform2D;
                transform2D.SetOffsetXCore(anchorData.CoordinateX);
                transform2D.SetOffsetYCore(anchorData.CoordinateY);
            }
            groupShape.EndUpdate();
            groupShape.DrawingObject.EndUpdate();
            // The container is restored before the add, so the group lands in its parent (the
            // enclosing group or the sheet-level container) and not inside itself.
            Importer.CurrentDrawingObjectsContainer = previousContainer;
            Importer.CurrentDrawingObjectsContainer.DrawingObjects.Add(groupShape);
        }
        /// <summary>
        /// Maps the style's margin-left, margin-top, width and height onto the anchor's X, Y, width
        /// and height, converting each through the document's unit converter.
        /// </summary>
        internal static void SetupAnchorDataFromVmlShapeStyle(AnchorData anchorData, VmlShapeStyleProperties styleProperties) {
            string marginLeft = styleProperties.GetProperty("margin-left");
            string marginTop = styleProperties.GetProperty("margin-top");
            string width = styleProperties.GetProperty("width");
            string height = styleProperties.GetProperty("height");
            DocumentModelUnitConverter inch = anchorData.DocumentModel.UnitConverter;
            anchorData.CoordinateX = VmlDrawingImportHelper.GetModelUnitValue(marginLeft, inch);
            anchorData.CoordinateY = VmlDrawingImportHelper.GetModelUnitValue(marginTop, inch);
            anchorData.Width = VmlDrawingImportHelper.GetModelUnitValue(width, inch);
            anchorData.Height = VmlDrawingImportHelper.GetModelUnitValue(height, inch);
        }
        static new VmlGroupDestination GetThis(SpreadsheetMLBaseImporter importer) {
            return (VmlGroupDestination)importer.PeekDestination();
        }
        /// <summary>
        /// MoveWithCells and SizeWithCells are set to true before the ClientData destination reads
        /// the element. The object is stored on the group so ProcessElementClose can copy its
        /// anchor.
        /// </summary>
        static Destination OnClientData(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlClientData clientData = new VmlClientData(importer.CurrentSheet);
            clientData.MoveWithCells = true;
            clientData.SizeWithCells = true;
            GetThis(importer).clientData = clientData;
            return new VmlClientDataDestination(importer, clientData);
        }
    }
    #endregion
    #region VmlDrawingDestination
    /// <summary>
    /// Destination for the root element of a VML drawing part; only it accepts shapelayout, in
    /// addition to the common shape handlers.
    /// </summary>
    public class VmlDrawingDestination : VmlDrawingDestinationBase {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            result.Add("shapelayout", OnShapeLayout);
            AddCommonHandlers(result);
            return result;
        }
        static new VmlDrawingDestination GetThis(SpreadsheetMLBaseImporter importer) {
            return (VmlDrawingDestination)importer.PeekDestination();
        }
        public VmlDrawingDestination(SpreadsheetMLBaseImporter importer)
            : base(importer) {
            // Every destination nested under this one reads Drawing from the importer, so they all
            // fill the drawing created here.
            Importer.CreateNewVmlDrawing();
        }
        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
        public override void ProcessElementClose(XmlReader reader) {
            // Registration happens only after the base close, once every shape and shape type of
            // the part has been read.
            base.ProcessElementClose(reader);
            Importer.RegisterCurrentVmlDrawing();
        }
        static Destination OnShapeLayout(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlDrawing drawing = GetThis(importer).Drawing;
            return new VmlDrawingShapeLayoutDestination(importer, drawing.ShapeLayout);
        }
    }
    #endregion
    #region VmlDrawingShapeLayoutDestination
    /// <summary>
    /// Reads the shapelayout element's ext attribute and its idmap child into the drawing's shape
    /// layout.
    /// </summary>
    public class VmlDrawingShapeLayoutDestination : ElementDestination<SpreadsheetMLBaseImporter> {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            result.Add("idmap", OnIdmap);
            return result;
        }
        readonly VmlShapeLayout shapeLayout;
        static VmlDrawingShapeLayoutDestination GetThis(SpreadsheetMLBaseImporter importer) {
            return (VmlDrawingShapeLayoutDestination)importer.PeekDestination();
        }
        public VmlDrawingShapeLayoutDestination(SpreadsheetMLBaseImporter importer, VmlShapeLayout shapeLayout)
            : base(importer) {
            this.shapeLayout = shapeLayout;
        }
        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
        public VmlShapeLayout ShapeLayout { get { return shapeLayout; } }
        internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
        public override void ProcessElementOpen(XmlReader reader) {
            // The ext attribute, in the VML namespace, is mapped through the exporter's enum table
            // and defaults to Edit when absent.
            ShapeLayout.ExtensionHandlingBehavior = Importer.GetWpEnumValue<VmlExtensionHandlingBehavior>(reader, "ext", RelationBasedExporter.VmlExtensionHandlingBehaviorTable.Value, VmlExtensionHandlingBehavior.Edit, Importer.VmlDrawingNamespace);
        }
        static Destination OnIdmap(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlShapeLayout shapeLayout = GetThis(importer).ShapeLayout;
            // Each idmap element installs a fresh id map, so if several appear only the last one's
            // data remains.
            shapeLayout.Idmap = new VmlShapeIdMap();
            return new VmlDrawingShapeIdMapDestination(importer, shapeLayout.Idmap);
        }
    }
    #endregion
    #region VmlDrawingShapeIdMapDestination
    /// <summary>
    /// Leaf destination: it reads only attributes of idmap and takes no child elements.
    /// </summary>
    public class VmlDrawingShapeIdMapDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
        readonly VmlShapeIdMap shapeIdMap;
        public VmlDrawingShapeIdMapDestination(SpreadsheetMLBaseImporter importer, VmlShapeIdMap shapeIdMap)
            : base(importer) {
            this.shapeIdMap = shapeIdMap;
        }
        internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
        public override void ProcessElementOpen(XmlReader reader) {
            this.shapeIdMap.ExtensionHandlingBehavior = Importer.GetWpEnumValue<VmlExtensionHandlingBehavior>(reader, "ext", RelationBasedExporter.VmlExtensionHandlingBehaviorTable.Value, VmlExtensionHandlingBehavior.Edit, Importer.VmlDrawingNamespace);
            // The data attribute is stored as the raw string, without parsing.
            this.shapeIdMap.Data = Importer.ReadAttribute(reader, "data");
        }
    }
    #endregion
    #region VmlDrawingShapeTypeDestination
    /// <summary>
    /// Reads a shapetype element into the drawing's shape-type collection. It either reuses or
    /// creates the entry, then lets child elements replace its stroke, path, formulas and lock
    /// settings.
    /// </summary>
    public class VmlDrawingShapeTypeDestination : ElementDestination<SpreadsheetMLBaseImporter> {
        static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
        static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
            ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
            result.Add("stroke", OnStroke);
            result.Add("path", OnPath);
            result.Add("formulas", OnFormulas);
            result.Add("lock", OnShapeProtections);
            return result;
        }
        /// <summary>
        /// Assigned in ProcessElementOpen; the child handlers read it through ShapeType, so they
        /// depend on the open having run first.
        /// </summary>
        VmlShapeType shapeType;
        readonly VmlSingleFormulasCollection shapeFormulas;
        readonly VmlShapeTypeCollection shapeTypes;
        static VmlDrawingShapeTypeDestination GetThis(SpreadsheetMLBaseImporter importer) {
            return (VmlDrawingShapeTypeDestination)importer.PeekDestination();
        }
        protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
        public VmlShapeType ShapeType { get { return shapeType; } }
        public VmlSingleFormulasCollection ShapeFormulas { get { return shapeFormulas; } }
        internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
        public VmlDrawingShapeTypeDestination(SpreadsheetMLBaseImporter importer, VmlShapeTypeCollection shapeTypes)
            : base(importer) {
            this.shapeTypes = shapeTypes;
            this.shapeFormulas = new VmlSingleFormulasCollection();
        }
        public override void ProcessElementOpen(XmlReader reader) {
            string id = Importer.ReadAttribute(reader, "id");
            // With no id, the attributes below overwrite the collection's default shape type.
            if (String.IsNullOrEmpty(id))
                this.shapeType = shapeTypes.DefaultItem;
            else {
                // A reference such as "#t1" is stored as "t1". An id already in the collection
                // reuses that entry, so a duplicate shapetype overwrites the earlier one's
                // attributes.
                id = id.TrimStart('#');
                shapeType = shapeTypes.GetByID(id);
                if (shapeType == null) {
                    shapeType = new VmlShapeType(Importer.DocumentModel);
                    shapeType.Id = id;
                    shapeTypes.Add(shapeType);
                }
            }
            // spt defaults to 0 when the office attribute is absent.
            shapeType.Spt = Importer.GetWpSTFloatValue(reader, "spt", 0f, Importer.VmlDrawingOfficeNamespace);
            shapeType.Path = Importer.ReadAttribute(reader, "path");
            PrepareCoordsize(Importer.ReadAttribute(reader, "coordsize"));
        }
        /// <summary>
        /// Parses "X,Y" into the shape type's CoordSize; an empty or null string leaves it
        /// unchanged. NumberStyles.Integer allows surrounding whitespace and a sign, so "21600,
        /// 21600" gives X = 21600 and Y = 21600. A single value, three values, or a non-integer
        /// part makes it call ThrowInvalidFile.
        /// </summary>
        void PrepareCoordsize(string s) {
            if (String.IsNullOrEmpty(s))
                return;
            string[] items = s.Split(',');
            if (items.Length != 2)
                Importer.ThrowInvalidFile();
            int val;
            if (Int32.TryParse(items[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out val))
                shapeType.CoordSize.X = val;
            else
                Importer.ThrowInvalidFile();
            if (Int32.TryParse(items[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out val))
                shapeType.CoordSize.Y = val;
            else
                Importer.ThrowInvalidFile();
        }
        /// <summary>
        /// Each of these handlers installs a fresh object on the shape type before reading into it,
        /// so a repeated child element keeps only the data of the last one.
        /// </summary>
        static Destination OnStroke(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlShapeType shapeType = GetThis(importer).ShapeType;
            shapeType.Stroke = new VmlLineStrokeSettings(importer.DocumentModel);
            return new VmlLineStrokeSettingsDestination(importer, shapeType.Stroke);
        }
        static Destination OnPath(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlShapeType shapeType = GetThis(importer).ShapeType;
            shapeType.ShapePath = new VmlShapePath();
            return new VmlShapePathDestination(importer, shapeType.ShapePath);
        }
        static Destination OnFormulas(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlShapeType shapeType = GetThis(importer).ShapeType;
            shapeType.Formulas = new VmlSingleFormulasCollection();
            return new VmlShapeFormulasDestination(importer, shapeType.Formulas);
        }
        static Destination OnShapeProtections(SpreadsheetMLBaseImporter importer, XmlReader reader) {
            VmlShapeType shapeType = GetThis(importer).ShapeType;
            shapeType.ShapeProtections = new VmlShapeProtections();
            return new VmlShapeProtectionsDestination(importer, shapeType.ShapeProtections);
        }
    }
    #endregion
}
