/*
 * Rejects image URLs whose scheme is not in a fixed allow-list, signalling rejection by throwing
 * rather than by a return value.
 */
using System;
using System.Linq;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class ImageUrlValidator {
        static string[] AllowedURISchemes = {
            "http://",
            "https://",
            "data:image/"
        };

        public static void ValidateImageUrl(string imageUrl) {
                if (!AllowedURISchemes.Any(u => imageUrl.ToLower().StartsWith(u))) {
                    throw new ArgumentException("URI scheme is not supported");
                }
        }
    }
}
