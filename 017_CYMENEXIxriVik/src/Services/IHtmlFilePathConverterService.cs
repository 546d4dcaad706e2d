/*
 * Resolves a value against a base URI string into an absolute URI string.
 */
namespace CYMENEX.IxriVik.Services {
    #region IHtmlFilePathConverterService
    public interface IHtmlFilePathConverterService {
        string GetAbsoluteUri(string baseUriString, string value);
    }
    #endregion
}
