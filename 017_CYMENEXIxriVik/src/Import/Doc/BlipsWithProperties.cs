/*
 * Holds the drawing data gathered during a document import in one shared object, as int-keyed
 * dictionaries plus two container references. The constructor creates every dictionary empty, and
 * the read-only properties hand out those same instances, so callers fill and read them in place
 * rather than through methods here. The two container references are null until a caller assigns
 * them.
 */
using System.Collections.Generic;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Import.Doc
{
    #region BlipsWithProperties
    public class BlipsWithProperties
    {
        /// <summary>
        /// Blip objects by int key; adding a key that is already present throws, while an indexer
        /// write replaces the entry.
        /// </summary>
        private readonly Dictionary<int, BlipBase> blips;

        /// <summary>
        /// The shape-related dictionaries below share no key check between them, so a key present
        /// in one may be absent from another, and lookups should use TryGetValue or ContainsKey.
        /// </summary>
        private readonly Dictionary<int, OfficeArtProperties> shapeArtProperties;
        private readonly Dictionary<int, OfficeArtTertiaryProperties> shapeArtTertiaryProperties;
        private readonly Dictionary<int, OfficeArtShapeRecord> shapeRecords;
        private readonly Dictionary<int, OfficeArtShapeGroupContainer> officeArtShapeGroupContainers;
        private readonly Dictionary<int, OfficeArtShapeGroupCoordinateSystem> shapeGroupCoordinateSystem;
        private readonly Dictionary<int, OfficeArtChildAnchor> officeArtChildAnchors;
        private readonly Dictionary<int, OfficeArtClientAnchor> officeArtClientAnchors;
        /// <summary>
        /// Maps an int key to an int value; nothing here orders the entries or checks them.
        /// </summary>
        private readonly Dictionary<int, int> zOrders;

        /// <summary>
        /// No initializer, so this stays null until the SolverContainer setter is called.
        /// </summary>
        private OfficeArtSolverContainer solverContainer;
        private OfficeArtBlipStoreContainer blipContainer;

        /// <summary>
        /// Building every dictionary here lets callers add entries at once without null checks.
        /// </summary>
        public BlipsWithProperties()
        {
            this.blips = new Dictionary<int, BlipBase>();
            this.shapeArtProperties = new Dictionary<int, OfficeArtProperties>();
            this.shapeArtTertiaryProperties = new Dictionary<int, OfficeArtTertiaryProperties>();
            this.shapeRecords = new Dictionary<int, OfficeArtShapeRecord>();
            this.officeArtShapeGroupContainers = new Dictionary<int, OfficeArtShapeGroupContainer>();
            this.shapeGroupCoordinateSystem = new Dictionary<int, OfficeArtShapeGroupCoordinateSystem>();
            this.officeArtChildAnchors = new Dictionary<int, OfficeArtChildAnchor>();
            this.officeArtClientAnchors = new Dictionary<int, OfficeArtClientAnchor>();
            this.zOrders = new Dictionary<int, int>();
        }

        /// <summary>
        /// Each getter returns the live dictionary, so a change made through one reference is
        /// visible to every holder of this object.
        /// </summary>
        public Dictionary<int, OfficeArtProperties> ShapeArtProperties { get { return shapeArtProperties; } }
        public Dictionary<int, OfficeArtTertiaryProperties> ShapeArtTertiaryProperties { get { return shapeArtTertiaryProperties; } }
        public Dictionary<int, OfficeArtShapeRecord> ShapeRecords { get { return shapeRecords; } }
        public Dictionary<int, BlipBase> Blips { get { return blips; } }
        public Dictionary<int, OfficeArtShapeGroupContainer> OfficeArtShapeGroupContainers { get { return officeArtShapeGroupContainers; } }
        public Dictionary<int, OfficeArtShapeGroupCoordinateSystem> ShapeGroupCoordinateSystem { get { return shapeGroupCoordinateSystem; } }
        public Dictionary<int, OfficeArtChildAnchor> OfficeArtChildAnchors { get { return this.officeArtChildAnchors; } }
        public Dictionary<int, OfficeArtClientAnchor> OfficeArtClientAnchors { get { return this.officeArtClientAnchors; } }
        public Dictionary<int, int> ZOrders { get { return this.zOrders; } }
        /// <summary>
        /// The setter stores any value, including null, and replaces an earlier one.
        /// </summary>
        public OfficeArtSolverContainer SolverContainer { get { return this.solverContainer; } set { this.solverContainer = value; } }
        public OfficeArtBlipStoreContainer BlipContainer { get { return this.blipContainer; } set { this.blipContainer = value; } }

    }
    #endregion
}
