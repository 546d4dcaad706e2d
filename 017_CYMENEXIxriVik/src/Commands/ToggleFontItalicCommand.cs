/*
 * Toggles italic on the characters the command acts on, through the shared bool-property toggle
 * base. The base supplies the current checked state, GetValue inverts it to get the value to
 * write, and CreateModifier always names the FontItalic run property.
 */
using System.ComponentModel;

namespace CYMENEX.IxriVik.Commands;

public class ToggleFontItalicCommand : ToggleCharacterFormattingBoolPropertyCommand {
    public ToggleFontItalicCommand(IRichEditControl control)
        : base(control) {
    }

    [DescriptionAttribute("Gets the ID of the ToggleFontItalicCommand.")]
    public override RichEditCommandId Id { get { return RichEditCommandId.ToggleFontItalic; } }
    [DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleFontItalicCommand.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleFontItalic; } }
    [DescriptionAttribute("Gets a string resource identifier of a command description.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleFontItalicDescription; } }
    [DescriptionAttribute("Gets the name of the resource image corresponding to ToggleFontItalicCommand.")]
    public override string ImageName { get { return "Italic"; } }

    /// <summary>
    /// Inverts the checked state: when the text is already italic (Checked = true), false is
    /// written and italic is removed; otherwise true is written.
    /// </summary>
    protected internal override bool GetValue(CYMENEX.Utils.Commands.ICommandUIState state) {
        return !state.Checked;
    }
    /// <summary>
    /// The same modifier is returned whatever the UI state, so only the value from GetValue changes
    /// between calls.
    /// </summary>
    protected internal override CYMENEX.IxriVik.Model.RunPropertyModifier<bool> CreateModifier(CYMENEX.Utils.Commands.ICommandUIState state) {
        return CYMENEX.IxriVik.Model.RunPropertyModifiers.FontItalic;
    }
}
