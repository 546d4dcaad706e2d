/*
 * Edits a time span through the date-time mask engine, using TimeSpanMaskFormatInfo for parsing
 * and formatting and a zero-tick DateTime as the cleared value. Spinning changes the selected
 * element and carries any overflow leftward to earlier editable elements. The display text, cursor
 * position and selection anchor are cached per value and selected element; VerifyCache runs before
 * any cached field is read and drops entries whose inputs have changed.
 */
using CYMENEX.Data.Mask;
using CYMENEX.Data.Mask.Internal;
using CYMENEX.XtraEditors.Repository;
using System.Globalization;

namespace CYMENEX.XtraEditors {
    public class TimeSpanMaskManager : BaseDateTimeMaskManager {
        public TimeSpanMaskManager(RepositoryItemTimeSpanEdit properties, string mask, bool isOperatorMask, CultureInfo culture, bool allowNull) :
            base(new TimeSpanMaskManagerCore(properties, mask, isOperatorMask, culture, allowNull)) {
        }
    }

    public class TimeSpanMaskManagerCore : DateTimeMaskManagerCore {
        /// <summary>
        /// The cached text depends on the value alone, while the cached cursor and anchor also
        /// depend on cachedIndex; null or -1 marks an entry not yet computed.
        /// </summary>
        DateTimeMaskValueEnvelope cachedValue;
        string cachedDT;
        int cachedIndex = -1;
        int cachedDCP = -1;
        int cachedDSA = -1;
        public TimeSpanMaskManagerCore(RepositoryItemTimeSpanEdit properties, string mask, bool isOperatorMask, CultureInfo culture, bool allowNull)
            : base(DateTimeMaskValueKind.Clock, mask, isOperatorMask, culture, allowNull) {
            // Replaces the base format info with the time span variant so elements are parsed by
            // TimeSpanMaskFormatInfo; the FormatInfo property below depends on this cast.
            fFormatInfo = new TimeSpanMaskFormatInfo(properties, mask, fInitialDateTimeFormatInfo);
        }
        protected override DateTimeMaskValueEnvelope GetClearValue() {
            return DateTimeMaskValueEnvelope.CreateFromDateTime(new System.DateTime(0));
        }
        public override bool SpinUp() {
            return SpinAction(true, GetCurrentElementEditor() as Mask.TimeSpanNumericRangeElementEditor, SelectedFormatInfoIndex);
        }
        public override bool SpinDown() {
            return SpinAction(false, GetCurrentElementEditor() as Mask.TimeSpanNumericRangeElementEditor, SelectedFormatInfoIndex);
        }
        /// <summary>
        /// On overflow the search walks left past non-editable elements, builds an editor for the
        /// first editable one from the current value, and spins it in the same direction, so a
        /// seconds overflow spins minutes and a further overflow spins hours. If no editable
        /// element lies to the left, the result is false even when the first spin succeeded.
        /// </summary>
        bool SpinAction(bool isUp, Mask.TimeSpanNumericRangeElementEditor currentEditor, int currentIndex) {
            if(currentEditor == null) return false;
            bool isOverFlow = false;
            bool isSpined = isUp ? currentEditor.SpinUp(out isOverFlow) : currentEditor.SpinDown(out isOverFlow);
            if(isSpined) ApplyElementEditor(currentEditor, currentIndex);
            if(isOverFlow) {
                int index = currentIndex;
                do {
                    index--;
                } while(index >= 0 && (!FormatInfo[index].Editable));
                if(index < 0) return false;
                Mask.TimeSpanNumericRangeElementEditor elementEditor = ((DateTimeMaskFormatElementEditable)FormatInfo[index]).CreateElementEditor(NonEmptyCurrentValue) as Mask.TimeSpanNumericRangeElementEditor;
                return SpinAction(isUp, elementEditor, index);
            }
            return isSpined;
        }
        /// <summary>
        /// Returns false only for a null editor or when the changing event rejects the value; an
        /// unchanged value returns true without raising events. The previous value becomes the undo
        /// value before the new one is stored.
        /// </summary>
        protected bool ApplyElementEditor(XtraEditors.Mask.TimeSpanNumericRangeElementEditor editor, int index) {
            if(editor == null) return false;
            int value = editor.GetResult();
            DateTimeMaskValueEnvelope newValue = ((DateTimeMaskFormatElementEditable)FormatInfo[index]).ApplyElement(value, NonEmptyCurrentValue);
            if(CurrentValue != newValue) {
                if(!RaiseEditTextChanging(newValue)) return false;
                fUndoValue = CurrentValue;
                fCurrentValue = newValue;
                RaiseEditTextChanged();
            }
            return true;
        }
        protected internal new TimeSpanMaskFormatInfo FormatInfo {
            get {
                return (TimeSpanMaskFormatInfo)base.FormatInfo;
            }
        }
        /// <summary>
        /// A change of selected element alone keeps the cached text, which does not depend on it,
        /// but resets the cursor and anchor.
        /// </summary>
        void VerifyCache() {
            if(!CurrentValue.HasValue)
                throw new System.InvalidOperationException();
            if(this.cachedValue != CurrentValue.Value || SelectedFormatInfoIndex != this.cachedIndex) {
                this.cachedIndex = SelectedFormatInfoIndex;
                this.cachedDCP = -1;
                this.cachedDSA = -1;
            }
            if(this.cachedValue != CurrentValue.Value) {
                this.cachedValue = CurrentValue.Value;
                this.cachedDT = null;
            }
        }
        public override string DisplayText {
            get {
                // While an element is being typed nothing is cached: the formatted prefix, the
                // editor's in-progress text and the formatted suffix are joined, and starting the
                // suffix at a nonzero index keeps a literal right after the selected element.
                if(IsElementEdited)
                    return FormatInfo.Format(NonEmptyCurrentValue, 0, SelectedFormatInfoIndex - 1)
                    + GetCurrentElementEditor().DisplayText
                    + FormatInfo.Format(NonEmptyCurrentValue, SelectedFormatInfoIndex + 1, FormatInfo.Count - 1);
                if(!CurrentValue.HasValue) return string.Empty;
                this.VerifyCache();
                if(this.cachedDT == null) {
                    this.cachedDT = FormatInfo.Format(NonEmptyCurrentValue);
                }
                return this.cachedDT;
            }
        }
        /// <summary>
        /// The cursor sits at the end of the selected element and the anchor at its start, so the
        /// element appears selected; with elements rendering as "10", ":" and "05" and index 2
        /// selected, the anchor is 3 and the cursor is 5.
        /// </summary>
        public override int DisplayCursorPosition {
            get {
                if(SelectedElement == null)
                    return 0;
                if(IsElementEdited)
                    return FormatInfo.Format(NonEmptyCurrentValue, 0, SelectedFormatInfoIndex - 1).Length + GetCurrentElementEditor().DisplayText.Length;
                if(!CurrentValue.HasValue)
                    return 0;
                this.VerifyCache();
                if(this.cachedDCP < 0) {
                    this.cachedDCP = FormatInfo.Format(NonEmptyCurrentValue, 0, SelectedFormatInfoIndex).Length;
                }
                return this.cachedDCP;
            }
        }
        public override int DisplaySelectionAnchor {
            get {
                if(SelectedElement == null)
                    return 0;
                if(IsElementEdited)
                    return FormatInfo.Format(NonEmptyCurrentValue, 0, SelectedFormatInfoIndex - 1).Length;
                if(!CurrentValue.HasValue)
                    return 0;
                this.VerifyCache();
                if(this.cachedDSA < 0) {
                    this.cachedDSA = FormatInfo.Format(NonEmptyCurrentValue, 0, SelectedFormatInfoIndex - 1).Length;
                }
                return this.cachedDSA;
            }
        }
    }
}
