/*
 * Holds an editable, form-side copy of a color scale rule: three colors and three threshold points
 * that start empty or invalid and, when built from a model rule, are filled from it after its cell
 * range is checked. Properties let a form read and change each part. Is3ColorScale derives the
 * kind of scale from the middle point. Equals compares all six parts, so the form can tell whether
 * anything changed, and Visit hands the instance to a visitor's color scale overload.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
    #region ColorScaleConditionalFormattingViewInfo
    public class ColorScaleConditionalFormattingViewInfo : ConditionalFormattingViewInfoBase  {
        Color lowPointColor;
        Color middlePointColor;
        Color highPointColor;

        ConditionalFormattingViewInfoValue lowPoint;
        ConditionalFormattingViewInfoValue middlePoint;
        ConditionalFormattingViewInfoValue highPoint;

        /// <summary>
        /// Starts as a two-color scale with no colors set: the middle point is Invalid, so
        /// Is3ColorScale reads false until a valid middle point is assigned.
        /// </summary>
        public ColorScaleConditionalFormattingViewInfo() {
            lowPointColor = DXColor.Empty;
            middlePointColor = DXColor.Empty;
            highPointColor = DXColor.Empty;

            lowPoint = ConditionalFormattingViewInfoValue.Invalid;
            middlePoint = ConditionalFormattingViewInfoValue.Invalid;
            highPoint = ConditionalFormattingViewInfoValue.Invalid;
        }
        /// <summary>
        /// Chains to the parameterless constructor so every field has a starting value before
        /// CopyFrom overwrites it; a null cf fails with a NullReferenceException as soon as
        /// CellRange is read.
        /// </summary>
        public ColorScaleConditionalFormattingViewInfo(ColorScaleConditionalFormatting cf)
            : this() {
            Guard.ArgumentNotNull(cf.CellRange, "CellRange");
            CopyFrom(cf);
        }

        public override ConditionalFormattingType Type { get { return ConditionalFormattingType.ColorScale; } }
        public override string Caption { get { return GetLocalized(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_ColorScaleCaption); } }
        /// <summary>
        /// For a view copied from the model, whether this reads true depends on what
        /// ConditionalFormattingViewInfoValue.Create returns for the rule's middle point value.
        /// </summary>
        public bool Is3ColorScale { get { return middlePoint.IsValid; } }
        public Color LowPointColor { get { return lowPointColor; } set { lowPointColor = value; } }
        public Color MiddlePointColor { get { return middlePointColor; } set { middlePointColor = value; } }
        public Color HighPointColor { get { return highPointColor; } set { highPointColor = value; } }
        public ConditionalFormattingViewInfoValue LowPoint { get { return lowPoint; }
            set {
                // Stores a new instance built from the incoming Value and ValueType rather than
                // the given instance, and only when the new point differs from the current one;
                // MiddlePoint and HighPoint follow the same rule.
                if(!lowPoint.Equals(value))
                    lowPoint = new ConditionalFormattingViewInfoValue(value.Value, value.ValueType);
            }
        }
        public ConditionalFormattingViewInfoValue MiddlePoint { get { return middlePoint; }
            set {
                if(!middlePoint.Equals(value))
                    middlePoint = new ConditionalFormattingViewInfoValue(value.Value, value.ValueType);
            }
        }
        public ConditionalFormattingViewInfoValue HighPoint { get { return highPoint; }
            set {
                if(!highPoint.Equals(value))
                    highPoint = new ConditionalFormattingViewInfoValue(value.Value, value.ValueType);
            }
        }

        void CopyFrom(ColorScaleConditionalFormatting cf) {
            base.CopyFrom(cf);
            lowPointColor = cf.LowPointColor;
            middlePointColor = cf.MiddlePointColor;
            highPointColor = cf.HighPointColor;
            lowPoint = ConditionalFormattingViewInfoValue.Create(cf.LowPointValue);
            middlePoint = ConditionalFormattingViewInfoValue.Create(cf.MiddlePointValue);
            highPoint = ConditionalFormattingViewInfoValue.Create(cf.HighPointValue);
        }

        public override bool Equals(IConditionalFormattingViewInfo other) {
            ColorScaleConditionalFormattingViewInfo otherDataBarCFViewInfo = other as ColorScaleConditionalFormattingViewInfo;
            if(otherDataBarCFViewInfo == null)
                return false;
            // Points are compared with their own Equals and colors with System.Drawing's ==, which
            // also compares name and known-color state, so a named color and an unnamed color with
            // the same ARGB value are not equal.
            return lowPoint.Equals(otherDataBarCFViewInfo.LowPoint) && lowPointColor == otherDataBarCFViewInfo.LowPointColor &&
            middlePoint.Equals(otherDataBarCFViewInfo.MiddlePoint) && middlePointColor == otherDataBarCFViewInfo.MiddlePointColor &&
            highPoint.Equals(otherDataBarCFViewInfo.HighPoint) && highPointColor == otherDataBarCFViewInfo.HighPointColor;
        }
        public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
            visitor.Visit(this);
        }
    }
    #endregion
}
