/*
 * Kinds of image download error, where None = 0 means there is no error.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public enum DownloadImageErrorType {
        None = 0,
        InvalidImageFormat = 1,
        InvalidImageUrl = 2,
        ImageFileSizeError = 3,
        InternalError = 4,
        AccessIsRestricted = 5,
    }
}
