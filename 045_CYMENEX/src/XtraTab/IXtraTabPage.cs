using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.XtraTab.Registrator;
using CYMENEX.XtraTab.ViewInfo;
using CYMENEX.Utils;

namespace CYMENEX.XtraTab {
/// <summary>
/// IXtraTabPage interface
/// </summary>
    public interface IXtraTabPage {
        /// <summary>
        /// Get the parent control
        /// </summary>
        IXtraTab TabControl { get; }
        /// <summary>
        /// Invalidate tab header visually
        /// </summary>
        void Invalidate();
        /// <summary>
        /// Get image
        /// </summary>
        Image Image { get; }
        /// <summary>
        /// Get Image index
        /// </summary>
        int ImageIndex { get; }
        /// <summary>
        /// Get Page image padding
        /// </summary>
        System.Windows.Forms.Padding ImagePadding { get; }
        /// <summary>
        /// Get tabPage width or -1 if it hasn't been defined
        /// </summary>
        int TabPageWidth { get; }
        /// <summary>
        /// Get page title
        /// </summary>
        string Text { get; }
        /// <summary>
        /// Get shortcut tooltip
        /// </summary>
        string Tooltip { get; }
        /// <summary>
        /// Get shortcut tooltip title
        /// </summary>
        string TooltipTitle { get; }
        /// <summary>
        /// Get ToolTipIcon
        /// </summary>
        ToolTipIconType TooltipIconType { get; }
        /// <summary>
        /// Get SuperTip
        /// </summary>
        SuperToolTip SuperTip { get; }
        /// <summary>
        /// Get Page enabled
        /// </summary>
        bool PageEnabled { get; }
        /// <summary>
        /// Get page visible
        /// </summary>
        bool PageVisible { get; }
        /// <summary>
        /// Appearance
        /// </summary>
        PageAppearance Appearance { get; }
        /// <summary>
        /// Show close header button who has rights to close page
        /// </summary>
        DefaultBoolean ShowCloseButton { get; }
		/// <summary>
		/// Allow action skinning (skinning crap items) for tab page header images
		/// </summary>
		DefaultBoolean AllowGlyphSkinning { get; }
    }

    /// <summary>
    /// Extra page settings; Pinned is settable, and UsePinnedTab indicates whether pinning applies.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IXtraTabPageExt : IXtraTabPage {
        /// <summary>
        /// Overrides how hotkey prefixes in the header text are handled.
        /// </summary>
        System.Drawing.Text.HotkeyPrefix HotkeyPrefixOverride { get; }
        int MaxTabPageWidth { get; }
        bool Pinned { get; set; }
        bool UsePinnedTab { get; }
        DefaultBoolean ShowPinButton { get; }
    }
}
