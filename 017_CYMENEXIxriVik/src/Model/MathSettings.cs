/*
 * Stores document-wide math layout options: how binary operators and subtraction break,
 * justification, equation spacing, wrap and margin values, the math font, and limit locations.
 * Each setter does nothing when the value is unchanged; otherwise it calls OnChanged with the
 * property name, the old value and the new value. CopyFrom and ResetCore write the fields directly
 * and call no OnChanged themselves. Equals compares every field.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
    public class MathSettings : RichEditNotificationOptions, CYMENEX.Office.ISupportsCopyFrom<MathSettings> {
        /// <summary>
        /// The font name that ResetCore writes into mathFont.
        /// </summary>
        const string defaultMathFont = "Cambria Math";
        #region Fields
        /// <summary>
        /// Backing fields for the properties below. Each one also appears in CopyFrom, Equals and
        /// ResetCore, so a new option needs a matching setter and entries in each of those methods
        /// to copy, compare and reset correctly.
        /// </summary>
        BreakBinaryOperator breakBinaryOperator;
        BreakBinarySubstruction breakBinarySubstruction;
        MathParagraphJustification defaultParagraphJustification;
        bool displayDefault;
        bool smallFraction;
        int interEquationSpacing;
        int intraEquationSpacing;
        int postEquationSpacing;
        int preEquationSpacing;
        int wrapIndent;
        int wrapRight;
        int leftMargin;
        int rightMargin;
        string mathFont;
        LimitLocationType defaultIntegralLimitLocation;
        LimitLocationType defaultNaryLimitLocation;
        #endregion
        public BreakBinaryOperator BreakBinaryOperator { 
            get { return breakBinaryOperator; }
            // Returning early on an equal value means that assigning the current value raises no
            // OnChanged. The old value is saved first so that the notification can carry both old
            // and new values.
            set  { 
                if (breakBinaryOperator == value)
                    return; 
                BreakBinaryOperator oldValue = breakBinaryOperator;
                breakBinaryOperator = value;
                OnChanged("BreakBinaryOperator", oldValue, value);
            }
        }
        /// <summary>
        /// Accepts any BreakBinarySubstruction value without checking it. ResetCore sets
        /// MinusMinus.
        /// </summary>
        public BreakBinarySubstruction BreakBinarySubstruction { 
            get { return breakBinarySubstruction; }
            set  { 
                if (breakBinarySubstruction == value)
                    return; 
                BreakBinarySubstruction oldValue = breakBinarySubstruction;
                breakBinarySubstruction = value;
                OnChanged("BreakBinarySubstruction", oldValue, value);
            }
        }
        /// <summary>
        /// ResetCore sets MathParagraphJustification.Default. Changes are reported under the name
        /// "DefaultParagraphJustification".
        /// </summary>
        public MathParagraphJustification DefaultParagraphJustification {
            get { return defaultParagraphJustification; }
            set {
                if (defaultParagraphJustification == value)
                    return;
                MathParagraphJustification oldValue = defaultParagraphJustification;
                defaultParagraphJustification = value;
                OnChanged("DefaultParagraphJustification", oldValue, value);
            }
        }
        /// <summary>
        /// False after ResetCore. Setting it to true raises one OnChanged with old value false and
        /// new value true; setting true again raises nothing.
        /// </summary>
        public bool DisplayDefault {
            get { return displayDefault; }
            set  { 
                if (displayDefault == value)
                    return; 
                bool oldValue = displayDefault;
                displayDefault = value;
                OnChanged("DisplayDefault", oldValue, value);
            }
        }
        /// <summary>
        /// Like DisplayDefault, it is false after ResetCore and notifies only on an actual change.
        /// </summary>
        public bool SmallFraction {
            get { return smallFraction; }
            set  { 
                if (smallFraction == value)
                    return; 
                bool oldValue = smallFraction;
                smallFraction = value;
                OnChanged("SmallFraction", oldValue, value);
            }
        }
        /// <summary>
        /// Exposes interEquationSpacing under the name IntegerEquationSpacing, and that is also the
        /// name passed to OnChanged. No range check is made, so a value such as -5 is stored and
        /// reported as given.
        /// </summary>
        public int IntegerEquationSpacing {
            get { return interEquationSpacing; }
            set {
                if (interEquationSpacing == value)
                    return; 
                int oldValue = interEquationSpacing;
                interEquationSpacing = value;
                OnChanged("IntegerEquationSpacing", oldValue, value);
            }
        }
        /// <summary>
        /// Separate from IntegerEquationSpacing. A change here reports "IntraEquationSpacing" and
        /// leaves interEquationSpacing untouched.
        /// </summary>
        public int IntraEquationSpacing {
            get { return intraEquationSpacing; }
            set  { 
                if (intraEquationSpacing == value)
                    return; 
                int oldValue = intraEquationSpacing;
                intraEquationSpacing = value;
                OnChanged("IntraEquationSpacing", oldValue, value);
            }
        }
        /// <summary>
        /// Like the other spacing values, it is 0 after ResetCore and is stored without any range
        /// check.
        /// </summary>
        public int PostEquationSpacing {
            get { return postEquationSpacing; }
            set  { 
                if (postEquationSpacing == value)
                    return;
                int oldValue = postEquationSpacing;
                postEquationSpacing = value;
                OnChanged("PostEquationSpacing", oldValue, value);
            }
        }
        public int PreEquationSpacing {
            get { return preEquationSpacing; }
            set  { 
                if (preEquationSpacing == value)
                    return; 
                int oldValue = preEquationSpacing;
                preEquationSpacing = value;
                OnChanged("PreEquationSpacing", oldValue, value);
            }
        }
        /// <summary>
        /// WrapIndent and WrapRight are independent fields, and both are 0 after ResetCore.
        /// </summary>
        public int WrapIndent {
            get { return wrapIndent; }
            set  { 
                if (wrapIndent == value)
                    return; 
                int oldValue = wrapIndent;
                wrapIndent = value;
                OnChanged("WrapIndent", oldValue, value);
            }
        }
        public int WrapRight {
            get { return wrapRight; }
            set  { 
                if (wrapRight == value)
                    return;
                int oldValue = wrapRight;
                wrapRight = value;
                OnChanged("WrapRight", oldValue, value);
            }
        }
        /// <summary>
        /// LeftMargin and RightMargin are set and notified separately. Both reset to 0, and neither
        /// is checked against the other.
        /// </summary>
        public int LeftMargin {
            get { return leftMargin; }
            set  { 
                if (leftMargin == value) 
                    return;
                int oldValue = leftMargin;
                leftMargin = value;
                OnChanged("LeftMargin", oldValue, value);
            }
        }
        public int RightMargin {
            get { return rightMargin; }
            set  { 
                if (rightMargin == value)
                    return; 
                int oldValue = rightMargin;
                rightMargin = value;
                OnChanged("RightMargin", oldValue, value);
            }
        }
        /// <summary>
        /// String == compares contents, so assigning an equal string built elsewhere raises no
        /// OnChanged. Null and a non-null value count as different, so each raises a change.
        /// </summary>
        public string MathFont {
            get { return mathFont; }
            set {
                if (mathFont == value)
                    return;
                string oldValue = mathFont;
                mathFont = value;
                OnChanged("MathFont", oldValue, value);
            }
        }
        /// <summary>
        /// Integral limits and n-ary limits are stored separately, although ResetCore gives both
        /// LimitLocationType.UnderOverLocation.
        /// </summary>
        public LimitLocationType DefaultIntegralLimitLocation {
            get { return defaultIntegralLimitLocation; }
            set {
                if (defaultIntegralLimitLocation == value)
                    return;
                LimitLocationType oldValue = defaultIntegralLimitLocation;
                defaultIntegralLimitLocation = value;
                OnChanged("DefaultIntegralLimitLocation", oldValue, value);
            }
        }
        public LimitLocationType DefaultNaryLimitLocation {
            get { return defaultNaryLimitLocation; }
            set {
                if (defaultNaryLimitLocation == value)
                    return; 
                LimitLocationType oldValue = defaultNaryLimitLocation;
                defaultNaryLimitLocation = value;
                OnChanged("DefaultNaryLimitLocation", oldValue, value);
            }
        }
        /// <summary>
        /// Copies all sixteen fields from value without going through the setters, so no OnChanged
        /// fires. A null value throws on the first field read.
        /// </summary>
        public void CopyFrom(MathSettings value) {
            this.breakBinaryOperator = value.breakBinaryOperator;
            this.breakBinarySubstruction = value.breakBinarySubstruction;
            this.defaultParagraphJustification = value.defaultParagraphJustification;
            this.displayDefault = value.displayDefault;
            this.smallFraction = value.smallFraction;
            this.interEquationSpacing = value.interEquationSpacing;
            this.intraEquationSpacing = value.intraEquationSpacing;
            this.postEquationSpacing = value.postEquationSpacing;
            this.preEquationSpacing = value.preEquationSpacing;
            this.wrapIndent = value.wrapIndent;
            this.wrapRight = value.wrapRight;
            this.leftMargin = value.leftMargin;
            this.rightMargin = value.rightMargin;
            this.mathFont = value.mathFont;
            this.defaultIntegralLimitLocation = value.defaultIntegralLimitLocation;
            this.defaultNaryLimitLocation = value.defaultNaryLimitLocation;
        }
        /// <summary>
        /// Equal only to another MathSettings whose sixteen fields all match, with mathFont
        /// compared by content. Returns false for null or for any other type.
        /// </summary>
        public override bool Equals(object obj) {
            MathSettings o = obj as MathSettings;
            if (o == null)
                return false;
            return
                this.breakBinaryOperator == o.breakBinaryOperator &&
                this.breakBinarySubstruction == o.breakBinarySubstruction &&
                this.defaultParagraphJustification == o.defaultParagraphJustification &&
                this.displayDefault == o.displayDefault &&
                this.smallFraction == o.smallFraction &&
                this.interEquationSpacing == o.interEquationSpacing &&
                this.intraEquationSpacing == o.intraEquationSpacing &&
                this.postEquationSpacing == o.postEquationSpacing &&
                this.preEquationSpacing == o.preEquationSpacing &&
                this.wrapIndent == o.wrapIndent &&
                this.wrapRight == o.wrapRight &&
                this.leftMargin == o.leftMargin &&
                this.rightMargin == o.rightMargin &&
                this.mathFont == o.mathFont &&
                this.defaultIntegralLimitLocation == o.defaultIntegralLimitLocation &&
                this.defaultNaryLimitLocation == o.defaultNaryLimitLocation;
        }
        /// <summary>
        /// Combines field values through HashCodeHelper.CalculateGeneric. Every input is a field
        /// that Equals also compares, so two instances Equals treats as equal give the same inputs
        /// and the same hash.
        /// </summary>
        public override int GetHashCode() {
            return HashCodeHelper.CalculateGeneric(
                this.breakBinaryOperator ,
                this.breakBinarySubstruction ,
                this.defaultParagraphJustification,
                this.displayDefault ,
                this.smallFraction ,
                this.interEquationSpacing ,
                this.postEquationSpacing,
                this.intraEquationSpacing,
                this.preEquationSpacing,
                this.wrapIndent,
                this.leftMargin,
                this.rightMargin,
                this.mathFont,
                this.defaultIntegralLimitLocation ,
                this.defaultNaryLimitLocation);
        }
        /// <summary>
        /// The reset state breaks before binary operators and uses MinusMinus for subtraction. It
        /// sets default justification, turns both flags off, and sets every spacing, wrap and
        /// margin value to 0. It also restores the default math font and places limits under and
        /// over for both integrals and n-ary operators.
        /// </summary>
        protected internal override void ResetCore() {
            this.breakBinaryOperator = BreakBinaryOperator.Before;
            this.breakBinarySubstruction = BreakBinarySubstruction.MinusMinus;
            this.defaultParagraphJustification = MathParagraphJustification.Default;
            this.displayDefault = false;
            this.smallFraction = false;
            this.interEquationSpacing = 0;
            this.intraEquationSpacing = 0;
            this.postEquationSpacing = 0;
            this.preEquationSpacing = 0;
            this.wrapIndent = 0;
            this.wrapRight = 0;
            this.leftMargin = 0;
            this.rightMargin = 0;
            this.mathFont = defaultMathFont;
            this.defaultIntegralLimitLocation = LimitLocationType.UnderOverLocation;
            this.defaultNaryLimitLocation = LimitLocationType.UnderOverLocation;
        }
    }
}
