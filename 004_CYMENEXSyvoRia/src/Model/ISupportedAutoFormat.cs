/*
 * Auto-format settings: six flags choosing which format categories apply, and a numeric
 * auto-format id.
 */
namespace CYMENEX.SyvoRia.Model {
    #region ISupportedAutoFormat
    public interface ISupportedAutoFormat {
        bool ApplyAlignmentFormats { get; set; }
        bool ApplyBorderFormats { get; set; }
        bool ApplyFontFormats { get; set; }
        bool ApplyNumberFormats { get; set; }
        bool ApplyPatternFormats { get; set; }
        bool ApplyWidthHeightFormats { get; set; }
        /// <summary>
        /// The id is a plain int, so the interface itself places no range on it.
        /// </summary>
        int AutoFormatId { get; set; }
    }
    #endregion
}
