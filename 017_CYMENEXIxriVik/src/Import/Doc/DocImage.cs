/*
 * Turns one picture descriptor from a Doc import into image objects that a document visitor can
 * consume. DocImageCollection chooses the form: when the shape's tertiary properties mark a
 * horizontal rule it holds a single DocHrImage; otherwise each non-null image becomes a DocImage
 * or DocInlineOleObject, provided the shape qualifies as a legacy inline picture. DocImage reads
 * the image and metafile header at the same index, turns crop fractions into integer rectangles
 * and scales the descriptor size. Each element reports its DocObjectType and dispatches itself to
 * the matching visitor overload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocImage
	public class DocImage : DocImageBase {
		#region Fields
		Size actualSize;
		readonly DocMetafileHeader metafileHeader;
		RelativeRect sourceRect;
		readonly RectangleOffset cropRect;
		#endregion
		/// <summary>
		/// Leaves Image, crop rectangles, size and metafile header at their defaults.
		/// </summary>
		public DocImage(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer)
			: base(objectInfo, propertyContainer) {
		}
		protected internal DocImage(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, PictureDescriptor descriptor, OfficeArtProperties artProperties, int pictureIndex)
			: base(objectInfo, propertyContainer) {
			this.Image = GetImage(descriptor, pictureIndex);
			// sourceRect must be set before the next line, because the crop offsets are built from
			// it.
			this.sourceRect = GetRelativeRect(artProperties);
			this.cropRect = CreateCropRect(sourceRect);
			this.actualSize = GetActualSize(descriptor);
			// The same pictureIndex that selected the image must also be valid in MetafileHeaders.
			this.metafileHeader = GetMetafileHeader(descriptor, pictureIndex);
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.InlineImage; } }
		public Size ActualSize { get { return actualSize; } }
		public DocMetafileHeader MetafileHeader { get { return metafileHeader; } }
		public RelativeRect SourceRect { get { return sourceRect; } }
		public RectangleOffset CropRect { get { return cropRect; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
		protected virtual OfficeImage GetImage(PictureDescriptor descriptor, int pictureIndex) {
			return descriptor.Images[pictureIndex];
		}
		/// <summary>
		/// Each crop fraction is scaled by 100000 and rounded, so 0.25 becomes 25000; Math.Round's
		/// default rounding sends midpoints to the even neighbour.
		/// </summary>
		protected virtual RelativeRect GetRelativeRect(OfficeArtProperties artProperties) {
			return new RelativeRect(
				(int)Math.Round(artProperties.CropFromLeft * 100000d),
				(int)Math.Round(artProperties.CropFromTop * 100000d),
				(int)Math.Round(artProperties.CropFromRight * 100000d),
				(int)Math.Round(artProperties.CropFromBottom * 100000d)
				);
		}
		/// <summary>
		/// Passes the same four values in Bottom, Left, Right, Top order.
		/// </summary>
		RectangleOffset CreateCropRect(RelativeRect relativeRect) {
			return new RectangleOffset(relativeRect.Bottom, relativeRect.Left, relativeRect.Right, relativeRect.Top);
		}
		protected virtual DocMetafileHeader GetMetafileHeader(PictureDescriptor descriptor, int pictureIndex) {
			return descriptor.MetafileHeaders[pictureIndex];
		}
		/// <summary>
		/// Scale factors are per thousand: a width of 2000 with a factor of 500 gives 2000*500/1000
		/// = 1000, truncated.
		/// </summary>
		protected virtual Size GetActualSize(PictureDescriptor descriptor) {
			// A zero or negative product is clamped to 1, so the size is never empty.
			int width = Math.Max(1, MathUtils.MulDivTruncChecked(descriptor.Width, descriptor.HorizontalScaleFactor, 1000));
			int height = Math.Max(1, MathUtils.MulDivTruncChecked(descriptor.Height, descriptor.VerticalScaleFactor, 1000));
			return new Size(width, height);
		}
	}
	#endregion
	#region DocHrImage
	public class DocHrImage : DocImageBase {
		#region Properties
		public OfficeArtTertiaryProperties OfficeArtTertiaryProperties { get; }
		public OfficeArtProperties OfficeArtProperties { get; }
		#endregion
		/// <summary>
		/// Reads the shape container without a null check; the collection only builds this after
		/// ShouldInsertHr has found both that container and its tertiary properties.
		/// </summary>
		public DocHrImage(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, PictureDescriptor descriptor)
			: base(objectInfo, propertyContainer) {
			OfficeArtTertiaryProperties = descriptor.InlineShapeContainer.ShapeContainer.ArtTertiaryProperties;
			OfficeArtProperties = descriptor.InlineShapeContainer.ShapeContainer.ArtProperties;
			// With no images, Image keeps the base class value.
			if (descriptor.Images.Count > 0)
				Image = descriptor.Images[0];
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.HorizontalLineObject; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region DocImageCollection
	public class DocImageCollection : List<DocImageBase>, IDocObject {
		#region Fields
		readonly int position;
		readonly DocPropertyContainer propertyContainer;
		#endregion
		public DocImageCollection(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, PictureDescriptor descriptor, OfficeArtProperties artProperties, bool isShapeField, bool isOleObject) {
			position = objectInfo.Position;
			this.propertyContainer = propertyContainer;
			// A horizontal rule replaces every image in the descriptor with a single element.
			if (ShouldInsertHr(descriptor)) {
				Add(new DocHrImage(objectInfo, propertyContainer, descriptor));
			} else {
				for (int i = 0; i < descriptor.Images.Count; ++i) {
					if (descriptor.Images[i] == null)
						continue;
					// This test does not depend on i, so it gives the same answer for every image.
					if (!ShouldAddAsLegacyInlinePicture(artProperties, descriptor, isShapeField))
						continue;
					if (isOleObject)
						Add(new DocInlineOleObject(objectInfo, propertyContainer, descriptor, artProperties));
					else
						Add(new DocImage(objectInfo, propertyContainer, descriptor, artProperties, i));
				}
			}
		}
		/// <summary>
		/// Both UseHorizRule and HorizRule must be true; a missing container or missing tertiary
		/// properties means no rule.
		/// </summary>
		bool ShouldInsertHr(PictureDescriptor descriptor) {
			OfficeArtShapeContainer shapeContainer = GetShapeContainer(descriptor);
			if (shapeContainer == null)
				return false;
			OfficeArtTertiaryProperties properties = shapeContainer.ArtTertiaryProperties;
			if (properties == null)
				return false;
			if (!properties.UseHorizRule)
				return false;
			if (!properties.HorizRule)
				return false;
			return true;
		}
		OfficeArtShapeContainer GetShapeContainer(PictureDescriptor descriptor) {
			return descriptor.InlineShapeContainer?.ShapeContainer;
		}
		bool ShouldAddAsLegacyInlinePicture(OfficeArtProperties artProperties, PictureDescriptor descriptor, bool isShapeField) {
			// Without a shape container the picture counts as legacy inline; otherwise the shared
			// classification in DocDrawingObjectBase decides.
			OfficeArtShapeContainer shapeContainer = GetShapeContainer(descriptor);
			if (shapeContainer == null)
				return true;
			return DocDrawingObjectBase.GetInlinePictureType(artProperties, shapeContainer.ShapeRecord, isShapeField) == InlinePictureType.LegacyInline;
		}
		public DocObjectType DocObjectType { get { return DocObjectType.ImageCollection; } }
		public DocPropertyContainer PropertyContainer { get { return propertyContainer; } }
		public int Position { get { return position; } }
		/// <summary>
		/// The collection reports a length of 1 whatever the number of items it holds.
		/// </summary>
		public int Length { get { return 1; } }
		public void Accept(IDocObjectVisitor visitor) {
		}
	}
	#endregion
}
