/*
 * Toggles subscript through the generic character-formatting toggle base, over the Script run
 * property. GetValue writes Normal when the command is checked and Subscript when it is not.
 * IsCheckedValue counts only Subscript as checked. Because Script holds one
 * CharacterFormattingScript value, writing Subscript replaces Superscript as well.
 */
using System.ComponentModel;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Commands;

public class ToggleFontSubscriptCommand : ToggleChangeCharacterFormattingCommandBase<CharacterFormattingScript> {
    public ToggleFontSubscriptCommand(IRichEditControl control)
        : base(control) {
    }

    [DescriptionAttribute("Gets the ID of the ToggleFontSubscriptCommand.")]
    public override RichEditCommandId Id { get { return RichEditCommandId.ToggleFontSubscript; } }
    [DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleFontSubscriptCommand.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_FontSubscript; } }
    [DescriptionAttribute("Gets a string resource identifier of a command description.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_FontSubscriptDescription; } }
    [DescriptionAttribute("Gets the name of the resource image corresponding to ToggleFontSubscriptCommand.")]
    public override string ImageName { get { return "Subscript"; } }

    /// <summary>
    /// Example: text already in subscript has Checked = true, so Normal is written and it returns
    /// to the baseline.
    /// </summary>
    protected internal override CharacterFormattingScript GetValue(CYMENEX.Utils.Commands.ICommandUIState state) {
        if (state.Checked) return CharacterFormattingScript.Normal;
        else return CharacterFormattingScript.Subscript;
    }
    /// <summary>
    /// This is the same modifier the superscript command uses, so the two commands write the same
    /// property.
    /// </summary>
    protected internal override CYMENEX.IxriVik.Model.RunPropertyModifier<CharacterFormattingScript> CreateModifier(CYMENEX.Utils.Commands.ICommandUIState state) {
        return CYMENEX.IxriVik.Model.RunPropertyModifiers.Script;
    }
    /// <summary>
    /// Superscript and Normal both give false, so applying this command to superscript text writes
    /// Subscript.
    /// </summary>
    protected internal override bool IsCheckedValue(CharacterFormattingScript value) {
        return value == CharacterFormattingScript.Subscript;
    }
}
