/*
 * Base for shape collections, supplying helpers that build OLE object content and prepare new
 * drawing objects. It picks a ProgID from a file extension, and assigns each new drawing object an
 * id and a generated name from the derived collection's document model.
 */
using System;
using System.IO;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	public abstract class NativeShapeCollectionBase  {
		protected abstract DocumentModel DocumentModel { get; }
		protected EmbeddedOleObjectContent CreateEmbeddedOleObjectContent(Stream stream) {
			return new EmbeddedOleObjectContent(String.Empty, stream, true);
		}
		protected ExternalOleObjectContent CreateExternalOleObjectContent(String fileName) {
			return new ExternalOleObjectContent(fileName);
		}
		/// <summary>
		/// Matching is on the exact extension string including its dot, so an upper-case extension
		/// such as ".DOCX" or an unlisted one such as ".txt" falls to "Package".
		/// </summary>
		protected string DetectProgId(string fileName) {
			string extension = Path.GetExtension(fileName);
			switch (extension) {
				case ".docx":
					return "Word.Document.12";
				case ".doc":
					return "Word.Document.8";
				case ".docm":
					return "Word.DocumentMacroEnabled.12";
				case ".xlsx":
					return "Excel.Sheet.12";
				case ".xls":
					return "Excel.Sheet.8";
				case ".xlsb":
					return "Excel.SheetBinaryMacroEnabled.12";
				case ".xlsm":
					return "Excel.SheetMacroEnabled.12";
				case ".pptx":
					return "PowerPoint.Show.12";
				case ".ppt":
					return "PowerPoint.Show.8";
				case ".pptm":
					return "PowerPoint.ShowMacroEnabled.12";
				case ".vsdx":
					return "Visio.Drawing.15";
				case ".vsd":
					return "Visio.Drawing.11";
				case ".vsdm":
					return "Visio.DrawingMacroEnabled.15";
				case ".sldx":
					return "PowerPoint.Slide.12";
				case ".sldm":
					return "PowerPoint.SlideMacroEnabled.12";
				default:
					return "Package";
			}
		}
		/// <summary>
		/// The next id from the document's drawing-object id manager is used both as the object's
		/// id and as input to its generated name.
		/// </summary>
		protected void ConfigureDrawingObject<T>(T drawingObject) where T : IDrawingObject {
			int id = DocumentModel.DrawingObjectIdManager.GetId();
			drawingObject.NonVisualDrawingProperties.Id = id;
			drawingObject.NonVisualDrawingProperties.Name = DrawingObjectNameGenerator.Generate(drawingObject, id);
		}
	}
}
