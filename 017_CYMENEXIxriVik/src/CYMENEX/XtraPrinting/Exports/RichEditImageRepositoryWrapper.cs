/*
 * Adapts an IHtmlImageRepository to the IOfficeImageRepository interface by converting each office
 * image's native image before asking the wrapped repository for its source string.
 */
using System;
using CYMENEX.Office.Export.Html;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting.Export.Web;
using CYMENEX.XtraPrinting.Native;

namespace CYMENEX.XtraPrinting.Exports {
    public class RichEditImageRepositoryWrapper : IOfficeImageRepository, IDisposable {
        readonly IHtmlImageRepository repository;

        public RichEditImageRepositoryWrapper(IHtmlImageRepository repository) {
            Guard.ArgumentNotNull(repository, "repository");
            this.repository = repository;
        }

        #region IOfficeImageRepository Members
        /// <summary>
        /// The autoDisposeImage flag is passed through unchanged, so the wrapped repository decides
        /// the converted image's lifetime.
        /// </summary>
        public string GetImageSource(OfficeImage img, bool autoDisposeImage) {
            return repository.GetImageSource(ImageHelper.ToDXImage(img.NativeImage), autoDisposeImage);
        }
        #endregion

        #region IDisposable Members
        public void Dispose() {
        }
        #endregion
    }
}
