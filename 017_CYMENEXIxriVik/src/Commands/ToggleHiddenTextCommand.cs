/*
 * Toggles hidden text on the characters the command acts on, using the shared bool-property toggle
 * base. GetValue writes the opposite of the current checked state, and CreateModifier always
 * targets the Hidden run property, so a second run undoes the first.
 */
using System.ComponentModel;

namespace CYMENEX.IxriVik.Commands;

public class ToggleHiddenTextCommand : ToggleCharacterFormattingBoolPropertyCommand {
    public ToggleHiddenTextCommand(IRichEditControl control)
        : base(control) {
    }

    [DescriptionAttribute("Gets the ID of the ToggleHiddenTextCommand.")]
    public override RichEditCommandId Id { get { return RichEditCommandId.ToggleHiddenText; } }
    [DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleHiddenTextCommand.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleHiddenText; } }
    [DescriptionAttribute("Gets a string resource identifier of a command description.")]
    public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_ToggleHiddenTextDescription; } }
    [DescriptionAttribute("Gets the name of the resource image corresponding to ToggleHiddenTextCommand.")]
    public override string ImageName { get { return "HiddenText"; } }

    /// <summary>
    /// Example: visible text has Checked = false, so true is written and the text becomes hidden;
    /// hidden text gets false.
    /// </summary>
    protected internal override bool GetValue(CYMENEX.Utils.Commands.ICommandUIState state) {
        return !state.Checked;
    }
    /// <summary>
    /// The UI state is ignored here; the property written is always Hidden.
    /// </summary>
    protected internal override CYMENEX.IxriVik.Model.RunPropertyModifier<bool> CreateModifier(CYMENEX.Utils.Commands.ICommandUIState state) {
        return CYMENEX.IxriVik.Model.RunPropertyModifiers.Hidden;
    }
}
