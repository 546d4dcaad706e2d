/*
 * Holds an editable, form-side copy of a data bar rule: five colors, two flags, the axis position,
 * the bar direction and the low and high bounds. The parameterless constructor sets the colors to
 * empty and the bounds to Invalid. The model-based constructor then fills every field from the
 * rule. Equals compares all eleven parts so a form can tell whether the user changed anything, and
 * Visit passes the instance to the visitor's data bar overload.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
    #region DataBarConditionalFormattingViewInfo
    public class DataBarConditionalFormattingViewInfo : ConditionalFormattingViewInfoBase {
        Color axisColor;
        Color borderColor;
        Color fillColor;
        Color negativeValueBorderColor;
        Color negativeValueFillColor;

        bool gradientFill;
        bool showBarOnly;

        ConditionalFormattingDataBarAxisPosition axisPosition;
        ConditionalFormattingDataBarDirection dataBarDirection;

        ConditionalFormattingViewInfoValue lowBound;
        ConditionalFormattingViewInfoValue highBound;

        /// <summary>
        /// Leaves axisPosition and dataBarDirection at their enum's zero value and both flags
        /// false; only the colors and bounds get explicit starting values.
        /// </summary>
        public DataBarConditionalFormattingViewInfo() {
            axisColor = DXColor.Empty;
            borderColor = DXColor.Empty;
            fillColor = DXColor.Empty;
            negativeValueBorderColor = DXColor.Empty;
            negativeValueFillColor = DXColor.Empty;

            lowBound = ConditionalFormattingViewInfoValue.Invalid;
            highBound = ConditionalFormattingViewInfoValue.Invalid;
        }
        /// <summary>
        /// Chaining to this() sets the starting values first; CopyFrom then overwrites every field
        /// this class declares.
        /// </summary>
        public DataBarConditionalFormattingViewInfo(DataBarConditionalFormatting cf)
            : this() {
            CopyFrom(cf);
        }

        public override ConditionalFormattingType Type { get { return ConditionalFormattingType.DataBar; } }
        public override string Caption { get { return GetLocalized(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_DataBarCaption); } }
        public bool ShowBarOnly { get { return showBarOnly; } set { showBarOnly = value; } }
        public bool GradientFill { get { return gradientFill; } set { gradientFill = value; } }
        public Color AxisColor { get { return axisColor; } set { axisColor = value; } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; } }
        public Color FillColor { get { return fillColor; } set { fillColor = value; } }
        public Color NegativeValueBorderColor { get { return negativeValueBorderColor; } set { negativeValueBorderColor = value; } }
        public Color NegativeValueFillColor { get { return negativeValueFillColor; } set { negativeValueFillColor = value; } }
        public ConditionalFormattingDataBarAxisPosition AxisPosition { get { return axisPosition; } set { axisPosition = value; } }
        public ConditionalFormattingDataBarDirection DataBarDirection { get { return dataBarDirection; } set { dataBarDirection = value; } }
        public ConditionalFormattingViewInfoValue LowBound { get { return lowBound; }
            set {
                // Replaces the bound with a new instance built from the incoming Value and
                // ValueType, and only when it differs from the current one; HighBound works the
                // same way.
                if(!lowBound.Equals(value))
                    lowBound = new ConditionalFormattingViewInfoValue(value.Value, value.ValueType);
            }
        }
        public ConditionalFormattingViewInfoValue HighBound {
            get { return highBound; }
            set {
                if(!highBound.Equals(value))
                    highBound = new ConditionalFormattingViewInfoValue(value.Value, value.ValueType);
            }
        }

        /// <summary>
        /// Copies field by field with two renamings and one inversion: the rule's Color becomes
        /// fillColor, NegativeValueColor becomes negativeValueFillColor, and showBarOnly is the
        /// negation of ShowValue, so a rule that shows its value gives ShowBarOnly false.
        /// </summary>
        void CopyFrom(DataBarConditionalFormatting cf) {
            base.CopyFrom(cf);
            showBarOnly = !cf.ShowValue;
            axisColor = cf.AxisColor;
            axisPosition = cf.AxisPosition;
            borderColor = cf.BorderColor;
            fillColor = cf.Color;
            dataBarDirection = cf.Direction;
            gradientFill = cf.GradientFill;
            // The bounds are wrapped through ConditionalFormattingViewInfoValue.Create rather than
            // stored as the rule's own value objects.
            highBound = ConditionalFormattingViewInfoValue.Create(cf.HighBound);
            lowBound = ConditionalFormattingViewInfoValue.Create(cf.LowBound);
            negativeValueBorderColor = cf.NegativeValueBorderColor;
            negativeValueFillColor = cf.NegativeValueColor;
        }

        public override bool Equals(IConditionalFormattingViewInfo other) {
            DataBarConditionalFormattingViewInfo otherDataBarCFViewInfo = other as DataBarConditionalFormattingViewInfo;
            if(otherDataBarCFViewInfo == null)
                return false;
            // Colors use System.Drawing's ==, which compares name and known-color state as well as
            // ARGB, so two views built the same way compare equal but a named color and its ARGB
            // twin do not.
            return lowBound.Equals(otherDataBarCFViewInfo.LowBound) && highBound.Equals(otherDataBarCFViewInfo.HighBound) &&
            showBarOnly == otherDataBarCFViewInfo.ShowBarOnly && gradientFill == otherDataBarCFViewInfo.GradientFill &&
            axisPosition == otherDataBarCFViewInfo.AxisPosition && dataBarDirection == otherDataBarCFViewInfo.DataBarDirection &&
            axisColor == otherDataBarCFViewInfo.AxisColor && fillColor == otherDataBarCFViewInfo.FillColor && negativeValueBorderColor == otherDataBarCFViewInfo.NegativeValueBorderColor && 
            borderColor == otherDataBarCFViewInfo.BorderColor && negativeValueFillColor == otherDataBarCFViewInfo.NegativeValueFillColor;
        }
        /// <summary>
        /// Calling visitor.Visit(this) picks the visitor overload by this class's static type, so
        /// each view type reaches its own handler without type checks.
        /// </summary>
        public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
            visitor.Visit(this);
        }
    }
    #endregion
}
