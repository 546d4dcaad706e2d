/*
 * Holds a font file name, checked by Guard.ArgumentIsNotNullOrEmpty when constructed.
 * AddToProvider passes the name unchanged to the provider's AddFontSource.
 */
using CYMENEX.Utils;

namespace CYMENEX.Drawing.Internal.Fonts {
    class FileFontSource : IFontSource {
        readonly string fileName;
        public FileFontSource(string fileName) {
            Guard.ArgumentIsNotNullOrEmpty(fileName, "fileName");
            this.fileName = fileName;
        }
        public void AddToProvider(IFontProvider fontProvider) {
            fontProvider.AddFontSource(fileName);
        }
    }
}
