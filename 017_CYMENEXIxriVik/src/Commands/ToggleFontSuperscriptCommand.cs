/*
 * Toggles superscript through the generic character-formatting toggle base, using the same Script
 * run property as the subscript command. GetValue writes Normal when the command is checked and
 * Superscript when it is not. IsCheckedValue counts only Superscript as checked, so text in
 * subscript reads as unchecked and is switched to superscript.
 */
using System.ComponentModel;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Commands;

public class ToggleFontSuperscriptCommand : ToggleChangeCharacterFormattingCommandBase<CharacterFormattingScript> {
    public ToggleFontSuperscriptCommand(IRichEditControl control)
        : base(control) {
    }

    [DescriptionAttribute("Gets the ID of the ToggleFontSuperscriptCommand.")]
    public override RichEditCommandId Id { get { return RichEditCommandId.ToggleFontSuperscript; } }
    [DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleFontSuperscriptCommand.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_FontSuperscript; } }
    [DescriptionAttribute("Gets a string resource identifier of a command description.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_FontSuperscriptDescription; } }
    [DescriptionAttribute("Gets the name of the resource image corresponding to ToggleFontSuperscriptCommand.")]
    public override string ImageName { get { return "Superscript"; } }

    /// <summary>
    /// Example: plain text has Checked = false, so Superscript is written; running the command
    /// again on that text writes Normal.
    /// </summary>
    protected internal override CharacterFormattingScript GetValue(CYMENEX.Utils.Commands.ICommandUIState state) {
        if (state.Checked) return CharacterFormattingScript.Normal;
        else return CharacterFormattingScript.Superscript;
    }
    /// <summary>
    /// The Script property holds one value, so writing Superscript replaces any Subscript on the
    /// same text.
    /// </summary>
    protected internal override CYMENEX.IxriVik.Model.RunPropertyModifier<CharacterFormattingScript> CreateModifier(CYMENEX.Utils.Commands.ICommandUIState state) {
        return CYMENEX.IxriVik.Model.RunPropertyModifiers.Script;
    }
    /// <summary>
    /// Subscript text returns false here, so it is not reported as superscript.
    /// </summary>
    protected internal override bool IsCheckedValue(CharacterFormattingScript value) {
        return value == CharacterFormattingScript.Superscript;
    }
}
