/*
 * Differential format extended with a stripe size.
 */
namespace CYMENEX.SyvoRia.Model {
    #region ITableStyleElementFormat
    public interface ITableStyleElementFormat : IDifferentialFormat {
        int StripeSize { get; set; }
    }
    #endregion
}
