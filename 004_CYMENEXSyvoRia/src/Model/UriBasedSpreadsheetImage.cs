/*
 * Notifies a picture when an image loaded from a URI arrives, then reports an added drawing to the
 * document model. When the picture still has the 420 default for both width and height, it is
 * resized to the image's normalized twip size. This resize runs under an empty history and is not
 * recorded.
 */
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model {
    public class UriBasedSpreadsheetImage : UriBasedOfficeImage {
        public UriBasedSpreadsheetImage(string uri, DocumentModel documentModel)
            : base(uri, 0, 0, documentModel, true, false) {
        }

        /// <summary>
        /// This is used on the first load only, because it is set to null afterwards.
        /// </summary>
        public ISupportsInvalidate InvalidateTarget { get; set; }

        protected override void RaiseLoaded() {
            base.RaiseLoaded();
            DocumentModel documentModel = (DocumentModel)DocumentModel;
            if (InvalidateTarget != null) {
                InvalidateTarget.Invalidate();
                Picture picture = InvalidateTarget as Picture;
                float defaultValue = 420f;
                if(picture != null) {
                    if(picture.Width == defaultValue && picture.Height == defaultValue) {
                        // Swapping in EmptyHistory keeps the resize out of history, and the
                        // previous history is put back before the frame is disposed.
                        using(EmptyHistory frame = new EmptyHistory(documentModel)) {
                            DocumentHistory prevFrame = documentModel.ReplaceHistory(frame);
                            SizeF size = Worksheet.NormalizePictureSize(SizeInTwips);
                            picture.SetIndependentWidth(size.Width);
                            picture.SetIndependentHeight(size.Height);
                            documentModel.ReplaceHistory(prevFrame);
                        }
                    }
                }
                InvalidateTarget = null;
            }
            // While updates are locked the change goes through ApplyChanges; otherwise its actions
            // are calculated and applied at once.
            if (documentModel.IsUpdateLocked)
                documentModel.ApplyChanges(DocumentModelChangeType.DrawingAdded);
            else
                documentModel.InnerApplyChanges(DocumentModelChangeActionsCalculator.CalculateChangeActions(DocumentModelChangeType.DrawingAdded));
        }
    }
}
