using CYMENEX.Data.Utils;
using System;
using System.IO;

namespace CYMENEX.IxriVik.Services {
    public class LinuxHtmlFilePathConverterService : HtmlFilePathConverterServiceBase {
        protected override Uri CreateUri(string baseUriString, string value) {
            Uri result = TryCreateUri(baseUriString, value);
            if (result != null)
                return result;
            return CreateUriCore(value);
        }
        Uri TryCreateUri(string baseUriString, string value) {
            // Only one of the two strings is normalized: the base when present, otherwise the
            // value; an empty base then fails TryCreate and returns null.
            if (!string.IsNullOrEmpty(baseUriString))
                baseUriString = NormalizePath(baseUriString);
            else
                value = NormalizePath(value);
            Uri baseUri;
            if (Uri.TryCreate(baseUriString, UriKind.Absolute, out baseUri))
                return new Uri(baseUri, value);
            return null;
        }
        Uri CreateUriCore(string value) {
            return new Uri(NormalizePath(value), UriKind.RelativeOrAbsolute);
        }
        bool IsDosAbsolutePath(string localPath) {
            if (localPath.Length < 3)
                return false;
            if (localPath[2] != '\\' && localPath[2] != '/')
                return false;
            if (localPath[1] != ':')
                return false;
            char ch = localPath[0];
            // Only ASCII drive letters count, so "1:/x" is rejected.
            return (ch >= 'A' && ch <= 'Z') || ch >= 'a' && ch <= 'z';
        }
        string NormalizePath(string value) {
            if (Path.DirectorySeparatorChar == '/' && IsDosAbsolutePath(value))
                return "file://" + value;
            return value;
        }

        protected override string GetFullPath(string localPath) {
            if (IsDosAbsolutePath(localPath))
                return localPath;
            return Path.GetFullPath(localPath);
        }
    }
}
