/*
 * Inserts a picture into the spreadsheet from either an uploaded file or an image URL.
 * CreateCommandState picks the source: an uploaded file takes priority, and otherwise the
 * PictureUrl request parameter is validated and downloaded. In both cases the stream and a file
 * name are passed in InsertPictureCommandParameters to the InsertPicture command.
 * OnAfterCommandExecuted then closes the upload stream.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Net.Cache;
using Microsoft.AspNetCore.Http;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Native;
using CYMENEX.ImageProcessing;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Model;
using CYMENEX.Web.ASPxSpreadsheet.Internal.OpenXmlImportHelpers;
using CYMENEX.Web.ASPxSpreadsheet.Services;
using CYMENEX.Web.Internal;
using CYMENEX.Web.Native;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using ImageFormat = CYMENEX.SyvoRia.Model.ImageFormat;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal.Commands
{
    public class InsertPictureNCWebCommand : StandardCommandExecuteImplementationBase
    {
        public const string PictureUrlParamName = "PictureUrl";


        public InsertPictureNCWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        /// <summary>
        /// A missing parameter reads as an empty string, so the validator receives "" rather than
        /// null.
        /// </summary>
        protected string PictureUrl { get { return this.RequestParams[PictureUrlParamName] ?? string.Empty; } }
        /// <summary>
        /// The request collection must be a SpreadsheetNameValueCollection for this cast to
        /// succeed; the property is null when no file was sent.
        /// </summary>
        protected IFormFile File { get { return ((DocumentRequestHelper.SpreadsheetNameValueCollection)RequestParams).File ?? null; } }
        /// <summary>
        /// Set only on the upload path and kept so the stream can be closed after the command has
        /// run.
        /// </summary>
        protected Stream FileStream { get; set; }

        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand)
        {
            DefaultValueBasedCommandUIState<InsertPictureCommandParameters> state = new DefaultValueBasedCommandUIState<InsertPictureCommandParameters>();
            state.Value = File == null ? CreateCommandParamsFromImageUrl() : CreateCommandParamsFromFile();
            return state;
        }
        protected InsertPictureCommandParameters CreateCommandParamsFromFile()
        {
            FileStream = File.OpenReadStream();
            return new InsertPictureCommandParameters()
            {
                Stream = FileStream,
                FileName = File.FileName
            };
        }
        protected InsertPictureCommandParameters CreateCommandParamsFromImageUrl()
        {
            // The URL is validated before any download starts.
            ImageUrlValidator.ValidateImageUrl(this.PictureUrl);
            SpreadsheetDownloadHelperBase spreadsheetDownloadHelper = new SpreadsheetDownloadHelperBase();
            // A downloaded image always gets the file name "tmp.png", whatever the URL points to.
            return new InsertPictureCommandParameters()
            {
                Stream = spreadsheetDownloadHelper.GetImageStreamFromUrl(this.PictureUrl),
                FileName = "tmp.png"
            };
        }
        protected override void OnAfterCommandExecuted()
        {
            // On the URL path FileStream stays null, so this call does nothing there.
            FileStream?.Close();
        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand()
        {
            return InnerControl.CreateCommand(SpreadsheetCommandId.InsertPicture);
        }
    }
}
