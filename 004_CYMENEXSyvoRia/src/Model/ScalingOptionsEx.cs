/*
 * Holds the scaling settings of a chart axis: a fixed-gap-width flag kept in the shared scaling
 * info, plus a gap width and major and minor units kept in fields. Each setter returns early when
 * the value is unchanged. Otherwise it adds a history item to the document model and executes it,
 * and the item's callback stores the value and invalidates the parent chart.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
    #region ScalingOptionsEx
    public class ScalingOptionsEx : ScalingOptionsBase, ISupportsCopyFrom<ScalingOptionsEx>, IAxisScaling {
        /// <summary>
        /// Zero in majorUnit or minorUnit means no fixed unit, as FixedMajorUnit and FixedMinorUnit
        /// read it.
        /// </summary>
        double gapWidth = 0;
        double majorUnit = 0;
        double minorUnit = 0;

        public ScalingOptionsEx(IChartEx parent)
            : base(parent) {
        }

        #region P:FixedGapWidth
        public bool FixedGapWidth {
            get { return Info.FixedGapWidth; }
            set {
                if (FixedGapWidth == value)
                    return;
                // The flag goes through the base class's SetPropertyValue on the scaling info
                // rather than through a history item made here, and its core setter reports no
                // change actions.
                SetPropertyValue<bool>(SetFixedGapWidthCore, value);
            }
        }
        DocumentModelChangeActions SetFixedGapWidthCore(ScalingInfo info, bool value) {
            info.FixedGapWidth = value;
            return DocumentModelChangeActions.None;
        }
        #endregion
        #region P:GapWidth
        public double GapWidth {
            get { return gapWidth; }
            set {
                if (gapWidth == value)
                    return;
                // The item is added to history before Execute and receives the old value, the new
                // value and the core setter. Execute then applies the change through
                // SetGapWidthCore.
                ActionDoubleHistoryItem item = new ActionDoubleHistoryItem(DocumentModel, gapWidth, value, SetGapWidthCore);
                this.DocumentModel.History.Add(item);
                item.Execute();
            }
        }
        /// <summary>
        /// Stores the value and invalidates the parent chart. This is the callback handed to the
        /// history item in GapWidth, and the unit setters below follow the same pattern.
        /// </summary>
        protected internal void SetGapWidthCore(double value) {
            gapWidth = value;
            Parent.Invalidate();
        }
        #endregion
        #region P:MajorUnit
        public double MajorUnit {
            get { return majorUnit; }
            set {
                if (majorUnit == value)
                    return;
                ActionDoubleHistoryItem item = new ActionDoubleHistoryItem(DocumentModel, majorUnit, value, SetMajorUnitCore);
                this.DocumentModel.History.Add(item);
                item.Execute();
            }
        }
        protected internal void SetMajorUnitCore(double value) {
            majorUnit = value;
            Parent.Invalidate();
        }
        #endregion
        #region P:MinorUnit
        public double MinorUnit {
            get { return minorUnit; }
            set {
                if (minorUnit == value)
                    return;
                ActionDoubleHistoryItem item = new ActionDoubleHistoryItem(DocumentModel, minorUnit, value, SetMinorUnitCore);
                this.DocumentModel.History.Add(item);
                item.Execute();
            }
        }
        protected internal void SetMinorUnitCore(double value) {
            minorUnit = value;
            Parent.Invalidate();
        }
        #endregion

        /// <summary>
        /// Example: setting MajorUnit to 5 makes this true, and setting it back to 0 makes it false
        /// again.
        /// </summary>
        public bool FixedMajorUnit { get { return majorUnit != 0; } }
        public bool FixedMinorUnit { get { return minorUnit != 0; } }
        /// <summary>
        /// Copies through the public setters, so each value that differs becomes its own history
        /// item and invalidates the parent, while equal values add nothing.
        /// </summary>
        public void CopyFrom(ScalingOptionsEx other) {
            Guard.ArgumentNotNull(other, "other");
            base.CopyFrom(other);
            GapWidth = other.GapWidth;
            MajorUnit = other.MajorUnit;
            MinorUnit = other.MinorUnit;
        }
    }
    #endregion
}
