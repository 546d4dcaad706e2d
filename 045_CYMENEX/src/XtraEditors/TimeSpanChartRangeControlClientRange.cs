/*
 * A chart range control client range whose bounds are TimeSpan values. The typed Min and Max
 * properties and the untyped MinInternal and MaxInternal used by the base class share the same two
 * fields. ValidateCore rejects a range whose start lies after its end.
 */
using System;
using System.ComponentModel;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraEditors {
    public class TimeSpanChartRangeControlClientRange : ChartRangeControlClientRange {
        TimeSpan min;
        TimeSpan max;

        /// <summary>
        /// The setter unboxes to TimeSpan, so a value of any other type throws
        /// InvalidCastException.
        /// </summary>
        protected override object MinInternal {
            get { return min; }
            set { min = (TimeSpan)value; }
        }
        protected override object MaxInternal {
            get { return max; }
            set { max = (TimeSpan)value; }
        }

        [
        XtraSerializableProperty(),
        Description("Gets or sets the start bound of a time-span chart client range."),
        DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.XtraEditors.TimeSpanClientRange.Min")
        ]
        public TimeSpan Min {
            get { return min; }
            set {
                // MinMaxChanged runs only on a real change, so assigning the same value does
                // nothing. The internal setters skip this notification.
                if(min != value) {
                    min = value;
                    MinMaxChanged();
                }
            }
        }

        [
        XtraSerializableProperty(),
        Description("Gets or sets the end bound of a time-span chart client range."),
        DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.XtraEditors.TimeSpanClientRange.Max")
        ]
        public TimeSpan Max {
            get { return max; }
            set {
                if(max != value) {
                    max = value;
                    MinMaxChanged();
                }
            }
        }

        /// <summary>
        /// Both bounds are serialized exactly when the base ShouldSerializeAuto says so.
        /// </summary>
        bool ShouldSerializeMin() { return ShouldSerializeAuto(); }
        bool ShouldSerializeMax() { return ShouldSerializeAuto(); }

        protected override void ValidateCore() {
            // Equal bounds pass, so a zero-length range is valid. Min of one hour with Max of
            // thirty minutes throws.
            if(min > max)
                throw new ArgumentException(Localizer.Active.GetLocalizedString(StringId.ChartRangeControlClientRangeValidationMsg));
        }
    }

}
