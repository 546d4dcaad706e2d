/*
 * Shared logic for strikeout toggles whose subclasses pick the strikeout kind. Each writes the
 * StrikeoutType run property, removing strikeout when checked and applying the subclass's kind
 * otherwise.
 */
namespace CYMENEX.IxriVik.Commands;

public abstract class ToggleFontStrikeoutCommandBase : ToggleChangeCharacterFormattingCommandBase<CYMENEX.IxriVik.Model.StrikeoutType> {
    protected ToggleFontStrikeoutCommandBase(IRichEditControl control) : base(control) {
    }

    /// <summary>
    /// Checked means the kind is already set, so None is written to clear it.
    /// </summary>
    protected internal override CYMENEX.IxriVik.Model.StrikeoutType GetValue(CYMENEX.Utils.Commands.ICommandUIState state) {
        if (state.Checked) return CYMENEX.IxriVik.Model.StrikeoutType.None;
        else return StrikeoutType;
    }
    protected internal override CYMENEX.IxriVik.Model.RunPropertyModifier<CYMENEX.IxriVik.Model.StrikeoutType> CreateModifier(CYMENEX.Utils.Commands.ICommandUIState state) {
        return CYMENEX.IxriVik.Model.RunPropertyModifiers.StrikeoutType;
    }
    /// <summary>
    /// Only an exact match counts, so text carrying another strikeout kind reads as unchecked.
    /// </summary>
    protected internal override bool IsCheckedValue(CYMENEX.IxriVik.Model.StrikeoutType value) {
        return value == StrikeoutType;
    }
    protected internal abstract CYMENEX.IxriVik.Model.StrikeoutType StrikeoutType { get; }
}
