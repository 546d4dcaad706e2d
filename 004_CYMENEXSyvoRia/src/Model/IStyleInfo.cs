/*
 * Table style display options: style name plus row-stripe, column-stripe and last-column flags.
 */
namespace CYMENEX.SyvoRia.Model {
    #region IStyleInfo
    public interface IStyleInfo {
        string StyleName { get;set; }
        bool ShowRowStripes { get; set; }
        bool ShowColumnStripes { get; set; }
        bool ShowLastColumn { get; set; }
    }
    #endregion
}
