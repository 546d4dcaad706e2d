/*
 * Inserts a picture through the InsertPicture command. The command optionally holds an image
 * stream given at construction and exposes the picture path request parameter.
 */
using System.IO;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;
using System.Web;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class InsertPictureWebCommand : StandardCommandExecuteImplementationBase {
		public const string PicturePathParamName = "PicturePath";
		Stream imageStream;
		/// <summary>
		/// Stays null when the single-argument constructor is used. It can be set only through a
		/// constructor.
		/// </summary>
		public Stream ImageStream {
			get { return imageStream; }
			private set { imageStream = value; }
		}
		public InsertPictureWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		public InsertPictureWebCommand(WebSpreadsheetCommandContext context, Stream fileStream)
			: base(context) {
			// The stream is stored as given and is not read or disposed here.
			ImageStream = fileStream;
		}
		protected string PicturePath {
			// A missing parameter yields an empty string, never null.
			get { return RequestParams[PicturePathParamName] ?? string.Empty; }
		}
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return InnerControl.CreateCommand(SpreadsheetCommandId.InsertPicture);
		}
	}
}
