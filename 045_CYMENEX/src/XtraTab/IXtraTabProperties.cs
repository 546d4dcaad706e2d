using CYMENEX.XtraTab.ViewInfo;
using System.Windows.Forms;
using CYMENEX.XtraTab.Buttons;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils;

namespace CYMENEX.XtraTab {
	/// <summary>
	/// xtraControl properties interface
	/// </summary>
	public interface IXtraTabProperties {
        /// <summary>
        /// Allow HotTrack
        /// </summary>
        DefaultBoolean AllowHotTrack { get; }
        /// <summary>
        /// Show Tab Header
        /// </summary>
        DefaultBoolean ShowTabHeader { get; }
        /// <summary>
        /// Show tooltips
        /// </summary>
        DefaultBoolean ShowToolTips { get; }
        /// <summary>
        /// Multi line header?
        /// </summary>
        DefaultBoolean MultiLine { get; }
		/// <summary>
        /// Header autofill (only for MultiLine)
		/// </summary>
        DefaultBoolean HeaderAutoFill { get; }
        /// <summary>
        /// Show page header focus (header buttons too)
        /// </summary>
        DefaultBoolean ShowHeaderFocus { get; }
		/// <summary>
		/// Page image position
		/// </summary>
		TabPageImagePosition PageImagePosition { get; }
		/// <summary>
		/// Control appearance
		/// </summary>
		AppearanceObject Appearance { get; }
		/// <summary>
		/// Page appearance
		/// </summary>
		PageAppearance AppearancePage { get; }
		/// <summary>
		/// Get TabControl border style
		/// </summary>
		BorderStyles BorderStyle { get; }
		/// <summary>
		/// Get client border style
		/// </summary>
		BorderStyles BorderStylePage { get; }
		/// <summary>
		/// Page header buttons show mode
		/// </summary>
		TabButtonShowMode HeaderButtonsShowMode { get; }
		/// <summary>
		/// Page header buttons
		/// </summary>
		TabButtons HeaderButtons { get; }
		/// <summary>
		/// Page header width
		/// </summary>
		int TabPageWidth { get; }
        /// <summary>
        /// Close header button show mode
        /// </summary>
        ClosePageButtonShowMode ClosePageButtonShowMode { get; }
        /// <summary>
        /// Allow action skinning (skinning crap items) for tab pages header images
        /// </summary>
        DefaultBoolean AllowGlyphSkinning { get; }
        /// <summary>
        /// Where pin buttons appear in page headers.
        /// </summary>
        PinPageButtonShowMode PinPageButtonShowMode { get; }
    }

	/// <summary>
	/// Extra xtraControl properties interface
	/// </summary>
	public interface IXtraTabPropertiesEx {
		/// <summary>
		/// Custom HeaderButtons collection
		/// </summary>
		CustomHeaderButtonCollection CustomHeaderButtons { get; }
		/// <summary>
		/// FireMiddleClick mode
		/// </summary>
		TabMiddleClickFiringMode TabMiddleClickFiringMode { get; }
		/// <summary>
		/// Allow supporting html draw
		/// </summary>
		bool AllowHtmlDraw { get; }
	}
}
