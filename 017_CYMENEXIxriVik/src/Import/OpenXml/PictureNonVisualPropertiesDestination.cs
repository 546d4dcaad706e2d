/*
 * Handles the non-visual part of a picture by routing its two children to destinations that write
 * straight into the given ModelPicture. cNvPr fills its NonVisualDrawingProperties, and cNvPicPr
 * fills its PictureProperties. No attributes of this element are read and nothing is buffered, so
 * the picture must already exist when this destination is created.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region PictureNonVisualPropertiesDestination
	public class PictureNonVisualPropertiesDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly IxriVik.Model.ModelPicture modelPicture;
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("cNvPr", new ElementHandler(OnNonVisualDrawingProperties));
			result.Add("cNvPicPr", new ElementHandler(OnNonVisualPicturesProperties));
			return result;
		}
		public PictureNonVisualPropertiesDestination(WordProcessingMLBaseImporter importer, IxriVik.Model.ModelPicture modelPicture)
			: base(importer) {
			// Rejects a null picture at construction because both handlers dereference it through
			// ModelPicture.
			Guard.ArgumentNotNull(modelPicture, "nonVisualPictureProperties");
			this.modelPicture = modelPicture;
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected IxriVik.Model.ModelPicture ModelPicture { get { return modelPicture; } }
		#endregion
		/// <summary>
		/// Lets the static handlers find this instance, which is assumed to be on top of the
		/// importer's destination stack while its children are dispatched.
		/// </summary>
		static PictureNonVisualPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (PictureNonVisualPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnNonVisualDrawingProperties(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingNonVisualPropertiesDestination(importer, GetThis(importer).ModelPicture.NonVisualDrawingProperties);
		}
		static Destination OnNonVisualPicturesProperties(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new NonVisualPicturePropertiesDestination(importer, GetThis(importer).ModelPicture.PictureProperties);
		}
	}
	#endregion
}
