/*
 * Serves a picture from the active sheet as PNG bytes. The drawing object id comes from the
 * request. Execution does nothing, and GetResult does the lookup and conversion.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.Web.Office.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class GetPictureContentCommand : CustomCommandExecuteImplementationBase {
		protected const string ImageParamName = "did";
		public GetPictureContentCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected int ImageCacheId {
			// int.Parse throws if the "did" parameter is missing or is not an integer.
			get { return int.Parse(RequestParams[ImageParamName]); }
		}
		protected override void CustomExecuteImplementation() {
		}
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			BinaryDocumentHandlerResponse result = new BinaryDocumentHandlerResponse();
			// The lookup covers only the active sheet. A drawing object that is not a Picture
			// gives null through the as cast.
			Picture picture = Model.ActiveSheet.DrawingObjects.GetDrawingObjectById(ImageCacheId) as Picture;
			if(picture != null) {
				CYMENEX.Office.Utils.OfficeImage image = picture.Image;
				if(image != null) {	
					result.BinaryBuffer = image.GetImageBytes(CYMENEX.Office.Utils.OfficeImageFormat.Png);
					result.ContentType = "image/png";
				}
			}			
			// When the picture or its image is missing, the response is returned with no buffer or
			// content type set.
			return result;
		}
	}
}
