/*
 * Keeps the floating layout settings of a drawing object as two separate records: an info record
 * holding the 24 values, and an options record holding a matching Use flag for each value.
 * DrawingObjectFloatingProperties holds only an InfoIndex and an OptionsIndex, which point into
 * caches owned by the document model. Each of its public setters either returns early or hands a
 * value writer and a flag writer to the base class's SetPropertyValue. DrawingObjectFloatingInfo
 * compares and hashes all 24 values. DrawingObjectFloatingPropertiesCache seeds its item list with
 * one properties object that points at info index 0 and options index 0.
 */
namespace CYMENEX.IxriVik.Model {
    #region DrawingObjectFloatingProperties
    /// <summary>
    /// Reads go straight to the Info and Options records that the two indices select. Writes never
    /// touch those records directly; every change goes through SetPropertyValue with a pair of
    /// small writer methods.
    /// </summary>
    public class DrawingObjectFloatingProperties : IndexBasedObjectB<DrawingObjectFloatingInfo, DrawingObjectFloatingOptions>, CYMENEX.Office.ICloneable<DrawingObjectFloatingProperties>, CYMENEX.Office.ISupportsCopyFrom<DrawingObjectFloatingProperties> {
        /// <summary>
        /// The two indices are positions in the document model's DrawingObjectFloatingInfoCache and
        /// DrawingObjectFloatingOptionsCache. The constructor only forwards them and does not check
        /// their range.
        /// </summary>
        public DrawingObjectFloatingProperties(PieceTable pieceTable, DocumentModel documentModel, int formattingInfoIndex, int formattingOptionsIndex)
            : base(pieceTable, documentModel, formattingInfoIndex, formattingOptionsIndex) {
        }
        /// <summary>
        /// These two overrides give the base class the document-wide caches, which are reached
        /// through DocumentModel.Cache. Info and Options are read from these caches by index.
        /// </summary>
        protected override CYMENEX.Office.UniqueItemsCache<DrawingObjectFloatingInfo> InfoCache { get { return DocumentModel.Cache.DrawingObjectFloatingInfoCache; } }
        protected override CYMENEX.Office.UniqueItemsCache<DrawingObjectFloatingOptions> OptionsCache { get { return DocumentModel.Cache.DrawingObjectFloatingOptionsCache; } }
        /// <summary>
        /// The getter returns whatever the current info record holds, whether or not
        /// UseAllowOverlap is set. A value that was never set explicitly therefore reads as the
        /// stored record's value.
        /// </summary>
        public bool AllowOverlap {
            get { return Info.AllowOverlap; }
            set {
                // The early return needs both conditions to hold. If the value already matches but
                // the Use flag is clear, the call still reaches SetPropertyValue, so the flag
                // writer also runs. For example, with Info.AllowOverlap false and UseAllowOverlap
                // false, assigning false does not return here.
                if (Info.AllowOverlap == value && Options.UseAllowOverlap)
                    return;
                SetPropertyValue(SetAllowOverlapCore, value, SetUseAllowOverlapCore);
            }
        }
        /// <summary>
        /// Writes to the info instance that SetPropertyValue passes in, not to Info. The same
        /// pattern is used by every *Core value writer in this class.
        /// </summary>
        void SetAllowOverlapCore(DrawingObjectFloatingInfo info, bool value) {
            info.AllowOverlap = value;
        }
        /// <summary>
        /// Only the Use flag is written here. Its value comes from SetPropertyValue, not from the
        /// property value, which is why every flag writer takes a bool whatever the property's
        /// type.
        /// </summary>
        void SetUseAllowOverlapCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseAllowOverlap = value;
        }
        public bool Hidden {
            get { return Info.Hidden; }
            set {
                // This is the same guard as AllowOverlap: assigning Hidden its current value is
                // skipped only once UseHidden is already true.
                if (Info.Hidden == value && Options.UseHidden)
                    return;
                SetPropertyValue(SetHiddenCore, value, SetUseHiddenCore);
            }
        }
        void SetHiddenCore(DrawingObjectFloatingInfo info, bool value) {
            info.Hidden = value;
        }
        void SetUseHiddenCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseHidden = value;
        }
        public bool LayoutInTableCell {
            get { return Info.LayoutInTableCell; }
            set {
                // Assigning the same value with UseLayoutInTableCell clear still reaches
                // SetPropertyValue and its flag writer.
                if (Info.LayoutInTableCell == value && Options.UseLayoutInTableCell)
                    return;
                SetPropertyValue(SetLayoutInTableCellCore, value, SetUseLayoutInTableCellCore);
            }
        }
        void SetLayoutInTableCellCore(DrawingObjectFloatingInfo info, bool value) {
            info.LayoutInTableCell = value;
        }
        void SetUseLayoutInTableCellCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseLayoutInTableCell = value;
        }
        public bool Locked {
            get { return Info.Locked; }
            set {
                // Skips SetPropertyValue only when Locked already holds the value and UseLocked is
                // true.
                if (Info.Locked == value && Options.UseLocked)
                    return;
                SetPropertyValue(SetLockedCore, value, SetUseLockedCore);
            }
        }
        void SetLockedCore(DrawingObjectFloatingInfo info, bool value) {
            info.Locked = value;
        }
        void SetUseLockedCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseLocked = value;
        }
        public bool DisplayBehindDocumentText {
            get { return Info.DisplayBehindDocumentText; }
            set {
                // The same two-part guard is applied to DisplayBehindDocumentText and its
                // UseDisplayBehindDocumentText flag.
                if (Info.DisplayBehindDocumentText == value && Options.UseDisplayBehindDocumentText)
                    return;
                SetPropertyValue(SetDisplayBehindDocumentTextCore, value, SetUseDisplayBehindDocumentTextCore);
            }
        }
        void SetDisplayBehindDocumentTextCore(DrawingObjectFloatingInfo info, bool value) {
            info.DisplayBehindDocumentText = value;
        }
        void SetUseDisplayBehindDocumentTextCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseDisplayBehindDocumentText = value;
        }
        public int ZOrder {
            get { return Info.ZOrder; }
            set {
                // Plain int equality is used. For example, with ZOrder already 5 and UseZOrder
                // set, assigning 5 returns immediately, while assigning 6 goes through
                // SetPropertyValue.
                if (Info.ZOrder == value && Options.UseZOrder)
                    return;
                SetPropertyValue(SetZOrderCore, value, SetUseZOrderCore);
            }
        }
        /// <summary>
        /// The value writer is typed int, like the property, while its paired SetUseZOrderCore
        /// stays bool.
        /// </summary>
        void SetZOrderCore(DrawingObjectFloatingInfo info, int value) {
            info.ZOrder = value;
        }
        void SetUseZOrderCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseZOrder = value;
        }
        public int X {
            get { return Info.X; }
            set {
                // X and PercentHorizontalOffset are separate values, each with its own Use flag.
                // Setting one does not touch the other.
                if (Info.X == value && Options.UseX)
                    return;
                SetPropertyValue(SetXCore, value, SetUseXCore);
            }
        }
        void SetXCore(DrawingObjectFloatingInfo info, int value) {
            info.X = value;
        }
        void SetUseXCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseX = value;
        }
        public int PercentHorizontalOffset {
            get { return Info.PercentHorizontalOffset; }
            set {
                // The guard compares only PercentHorizontalOffset and its own flag, so X is
                // unaffected.
                if (Info.PercentHorizontalOffset == value && Options.UsePercentHorizontalOffset)
                    return;
                SetPropertyValue(SetPercentHorizontalOffsetCore, value, SetUsePercentHorizontalOffsetCore);
            }
        }
        void SetPercentHorizontalOffsetCore(DrawingObjectFloatingInfo info, int value) {
            info.PercentHorizontalOffset = value;
        }
        void SetUsePercentHorizontalOffsetCore(DrawingObjectFloatingOptions options, bool value) {
            options.UsePercentHorizontalOffset = value;
        }
        public int Y {
            get { return Info.Y; }
            set {
                // Y follows the same pattern as X, with UseY as its flag.
                if (Info.Y == value && Options.UseY)
                    return;
                SetPropertyValue(SetYCore, value, SetUseYCore);
            }
        }
        void SetYCore(DrawingObjectFloatingInfo info, int value) {
            info.Y = value;
        }
        void SetUseYCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseY = value;
        }
        public int PercentVerticalOffset {
            get { return Info.PercentVerticalOffset; }
            set {
                // PercentVerticalOffset is guarded independently of Y and VerticalOffset.
                if (Info.PercentVerticalOffset == value && Options.UsePercentVerticalOffset)
                    return;
                SetPropertyValue(SetPercentVerticalOffsetCore, value, SetUsePercentVerticalOffsetCore);
            }
        }
        void SetPercentVerticalOffsetCore(DrawingObjectFloatingInfo info, int value) {
            info.PercentVerticalOffset = value;
        }
        void SetUsePercentVerticalOffsetCore(DrawingObjectFloatingOptions options, bool value) {
            options.UsePercentVerticalOffset = value;
        }
        public DrawingObjectHorizontalPositionType HorizontalPositionType {
            get { return Info.HorizontalPositionType; }
            set {
                // Enum values are compared with ==, so the early return happens only for the
                // identical member with UseHorizontalPositionType set.
                if (Info.HorizontalPositionType == value && Options.UseHorizontalPositionType)
                    return;
                SetPropertyValue(SetHorizontalPositionTypeCore, value, SetUseHorizontalPositionTypeCore);
            }
        }
        void SetHorizontalPositionTypeCore(DrawingObjectFloatingInfo info, DrawingObjectHorizontalPositionType value) {
            info.HorizontalPositionType = value;
        }
        void SetUseHorizontalPositionTypeCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseHorizontalPositionType = value;
        }
        public DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment {
            get { return Info.HorizontalPositionAlignment; }
            set {
                // HorizontalPositionAlignment is stored apart from HorizontalPositionType and
                // HorizontalOffset. Each of the three can be set and flagged on its own.
                if (Info.HorizontalPositionAlignment == value && Options.UseHorizontalPositionAlignment)
                    return;
                SetPropertyValue(SetHorizontalPositionAlignmentCore, value, SetUseHorizontalPositionAlignmentCore);
            }
        }
        void SetHorizontalPositionAlignmentCore(DrawingObjectFloatingInfo info, DrawingObjectHorizontalPositionAlignment value) {
            info.HorizontalPositionAlignment = value;
        }
        void SetUseHorizontalPositionAlignmentCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseHorizontalPositionAlignment = value;
        }
        public int HorizontalOffset {
            get { return Info.HorizontalOffset; }
            set {
                // HorizontalOffset has its own Use flag, separate from PercentHorizontalOffset's.
                if (Info.HorizontalOffset == value && Options.UseHorizontalOffset)
                    return;
                SetPropertyValue(SetHorizontalOffsetCore, value, SetUseHorizontalOffsetCore);
            }
        }
        void SetHorizontalOffsetCore(DrawingObjectFloatingInfo info, int value) {
            info.HorizontalOffset = value;
        }
        void SetUseHorizontalOffsetCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseHorizontalOffset = value;
        }
        public DrawingObjectVerticalPositionType VerticalPositionType {
            get { return Info.VerticalPositionType; }
            set {
                // VerticalPositionType uses the same enum-equality guard as
                // HorizontalPositionType.
                if (Info.VerticalPositionType == value && Options.UseVerticalPositionType)
                    return;
                SetPropertyValue(SetVerticalPositionTypeCore, value, SetUseVerticalPositionTypeCore);
            }
        }
        void SetVerticalPositionTypeCore(DrawingObjectFloatingInfo info, DrawingObjectVerticalPositionType value) {
            info.VerticalPositionType = value;
        }
        void SetUseVerticalPositionTypeCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseVerticalPositionType = value;
        }
        public DrawingObjectVerticalPositionAlignment VerticalPositionAlignment {
            get { return Info.VerticalPositionAlignment; }
            set {
                // VerticalPositionAlignment is written and flagged independently of
                // VerticalPositionType.
                if (Info.VerticalPositionAlignment == value && Options.UseVerticalPositionAlignment)
                    return;
                SetPropertyValue(SetVerticalPositionAlignmentCore, value, SetUseVerticalPositionAlignmentCore);
            }
        }
        void SetVerticalPositionAlignmentCore(DrawingObjectFloatingInfo info, DrawingObjectVerticalPositionAlignment value) {
            info.VerticalPositionAlignment = value;
        }
        void SetUseVerticalPositionAlignmentCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseVerticalPositionAlignment = value;
        }
        public int VerticalOffset {
            get { return Info.VerticalOffset; }
            set {
                // VerticalOffset is guarded by UseVerticalOffset, not by UsePercentVerticalOffset.
                if (Info.VerticalOffset == value && Options.UseVerticalOffset)
                    return;
                SetPropertyValue(SetVerticalOffsetCore, value, SetUseVerticalOffsetCore);
            }
        }
        void SetVerticalOffsetCore(DrawingObjectFloatingInfo info, int value) {
            info.VerticalOffset = value;
        }
        void SetUseVerticalOffsetCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseVerticalOffset = value;
        }
        public DrawingObjectRelativeHorizontalSize RelativeHorizontalSize {
            get { return Info.RelativeHorizontalSize; }
            set {
                // RelativeHorizontalSize has its own value writer and flag writer, like the other
                // enum properties.
                if (Info.RelativeHorizontalSize == value && Options.UseRelativeHorizontalSize)
                    return;
                SetPropertyValue(SetRelativeHorizontalSizeCore, value, SetUseRelativeHorizontalSizeCore);
            }
        }
        void SetRelativeHorizontalSizeCore(DrawingObjectFloatingInfo info, DrawingObjectRelativeHorizontalSize value) {
            info.RelativeHorizontalSize = value;
        }
        void SetUseRelativeHorizontalSizeCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseRelativeHorizontalSize = value;
        }
        public DrawingObjectRelativeVerticalSize RelativeVerticalSize {
            get { return Info.RelativeVerticalSize; }
            set {
                // RelativeVerticalSize is guarded against its own Use flag only.
                if (Info.RelativeVerticalSize == value && Options.UseRelativeVerticalSize)
                    return;
                SetPropertyValue(SetRelativeVerticalSizeCore, value, SetUseRelativeVerticalSizeCore);
            }
        }
        void SetRelativeVerticalSizeCore(DrawingObjectFloatingInfo info, DrawingObjectRelativeVerticalSize value) {
            info.RelativeVerticalSize = value;
        }
        void SetUseRelativeVerticalSizeCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseRelativeVerticalSize = value;
        }
        public DrawingObjectTextWrapType TextWrapType {
            get { return Info.TextWrapType; }
            set {
                // TextWrapType and TextWrapSide are two independent values, each with its own Use
                // flag.
                if (Info.TextWrapType == value && Options.UseTextWrapType)
                    return;
                SetPropertyValue(SetTextWrapTypeCore, value, SetUseTextWrapTypeCore);
            }
        }
        void SetTextWrapTypeCore(DrawingObjectFloatingInfo info, DrawingObjectTextWrapType value) {
            info.TextWrapType = value;
        }
        void SetUseTextWrapTypeCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseTextWrapType = value;
        }
        public DrawingObjectTextWrapSide TextWrapSide {
            get { return Info.TextWrapSide; }
            set {
                // Repeating the current TextWrapSide is ignored only after UseTextWrapSide is set.
                if (Info.TextWrapSide == value && Options.UseTextWrapSide)
                    return;
                SetPropertyValue(SetTextWrapSideCore, value, SetUseTextWrapSideCore);
            }
        }
        void SetTextWrapSideCore(DrawingObjectFloatingInfo info, DrawingObjectTextWrapSide value) {
            info.TextWrapSide = value;
        }
        void SetUseTextWrapSideCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseTextWrapSide = value;
        }
        public int LeftDistance {
            get { return Info.LeftDistance; }
            set {
                // The four distance properties share one pattern: an int compare plus the matching
                // Use flag.
                if (Info.LeftDistance == value && Options.UseLeftDistance)
                    return;
                SetPropertyValue(SetLeftDistanceCore, value, SetUseLeftDistanceCore);
            }
        }
        void SetLeftDistanceCore(DrawingObjectFloatingInfo info, int value) {
            info.LeftDistance = value;
        }
        void SetUseLeftDistanceCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseLeftDistance = value;
        }
        public int RightDistance {
            get { return Info.RightDistance; }
            set {
                // RightDistance is independent of LeftDistance; each keeps its own flag.
                if (Info.RightDistance == value && Options.UseRightDistance)
                    return;
                SetPropertyValue(SetRightDistanceCore, value, SetUseRightDistanceCore);
            }
        }
        void SetRightDistanceCore(DrawingObjectFloatingInfo info, int value) {
            info.RightDistance = value;
        }
        void SetUseRightDistanceCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseRightDistance = value;
        }
        public int TopDistance {
            get { return Info.TopDistance; }
            set {
                // TopDistance follows the same guard as the other distances.
                if (Info.TopDistance == value && Options.UseTopDistance)
                    return;
                SetPropertyValue(SetTopDistanceCore, value, SetUseTopDistanceCore);
            }
        }
        void SetTopDistanceCore(DrawingObjectFloatingInfo info, int value) {
            info.TopDistance = value;
        }
        void SetUseTopDistanceCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseTopDistance = value;
        }
        public int BottomDistance {
            get { return Info.BottomDistance; }
            set {
                // BottomDistance is the last of the 24 properties and uses the same
                // value-plus-flag guard.
                if (Info.BottomDistance == value && Options.UseBottomDistance)
                    return;
                SetPropertyValue(SetBottomDistanceCore, value, SetUseBottomDistanceCore);
            }
        }
        void SetBottomDistanceCore(DrawingObjectFloatingInfo info, int value) {
            info.BottomDistance = value;
        }
        void SetUseBottomDistanceCore(DrawingObjectFloatingOptions options, bool value) {
            options.UseBottomDistance = value;
        }
        /// <summary>
        /// The clone gets the same InfoIndex and OptionsIndex, so it starts out pointing at the
        /// same cached records. A later setter on either object goes through SetPropertyValue on
        /// that object alone.
        /// </summary>
        public DrawingObjectFloatingProperties Clone() {
            return new DrawingObjectFloatingProperties(PieceTable, PieceTable.DocumentModel, InfoIndex, OptionsIndex);
        }
        public void CopyFrom(DrawingObjectFloatingProperties value) {
            // Takes the other object's current Info and Options records and forwards them to the
            // two-argument overload. A null value fails on the member access.
            this.CopyFrom(value.Info, value.Options);
        }
        public void CopyFrom(DrawingObjectFloatingInfo info, DrawingObjectFloatingOptions options) {
            // Delegates to the base class's CopyFromCore with the given records.
            CopyFromCore(info, options);
        }
        /// <summary>
        /// Options are compared through their Value, and Info through
        /// DrawingObjectFloatingInfo.Equals across all 24 values. Two objects with different
        /// indices but identical contents therefore compare equal here.
        /// </summary>
        protected override bool PropertyEquals(CYMENEX.Office.IndexBasedObject<DrawingObjectFloatingInfo, DrawingObjectFloatingOptions> other) {
            // Guard runs before the first dereference of other.
            CYMENEX.Utils.Guard.ArgumentNotNull(other, "other");
            return Options.Value == other.Options.Value && Info.Equals(other.Info);
        }
        public override int GetHashCode() {
            // The hash mixes the two indices rather than the contents. For example, InfoIndex 3
            // and OptionsIndex 5 give (3 << 16) ^ 5 = 196608 ^ 5 = 196613.
            return (InfoIndex << 16) ^ OptionsIndex;
        }
    }
    #endregion
    #region DrawingObjectFloatingPropertiesCache
    /// <summary>
    /// A cache of whole properties objects for drawing objects. Besides what the base class does,
    /// it only seeds a first item in its constructor.
    /// </summary>
    public class DrawingObjectFloatingPropertiesCache : CYMENEX.Office.UniqueItemsCache<DrawingObjectFloatingProperties> {
        /// <summary>
        /// EmptyItemIndex and DefaultItemIndex are public constants, 0 and 1, for callers that
        /// refer to cache slots by position.
        /// </summary>
        public const int EmptyItemIndex = 0;
        public const int DefaultItemIndex = 1;
        /// <summary>
        /// Kept so that the constructor and callers can reach the owning model through the
        /// DocumentModel property.
        /// </summary>
        readonly DocumentModel documentModel;
        public DrawingObjectFloatingPropertiesCache(DocumentModel documentModel)
            : base(documentModel.UnitConverter) {
            CYMENEX.Utils.Guard.ArgumentNotNull(documentModel, "documentModel");
            // The field must be assigned before the next line, because that line reads
            // DocumentModel and DocumentModel.MainPieceTable through the property.
            this.documentModel = documentModel;
            // The first item appended points at info index 0 and options index 0 in the document
            // model's caches and belongs to the main piece table.
            AppendItem(new DrawingObjectFloatingProperties(DocumentModel.MainPieceTable, DocumentModel, 0, 0));
        }
        public DocumentModel DocumentModel { get { return documentModel; } }
        /// <summary>
        /// Returns null instead of building an item from the unit converter, so the only item this
        /// class itself adds is the one appended in the constructor.
        /// </summary>
        protected override DrawingObjectFloatingProperties CreateDefaultItem(CYMENEX.Office.IDocumentModelUnitConverter unitConverter) { return null; }
    }
    #endregion
    #region DrawingObjectFloatingInfo
    /// <summary>
    /// A mutable record of the 24 layout values. A DrawingObjectFloatingProperties reads one of
    /// these through its InfoIndex and writes to the instance that SetPropertyValue passes in.
    /// </summary>
    public class DrawingObjectFloatingInfo : CYMENEX.Office.ICloneable<DrawingObjectFloatingInfo>, CYMENEX.Office.ISupportsCopyFrom<DrawingObjectFloatingInfo>, CYMENEX.Office.ISupportsSizeOf {
        /// <summary>
        /// Each of these values has a counterpart Use flag on DrawingObjectFloatingOptions, set by
        /// the matching flag writer in DrawingObjectFloatingProperties.
        /// </summary>
        public bool AllowOverlap { get; set; }
        public bool Hidden { get; set; }
        public bool LayoutInTableCell { get; set; }
        public bool Locked { get; set; }
        public bool DisplayBehindDocumentText { get; set; }
        public int ZOrder { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public DrawingObjectHorizontalPositionType HorizontalPositionType { get; set; }
        public DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get; set; }
        public int HorizontalOffset { get; set; }
        /// <summary>
        /// PercentHorizontalOffset and PercentVerticalOffset are stored as int, alongside the plain
        /// offsets and X and Y.
        /// </summary>
        public int PercentHorizontalOffset { get; set; }
        public DrawingObjectVerticalPositionType VerticalPositionType { get; set; }
        public DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get; set; }
        public int VerticalOffset { get; set; }
        public int PercentVerticalOffset { get; set; }
        public DrawingObjectRelativeVerticalSize RelativeVerticalSize { get; set; }
        public DrawingObjectRelativeHorizontalSize RelativeHorizontalSize { get; set; }
        public DrawingObjectTextWrapType TextWrapType { get; set; }
        public DrawingObjectTextWrapSide TextWrapSide { get; set; }
        public int LeftDistance { get; set; }
        public int RightDistance { get; set; }
        public int TopDistance { get; set; }
        public int BottomDistance { get; set; }
        /// <summary>
        /// The copy is built by CopyFrom, so it gets all 24 values. Any value added later must also
        /// be added to CopyFrom for clones to carry it.
        /// </summary>
        public DrawingObjectFloatingInfo Clone() {
            DrawingObjectFloatingInfo result = new DrawingObjectFloatingInfo();
            result.CopyFrom(this);
            return result;
        }
        #region ISupportsCopyFrom<DrawingObjectFloatingInfo> Members
        /// <summary>
        /// Copies all 24 values one by one. A null value fails on the first read.
        /// </summary>
        public void CopyFrom(DrawingObjectFloatingInfo value) {
            this.AllowOverlap = value.AllowOverlap;
            this.Hidden = value.Hidden;
            this.LayoutInTableCell = value.LayoutInTableCell;
            this.Locked = value.Locked;
            this.DisplayBehindDocumentText = value.DisplayBehindDocumentText;
            this.ZOrder = value.ZOrder;
            this.X = value.X;
            this.PercentHorizontalOffset = value.PercentHorizontalOffset;
            this.Y = value.Y;
            this.PercentVerticalOffset = value.PercentVerticalOffset;
            this.HorizontalPositionType = value.HorizontalPositionType;
            this.HorizontalPositionAlignment = value.HorizontalPositionAlignment;
            this.HorizontalOffset = value.HorizontalOffset;
            this.VerticalPositionType = value.VerticalPositionType;
            this.VerticalPositionAlignment = value.VerticalPositionAlignment;
            this.VerticalOffset = value.VerticalOffset;
            this.RelativeHorizontalSize = value.RelativeHorizontalSize;
            this.RelativeVerticalSize = value.RelativeVerticalSize;
            this.TextWrapType = value.TextWrapType;
            this.TextWrapSide = value.TextWrapSide;
            this.LeftDistance = value.LeftDistance;
            this.RightDistance = value.RightDistance;
            this.TopDistance = value.TopDistance;
            this.BottomDistance = value.BottomDistance;
        }
        #endregion
        /// <summary>
        /// The as cast yields null both for a null argument and for another type, and both cases
        /// return false before any field is read.
        /// </summary>
        public override bool Equals(object obj) {
            DrawingObjectFloatingInfo info = obj as DrawingObjectFloatingInfo;
            if (info == null)
                return false;
            // All 24 values must match. Enum fields are compared by member, and int and bool
            // fields by value.
            return
                this.AllowOverlap == info.AllowOverlap
                && this.Hidden == info.Hidden
                && this.LayoutInTableCell == info.LayoutInTableCell
                && this.Locked == info.Locked
                && this.DisplayBehindDocumentText == info.DisplayBehindDocumentText
                && this.ZOrder == info.ZOrder
                && this.X == info.X
                && this.PercentHorizontalOffset == info.PercentHorizontalOffset
                && this.Y == info.Y
                && this.PercentVerticalOffset == info.PercentVerticalOffset
                && this.HorizontalPositionType == info.HorizontalPositionType
                && this.HorizontalPositionAlignment == info.HorizontalPositionAlignment
                && this.HorizontalOffset == info.HorizontalOffset
                && this.VerticalPositionType == info.VerticalPositionType
                && this.VerticalPositionAlignment == info.VerticalPositionAlignment
                && this.VerticalOffset == info.VerticalOffset
                && this.RelativeHorizontalSize == info.RelativeHorizontalSize
                && this.RelativeVerticalSize == info.RelativeVerticalSize
                && this.TextWrapType == info.TextWrapType
                && this.TextWrapSide == info.TextWrapSide
                && this.LeftDistance == info.LeftDistance
                && this.RightDistance == info.RightDistance
                && this.TopDistance == info.TopDistance
                && this.BottomDistance == info.BottomDistance;
        }
        /// <summary>
        /// Hashes the same 24 values that Equals compares, so two records that are Equals always
        /// produce the same hash.
        /// </summary>
        public override int GetHashCode() {
            return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(this.AllowOverlap, this.Hidden, this.LayoutInTableCell, this.Locked, this.DisplayBehindDocumentText, this.ZOrder,
                this.X, this.Y, this.PercentHorizontalOffset, this.PercentVerticalOffset, (int)this.HorizontalPositionType, (int)this.HorizontalPositionAlignment,
                this.HorizontalOffset, (int)this.VerticalPositionType, (int)this.VerticalPositionAlignment, this.VerticalOffset,
                this.RelativeHorizontalSize, this.RelativeVerticalSize, (int)this.TextWrapType, (int)this.TextWrapSide,
                this.LeftDistance, this.RightDistance, this.TopDistance, this.BottomDistance);
        }
        #region ISupportsSizeOf Members
        /// <summary>
        /// Returns an approximate size from ObjectSizeHelper.CalculateApproxObjectSize32, passing
        /// the instance and true.
        /// </summary>
        public int SizeOf() {
            return CYMENEX.Office.ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
        }
        #endregion
        public static bool operator ==(DrawingObjectFloatingInfo info1, DrawingObjectFloatingInfo info2) {
            // ReferenceEquals is used instead of == because == on this type would call this
            // operator again. The check also makes null == null true.
            if (ReferenceEquals(info1, info2))
                return true;
            // A null left side with a non-null right side is unequal. Reaching this point means
            // the two are not the same reference.
            if (ReferenceEquals(info1, null))
                return false;
            // A null right side reaches Equals, whose as cast turns it into false.
            return info1.Equals(info2);
        }
        public static bool operator !=(DrawingObjectFloatingInfo info1, DrawingObjectFloatingInfo info2) {
            // Defined as the negation of == so that the two operators always agree, including on
            // null.
            return !(info1 == info2);
        }
    }
    #endregion
}
