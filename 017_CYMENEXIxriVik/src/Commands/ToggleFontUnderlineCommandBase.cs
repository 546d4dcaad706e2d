/*
 * Shared logic for underline toggles whose subclasses pick the underline style. Each writes the
 * UnderlineType run property, clearing it when checked and applying the subclass's style
 * otherwise.
 */
namespace CYMENEX.IxriVik.Commands;

public abstract class ToggleFontUnderlineCommandBase : ToggleChangeCharacterFormattingCommandBase<CYMENEX.IxriVik.Model.UnderlineType> {
    protected ToggleFontUnderlineCommandBase(IRichEditControl control) : base(control) {
    }

    /// <summary>
    /// Checked means the style is already present, so None is written to remove underlining.
    /// </summary>
    protected internal override CYMENEX.IxriVik.Model.UnderlineType GetValue(CYMENEX.Utils.Commands.ICommandUIState state) {
        if (state.Checked) return CYMENEX.IxriVik.Model.UnderlineType.None;
        else return UnderlineType;
    }
    protected internal override CYMENEX.IxriVik.Model.RunPropertyModifier<CYMENEX.IxriVik.Model.UnderlineType> CreateModifier(CYMENEX.Utils.Commands.ICommandUIState state) {
        return CYMENEX.IxriVik.Model.RunPropertyModifiers.UnderlineType;
    }
    /// <summary>
    /// Only the subclass's own style counts, so text underlined in another style reads as
    /// unchecked.
    /// </summary>
    protected internal override bool IsCheckedValue(CYMENEX.IxriVik.Model.UnderlineType value) {
        return value == UnderlineType;
    }
    protected internal abstract CYMENEX.IxriVik.Model.UnderlineType UnderlineType { get; }
}
