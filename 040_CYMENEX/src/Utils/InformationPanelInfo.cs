/*
 * Holds fixed settings for one information panel: its view style, caption, description and whether
 * showing and hiding are animated. The values are set once in the constructor and exposed
 * read-only.
 */
namespace CYMENEX.Utils {
    [System.Diagnostics.DebuggerDisplay("InformationPanelInfo(ViewStyle={ViewStyle})")]
    public class InformationPanelInfo {
        readonly InformationPanelViewStyle viewStyle;
        readonly string caption;
        readonly string description;
        readonly bool allowAnimation;

        public InformationPanelInfo(InformationPanelViewStyle viewStyle, string caption, string description, bool allowAnimation) {
            this.viewStyle = viewStyle;
            this.caption = caption;
            this.description = description;
            this.allowAnimation = allowAnimation;
        }

        public InformationPanelViewStyle ViewStyle => viewStyle;
        public string Caption => caption;
        public string Description => description;

        /// <summary>
        /// The controller reads this flag both when it shows the panel and when it closes it.
        /// </summary>
        public bool AllowAnimation => allowAnimation;
    }
}
