/*
 * Gathers, for one shape identifier, the parsed drawing data that BlipsWithProperties keeps in
 * separate per-shape tables, and exposes it as read-only properties. All lookups run once in the
 * constructor, so later changes to those tables are not seen. An entry missing from a table leaves
 * its property null, or 0 for the z-order. DocDrawingObjectBase.Create and its subclasses read the
 * shape record, properties and blip from here to choose and build a document object.
 */
namespace CYMENEX.IxriVik.Import.Doc {
    using CYMENEX.Data;
	using CYMENEX.Utils;
    using CYMENEX.Office.Drawing;
    using CYMENEX.Office.Graphic;
    using CYMENEX.Office.Utils;
    using CYMENEX.Office.Import.Binary;

    public class DocDrawingObjectSource {
        OfficeArtTertiaryProperties officeArtTertiaryProperties;
        OfficeArtProperties officeArtProperties;
        OfficeArtShapeRecord officeArtShapeRecord;
        OfficeArtBlipStoreContainer blipContainer;
        OfficeArtShapeGroupContainer groupContainer;
        OfficeArtShapeGroupCoordinateSystem shapeGroupCoordinateSystem;
        BlipBase blip;
        OfficeArtFConnectionRule connectionRule;
        OfficeArtChildAnchor officeArtChildAnchor;
        OfficeArtClientAnchor officeArtClientAnchor;
        int zOrder;
        FileShapeAddress address;

        /// <summary>
        /// Takes the shape identifier from the address and also keeps the address, which the
        /// identifier-only overload leaves null.
        /// </summary>
        public DocDrawingObjectSource(FileShapeAddress address, BlipsWithProperties blipsWithProperties) : this(address.ShapeIdentifier, blipsWithProperties) {
            this.address = address;
        }
        public DocDrawingObjectSource(int shapeIdentifier, BlipsWithProperties blipsWithProperties) {
            Guard.ArgumentNotNull(blipsWithProperties, "BlipsWithProperties");
            // When the key is missing, TryGetValue sets its out field to the default value, so a
            // missing entry leaves null rather than throwing.
            blipsWithProperties.ShapeArtTertiaryProperties.TryGetValue(shapeIdentifier, out officeArtTertiaryProperties);
            blipsWithProperties.ShapeArtProperties.TryGetValue(shapeIdentifier, out officeArtProperties);
            blipsWithProperties.ShapeRecords.TryGetValue(shapeIdentifier, out officeArtShapeRecord);
            blipsWithProperties.OfficeArtShapeGroupContainers.TryGetValue(shapeIdentifier, out groupContainer);
            blipsWithProperties.ShapeGroupCoordinateSystem.TryGetValue(shapeIdentifier, out shapeGroupCoordinateSystem);
            blipsWithProperties.OfficeArtChildAnchors.TryGetValue(shapeIdentifier, out officeArtChildAnchor);
            blipsWithProperties.OfficeArtClientAnchors.TryGetValue(shapeIdentifier, out officeArtClientAnchor);
            // A shape with no z-order entry gets 0.
            blipsWithProperties.ZOrders.TryGetValue(shapeIdentifier, out zOrder);
            blipsWithProperties.Blips.TryGetValue(shapeIdentifier, out blip);
            // The connection rule is looked up only when a solver container exists; otherwise it
            // stays null.
            if (blipsWithProperties.SolverContainer != null)
                connectionRule = blipsWithProperties.SolverContainer.GetConnectionRule(shapeIdentifier);
			// The blip store container is taken from BlipsWithProperties as a whole, not looked up
			// by the shape identifier.
			blipContainer = blipsWithProperties.BlipContainer;
        }

        /// <summary>
        /// Header type 0xF003 is cast to a group container and 0xF004 to a shape container, and the
        /// identifier comes from that container's shape record. Any other part yields -1, which
        /// callers must treat as having no identifier.
        /// </summary>
        public static int GetIndetifier(OfficeDrawingPartBase part) {
            if (part.HeaderTypeCode == 0xF003) {
                OfficeArtShapeGroupContainer groupContainer = (OfficeArtShapeGroupContainer)part;
                return groupContainer.ShapeRecord.ShapeIdentifier;
            } else if (part.HeaderTypeCode == 0xF004) {
                OfficeArtShapeContainer shapeContainer = (OfficeArtShapeContainer)part;
                return shapeContainer.ShapeRecord.ShapeIdentifier;
            }
            return -1;
        }

        public int ZOrder { get { return zOrder; } }
        public FileShapeAddress Address { get { return address; } }
        public OfficeArtProperties OfficeArtProperties { get { return officeArtProperties; } }
        public OfficeArtTertiaryProperties OfficeArtTertiaryProperties { get { return officeArtTertiaryProperties; } }
        public OfficeArtShapeRecord OfficeArtShapeRecord { get { return officeArtShapeRecord; } }
        public OfficeArtShapeGroupCoordinateSystem ShapeGroupCoordinateSystem { get { return shapeGroupCoordinateSystem; } }
        public OfficeArtChildAnchor OfficeArtChildAnchor { get { return officeArtChildAnchor; } }
        public OfficeArtClientAnchor OfficeArtClientAnchor { get { return officeArtClientAnchor; } }
        public OfficeArtBlipStoreContainer BlipContainer { get { return blipContainer; } }
        public OfficeArtShapeGroupContainer GroupContainer { get { return groupContainer; } }
        public BlipBase Blip { get { return blip; } }
        public OfficeArtFConnectionRule ConnectionRule { get { return connectionRule; } }
        /// <summary>
        /// A shape counts as a connector when its record says so. Otherwise its type code is mapped
        /// to a preset, falling back to the default preset, and the export helper decides whether
        /// that preset is a connector. This needs a shape record; Create checks for one before
        /// reading this property.
        /// </summary>
        public bool IsConnector {
            get {
                bool isConnector = OfficeArtShapeRecord.IsConnector;
                if (isConnector)
                    return isConnector;
                ShapePreset shapeType = BinaryDrawingImportHelper.GetShapeType(OfficeArtShapeRecord.HeaderInstanceInfo, default(ShapePreset));
                return CYMENEX.Office.Export.Binary.BinaryDrawingExportHelper.IsConnector(shapeType);
            }
        }
    }
}
