/*
 * Provides a base for horizontal ruler hot zones whose dragged value can snap to tickmarks.
 * Subclasses supply the raw value. When the position carries a snapped tickmark, that tickmark
 * corrects the raw value using the document's unit converter for the control's UI unit.
 */
namespace CYMENEX.IxriVik.Ruler {
    #region SnappedHorizontalRulerHotZone
    public abstract class SnappedHorizontalRulerHotZone : HorizontalRulerHotZone {
        protected SnappedHorizontalRulerHotZone(IHorizontalRulerControl control) : base(control) {
        }
        protected abstract int CalculateNewValueCore(RulerPosition rulerPosition);
        protected int CalculateNewValue(RulerPosition rulerPosition) {
            if (rulerPosition.SnappedTickmark != null) {
                int newValue = CalculateNewValueCore(rulerPosition);
                // The converter is chosen by the UI unit, so the snapping follows the unit that
                // the ruler displays.
                Office.API.Internal.UnitConverter converter = ((Internal.InnerRichEditDocumentServer)RichEditControl.InnerControl).DocumentModel.InternalAPI.UnitConverters[((Internal.InnerRichEditDocumentServer)RichEditControl.InnerControl).UIUnit];
                return rulerPosition.SnappedTickmark.CorrectModelValue(newValue, converter);
            }
            return CalculateNewValueCore(rulerPosition);
        }
    }
    #endregion
}
