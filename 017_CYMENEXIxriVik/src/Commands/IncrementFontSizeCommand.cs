/*
 * Defines a character-formatting command for raising the font size, with its work done by the
 * RunPropertyModifiers.IncrementFontSize modifier. The class gives the base class its command ID,
 * caption and description string IDs and image name, then returns that shared modifier from
 * CreateModifier.
 */
namespace CYMENEX.IxriVik.Commands {
    using System.ComponentModel;
    using CYMENEX.Utils.Commands;
    using CYMENEX.IxriVik.Localization;
    using CYMENEX.IxriVik.Model;
    #region IncrementFontSizeCommand
    public class IncrementFontSizeCommand : ChangeCharacterFormattingCommandBase<int> {
        public IncrementFontSizeCommand(IRichEditControl control)
            : base(control) {
        }
        #region Properties
        [Description("Gets the ID of the IncrementFontSizeCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.IncrementFontSize; } }
        [Description("Gets a string resource identifier of a menu caption corresponding to IncrementFontSizeCommand.")]
        public override IxriVikStringId MenuCaptionStringId {
            get { return IxriVikStringId.MenuCmd_IncrementFontSize; }
        }
        [Description("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId {
            get { return IxriVikStringId.MenuCmd_IncrementFontSizeDescription; }
        }
        [Description("Gets the name of the resource image corresponding to IncrementFontSizeCommand.")]
        public override string ImageName { get { return "FontSizeIncrease"; } }
        #endregion
        /// <summary>
        /// Returns a fixed 0 whatever the UI state holds, so the value comes from no selection or
        /// font data.
        /// </summary>
        protected internal override int GetValue(ICommandUIState state) {
            return 0;
        }
        /// <summary>
        /// Hands back the single shared IncrementFontSize modifier on every call, not a new
        /// instance built from the state.
        /// </summary>
        protected internal override CYMENEX.IxriVik.Model.RunPropertyModifier<int> CreateModifier(ICommandUIState state) {
            return RunPropertyModifiers.IncrementFontSize;
        }
    }
    #endregion
}
