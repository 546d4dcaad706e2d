/*
 * Sorts one imported binary drawing shape into a concrete document object, and gives those objects
 * shared accessors and enum conversions. The static Create factory reads the shape record,
 * properties and blip of a DocDrawingObjectSource. From them it returns a watermark, OLE object,
 * canvas, group, picture, connector or plain shape, or null to skip the shape. Each instance keeps
 * its source and reads the shape record, properties and anchors through it. Subclasses supply the
 * drawing object type, creation and insertion, and visitors reach the object through AcceptCore.
 */
#region Using Directives

using System;

using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.DocumentFormat.DocumenModel;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Graphic;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.API.Word;

#endregion


namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocDrawingObjectBase : DocObjectBase {
		readonly DocDrawingObjectSource docDrawingObjectDataSource;
		readonly bool isShapeField;

        /// <summary>
        /// Holds shape type codes 0 and 120, the only codes for which ShapeLayoutInCellByDefault
        /// reports false; every other code lays out in cell by default. Each instance fills its own
        /// set in the constructor.
        /// </summary>
        readonly HashSet<int> shapeLayoutInCellByDefaultExceptions;
        public abstract DrawingObjectType DrawingObjectType { get; }
        public abstract IDrawingObject CreateDrawingObject(CYMENEX.IxriVik.Model.PieceTable pieceTable, IList<IDrawingObject> location, DocContentBuilder contentBuilder);
        public abstract IList<IDrawingObject> Insert(CYMENEX.IxriVik.Model.PieceTable pieceTable, InputPosition inputPosition, List<DrawingObjectRun> drawingObjectRunsWithDuplicatedId, DocContentBuilder contentBuilder);

        /// <summary>
        /// When several checks could match, their order decides the result: watermark before OLE,
        /// OLE before group, group before picture, picture before connector, and anything left
        /// becomes a plain DocShape. It returns null when the source, its shape record or its
        /// properties are missing, so callers must handle a null result.
        /// </summary>
        public static DocDrawingObjectBase Create(DocDrawingObjectSource source, BlipsWithProperties blipsWithProperties, DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, bool isShapeField) {
            if (source == null || source.OfficeArtShapeRecord == null || source.OfficeArtProperties == null)
                return null;
            // A watermark needs both shape type code 136 and a shape name starting with the
            // ordinal prefix. A null name makes the null-conditional yield null, which ?? turns
            // into false, so that shape falls through to the later checks.
            if (source.OfficeArtShapeRecord.HaveShapeType && source.OfficeArtShapeRecord.HeaderInstanceInfo == 136)
                if(source.OfficeArtProperties.ShapeName?.StartsWith("PowerPlusWaterMarkObject", StringComparison.Ordinal) ?? false)
                    return new DocWatermark(objectInfo, propertyContainer, source, isShapeField);

            if (source.OfficeArtShapeRecord.IsOleShape)
                return new DocOleObject(objectInfo, propertyContainer, source);
            // Only group shapes receive blipsWithProperties. A canvas must be a top-level group,
            // so a child group flagged as a canvas still becomes a plain DocGroup.
            if (source.OfficeArtShapeRecord.IsGroup) {
                if (source.OfficeArtTertiaryProperties.IsCanvas && !source.OfficeArtShapeRecord.IsChild)
                    return new DocCanvas(objectInfo, propertyContainer, blipsWithProperties, source, isShapeField);
                else
                    return new DocGroup(objectInfo, propertyContainer, blipsWithProperties, source, isShapeField);
            }
            if (source.Blip != null) {
                // A top-level picture field with no rotation and no flips counts as legacy inline
                // and yields null here. Child pictures and non-field pictures always become a
                // DocPicture.
                if (isShapeField && !source.OfficeArtShapeRecord.IsChild && GetInlinePictureType(source.OfficeArtProperties, source.OfficeArtShapeRecord, isShapeField) == InlinePictureType.LegacyInline)
                    return null;
                return new DocPicture(objectInfo, propertyContainer, source, isShapeField);
            }
            if (source.IsConnector)
                return new DocConnector(objectInfo, propertyContainer, source, source.ConnectionRule, isShapeField);
            return new DocShape(objectInfo, propertyContainer, source, isShapeField);
        }
        /// <summary>
        /// A non-field shape always reports LegacyInline, and a field shape is Inline only when
        /// rotated or flipped. For example, Rotation 0 with FlipH set gives Inline, while Rotation
        /// 0 with no flips gives LegacyInline. Rotation is compared exactly with 0.0f, so any
        /// nonzero float counts as rotated.
        /// </summary>
        public static InlinePictureType GetInlinePictureType(OfficeArtProperties artProperties, OfficeArtShapeRecord shapeRecord, bool isShapeField) {
            if (!isShapeField)
                return InlinePictureType.LegacyInline;
            if (artProperties.Rotation == 0.0f && !shapeRecord.FlipH && !shapeRecord.FlipV)
                return InlinePictureType.LegacyInline;
            return InlinePictureType.Inline;
        } 
		protected DocDrawingObjectBase(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocDrawingObjectSource docDrawingObjectDataSource, bool isShapeField) 
			: base(objectInfo, propertyContainer) {
			this.docDrawingObjectDataSource = docDrawingObjectDataSource;
			this.isShapeField = isShapeField;
            shapeLayoutInCellByDefaultExceptions = new HashSet<int> { 0, 120 };
		}
        protected DocDrawingObjectSource DrawingObjectDataSource { get { return docDrawingObjectDataSource; } }
        public OfficeArtBlipStoreContainer BlipContainer { get { return docDrawingObjectDataSource.BlipContainer; } }
        public OfficeArtProperties OfficeArtProperties { get { return docDrawingObjectDataSource.OfficeArtProperties; } }
        public OfficeArtTertiaryProperties OfficeArtTertiaryProperties { get { return docDrawingObjectDataSource.OfficeArtTertiaryProperties; } }
        public OfficeArtShapeRecord OfficeArtShapeRecord { get { return docDrawingObjectDataSource.OfficeArtShapeRecord; } }
        public OfficeArtShapeGroupCoordinateSystem ShapeGroupCoordinateSystem { get { return docDrawingObjectDataSource.ShapeGroupCoordinateSystem; } }
        public OfficeArtChildAnchor ChildAnchor { get { return docDrawingObjectDataSource.OfficeArtChildAnchor; } }
        public OfficeArtClientAnchor ClientAnchor { get { return docDrawingObjectDataSource.OfficeArtClientAnchor; } }
        public override DocObjectType DocObjectType {
            get { return DocObjectType.DrawingObject; }
        }

        public bool IsWordArt { get { return BinaryDrawingImportHelper.IsWordArtShape(ShapeTypeCode); } }
        public bool IsShapeField { get { return isShapeField; } }
        public int ZOrder { get { return docDrawingObjectDataSource.ZOrder; } }
        /// <summary>
        /// Comes from the instance field of the shape record header; IsNotPrimitive,
        /// ShapeLayoutInCellByDefault and IsWordArt all derive from it.
        /// </summary>
        public int ShapeTypeCode { get { return OfficeArtShapeRecord.HeaderInstanceInfo; } }
        public bool IsNotPrimitive { get { return ShapeTypeCode == 0; } }
        /// <summary>
        /// For example, code 120 gives false and code 75 gives true.
        /// </summary>
        public bool ShapeLayoutInCellByDefault { get { return !shapeLayoutInCellByDefaultExceptions.Contains(ShapeTypeCode); } }

        /// <summary>
        /// Field shapes are checked against the inline-shape capability and all others against the
        /// floating-object capability, so a document that disallows one kind can still accept the
        /// other.
        /// </summary>
        public bool IsCreationAllowed(DocumentModel documentModel) {
            DocumentCapabilitiesOptions capabilities = documentModel.DocumentCapabilities;
			if (IsShapeField)
				return capabilities.InlineShapesAllowed;
            return capabilities.FloatingObjectsAllowed;
        }

	    protected bool IsPictureFrame(int shapeTypeCode) {
			return shapeTypeCode == 75;
		}

		protected bool GetFilledDefaultValue(int shapeTypeCode) {
			return BinaryDrawingObjectImportHelper.GetFilledDefaultValue(shapeTypeCode);
		}

		/// <summary>
		/// These two overloads cast the raw value straight across, so they depend on both enums
		/// sharing the same numeric values; no range check is done.
		/// </summary>
		protected DrawingObjectRelativeFromHorizontal GetRelativeFrom(CYMENEX.Office.Utils.DrawingGroupShape2SizeRelH.RelativeFrom relativeFrom) {
			return (DrawingObjectRelativeFromHorizontal)relativeFrom;
		}
		protected DrawingObjectRelativeFromVertical GetRelativeFrom(CYMENEX.Office.Utils.DrawingGroupShape2SizeRelV.RelativeFrom relativeFrom) {
			return (DrawingObjectRelativeFromVertical)relativeFrom;
        }
		/// <summary>
		/// Values without a case fall out of the switch and return None, the same result as
		/// Msoph.None.
		/// </summary>
		protected DrawingObjectHorizontalPositionAlignment GetHorizontalPositionAlignment(CYMENEX.Office.Utils.DrawingGroupShapePosH.Msoph msoph) {
			switch (msoph) {
				case CYMENEX.Office.Utils.DrawingGroupShapePosH.Msoph.None:
					return DrawingObjectHorizontalPositionAlignment.None;					
				case CYMENEX.Office.Utils.DrawingGroupShapePosH.Msoph.Center:
					return DrawingObjectHorizontalPositionAlignment.Center;
				case CYMENEX.Office.Utils.DrawingGroupShapePosH.Msoph.Inside:
					return DrawingObjectHorizontalPositionAlignment.Inside;
				case CYMENEX.Office.Utils.DrawingGroupShapePosH.Msoph.Left:
					return DrawingObjectHorizontalPositionAlignment.Left;
				case CYMENEX.Office.Utils.DrawingGroupShapePosH.Msoph.Outside:
					return DrawingObjectHorizontalPositionAlignment.Outside;
				case CYMENEX.Office.Utils.DrawingGroupShapePosH.Msoph.Right:
					return DrawingObjectHorizontalPositionAlignment.Right;
			}
			return DrawingObjectHorizontalPositionAlignment.None;
		}
		/// <summary>
		/// TextFrame maps to Column, and so does any value not listed, so Column is the fallback
		/// horizontal reference.
		/// </summary>
		protected DrawingObjectHorizontalPositionType GetHorizontalPositionType(CYMENEX.Office.Utils.DrawingGroupShapePosRelH.Msoprh msoprh) {
			switch (msoprh) {
				case CYMENEX.Office.Utils.DrawingGroupShapePosRelH.Msoprh.Character:
					return DrawingObjectHorizontalPositionType.Character;					
				case CYMENEX.Office.Utils.DrawingGroupShapePosRelH.Msoprh.Margin:
					return DrawingObjectHorizontalPositionType.Margin;
				case CYMENEX.Office.Utils.DrawingGroupShapePosRelH.Msoprh.Page:
					return DrawingObjectHorizontalPositionType.Page;
				case CYMENEX.Office.Utils.DrawingGroupShapePosRelH.Msoprh.TextFrame:
					return DrawingObjectHorizontalPositionType.Column;
			}
			return DrawingObjectHorizontalPositionType.Column;
		}
		/// <summary>
		/// Any value without a case returns None.
		/// </summary>
		protected DrawingObjectVerticalPositionAlignment GetVerticalPositionAlignment(CYMENEX.Office.Utils.DrawingGroupShapePosV.Msopv msopv) {
			switch (msopv) {
				case CYMENEX.Office.Utils.DrawingGroupShapePosV.Msopv.None:
					return DrawingObjectVerticalPositionAlignment.None;
				case CYMENEX.Office.Utils.DrawingGroupShapePosV.Msopv.Bottom:
					return DrawingObjectVerticalPositionAlignment.Bottom;
				case CYMENEX.Office.Utils.DrawingGroupShapePosV.Msopv.Center:
					return DrawingObjectVerticalPositionAlignment.Center;
				case CYMENEX.Office.Utils.DrawingGroupShapePosV.Msopv.Inside:
					return DrawingObjectVerticalPositionAlignment.Inside;
				case CYMENEX.Office.Utils.DrawingGroupShapePosV.Msopv.Outside:
					return DrawingObjectVerticalPositionAlignment.Outside;
				case CYMENEX.Office.Utils.DrawingGroupShapePosV.Msopv.Top:
					return DrawingObjectVerticalPositionAlignment.Top;
			}
			return DrawingObjectVerticalPositionAlignment.None;
		}
		/// <summary>
		/// TextFrame maps to Paragraph, which is also the fallback for values not listed.
		/// </summary>
		protected DrawingObjectVerticalPositionType GetVerticalPositionType(CYMENEX.Office.Utils.DrawingGroupShapePosRelV.Msoprv msoprv) {
			switch (msoprv) {
				case CYMENEX.Office.Utils.DrawingGroupShapePosRelV.Msoprv.Line:
					return DrawingObjectVerticalPositionType.Line;					
				case CYMENEX.Office.Utils.DrawingGroupShapePosRelV.Msoprv.Margin:
					return DrawingObjectVerticalPositionType.Margin;
				case CYMENEX.Office.Utils.DrawingGroupShapePosRelV.Msoprv.Page:
					return DrawingObjectVerticalPositionType.Page;
				case CYMENEX.Office.Utils.DrawingGroupShapePosRelV.Msoprv.TextFrame:
					return DrawingObjectVerticalPositionType.Paragraph;
			}
			return DrawingObjectVerticalPositionType.Paragraph;
		}
		#region Accept
        /// <summary>
        /// Here this has the static type DocDrawingObjectBase, so the compiler picks the visitor
        /// overload for the base type. A subclass that does not override AcceptCore is therefore
        /// visited as the base type.
        /// </summary>
        protected override void AcceptCore(IDocObjectVisitor visitor) {
            visitor.Visit(this);
        }
        #endregion
	}
}
