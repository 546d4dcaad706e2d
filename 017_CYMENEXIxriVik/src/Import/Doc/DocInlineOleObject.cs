/*
 * Represents an inline OLE object as an image that tolerates missing picture data. Each override
 * checks for a null descriptor or null properties (and, for the image and metafile header, an
 * empty image list) before deferring to DocImage, returning null, an empty rectangle or a 1×1 size
 * otherwise. The base is always given picture index 0. Id, Type, IsActiveX and Locked are filled
 * in by the caller; DocOleObject reads them to build embedded content.
 */
using System.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocInlineOleObject
	public class DocInlineOleObject : DocImage {
		public DocInlineOleObject(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, PictureDescriptor descriptor, OfficeArtProperties artProperties)
			: base(objectInfo, propertyContainer, descriptor, artProperties, 0) {
		}
		#region Properties
		/// <summary>
		/// Passed by DocOleObject, together with Type, Locked and IsActiveX, to
		/// BinaryObjectImportHelper.CreateEmbeddedObjectContent.
		/// </summary>
		public string Id { get; set; }
		public string Type { get; set; }
		public bool IsActiveX { get; set; }
		public bool Locked { get; set; }
		#endregion
		#region Overrides of DocObjectBase
		public override DocObjectType DocObjectType { get { return DocObjectType.InlineOleObject; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
		#endregion
		protected override OfficeImage GetImage(PictureDescriptor descriptor, int pictureIndex) {
			if (descriptor == null)
				return null;
			else if (descriptor.Images.Count == 0)
				return null;
			else
				return base.GetImage(descriptor, pictureIndex);
		}
		protected override RelativeRect GetRelativeRect(OfficeArtProperties artProperties) {
			if (artProperties == null)
				return RelativeRect.Empty;
			else
				return base.GetRelativeRect(artProperties);
		}
		protected override DocMetafileHeader GetMetafileHeader(PictureDescriptor descriptor, int pictureIndex) {
			if (descriptor == null)
				return null;
			else if (descriptor.Images.Count == 0)
				return null;
			else
				return base.GetMetafileHeader(descriptor, pictureIndex);
		}
		/// <summary>
		/// Only a null descriptor gets the 1×1 size; a descriptor with an empty image list still
		/// goes to the base.
		/// </summary>
		protected override Size GetActualSize(PictureDescriptor descriptor) {
			if (descriptor == null)
				return new Size(1, 1);
			else
				return base.GetActualSize(descriptor);
		}
	}
	#endregion
}
