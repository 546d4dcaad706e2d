/*
 * Turns BIFF5 drawing-object records on a worksheet into document shapes. XlsBIFF5CommandObject
 * reads the fixed object header (index, type, id, flags, anchor cells and shifts, formula length).
 * It then picks a type-specific BIFF5DrawingObjectBuilderBase subclass from the type code and lets
 * it read the rest of the record. Execute later builds a DrawingObject with anchors and flags and
 * hands it to that builder's Build, which registers the resulting shape. Builders share fill,
 * outline and name/formula readers and word alignment through the base class. A polygon builder
 * leaves its shape, vertex count and closed flag on the content builder; the following
 * XlsBIFF5CommandCoordList record reads that many points, adds them as a path and clears the
 * shared shape.
 */
using System;
using System.IO;
using System.Drawing;

using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region xlsBIFF5CommandObject
	public class XlsBIFF5CommandObject : XlsBIFF5CommandBase {
		/// <summary>
		/// Passed to the builder's Build as the shape's z-order.
		/// </summary>
		int index1Based;
		int typeCode; 
		int id;
		bool autoSize;
		bool move;
		bool locked;
		bool hidden;
		bool print;
		int upperLeftColumn;
		int upperLeftHShift;
		int upperLeftRow;
		int upperLeftVShift;
		int lowerRightColumn;
		int lowerRightHShift;
		int lowerRightRow;
		int lowerRightVShift;
		int formulaLength;
        BIFF5DrawingObjectBuilderBase drawingObjectBuilder;
        /// <summary>
        /// True when the record was read through a composed reader or is a picture (type code 8);
        /// while true, CheckPosition does not run the position check.
        /// </summary>
        bool composeRecords;
        
		/// <summary>
		/// Only sheet content is parsed; for any other content type the whole record of Size bytes
		/// is skipped. When CheckCommandBoundary is true, the data is read through the reader from
		/// ComposeRecords, which is disposed once ReadCommandData returns.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			if(contentBuilder.ContentType == XlsContentType.Sheet) {
                if(CheckCommandBoundary()) {
                    composeRecords = true;
                    using(XlReader composedStreamReader = ComposeRecords(reader))
                        ReadCommandData(composedStreamReader, contentBuilder, true);
                }
                else {
                    composeRecords = false;
                    ReadCommandData(reader, contentBuilder, false);
                }
            }
			else
				reader.Seek(Size, SeekOrigin.Current);
		}
        /// <summary>
        /// The position check runs only for records read directly from the main reader that are not
        /// pictures.
        /// </summary>
        protected override void CheckPosition(XlReader reader, XlsContentBuilder contentBuilder, long initialPosition, long expectedPosition) {
            if (!composeRecords)
                CheckPositionCore(reader, contentBuilder, initialPosition, expectedPosition);
        }
        /// <summary>
        /// Reads a 34-byte (0x22) header, 4+2+2+2+16+2+2+1+3 bytes: index, type, id, flags, eight
        /// anchor values, formula length, 2 skipped bytes, the name-present byte and 3 more skipped
        /// bytes. The builder then gets Size - 0x22 as its data size, e.g. a 60-byte record leaves
        /// 26 bytes of type-specific data.
        /// </summary>
        void ReadCommandData(XlReader reader, XlsContentBuilder contentBuilder, bool composeStream) {
			index1Based = reader.ReadInt32();
			typeCode = reader.ReadInt16();
            // Pictures also turn the position check off, even when the record came from the main
            // reader.
            if (typeCode == 8)
                composeRecords = true;
			id = reader.ReadInt16();
			ReadFlags(reader);
			upperLeftColumn = reader.ReadInt16();
			upperLeftHShift = reader.ReadInt16();
			upperLeftRow = reader.ReadInt16();
			upperLeftVShift = reader.ReadInt16();
			lowerRightColumn = reader.ReadInt16();
			lowerRightHShift = reader.ReadInt16();
			lowerRightRow = reader.ReadInt16();
			lowerRightVShift = reader.ReadInt16();
			formulaLength = reader.ReadInt16();
			reader.Seek(2, SeekOrigin.Current);
			bool nameExist = reader.ReadByte() != 0;
			reader.Seek(3, SeekOrigin.Current);
            
            // An unrecognised type code makes GetInstance throw ArgumentException, which
            // propagates out of ReadCore.
            drawingObjectBuilder = BIFF5DrawingObjectBuilderBase.GetInstance(typeCode, Size - 0x22);
            drawingObjectBuilder.Read(reader, contentBuilder, formulaLength, nameExist, composeStream);
		}
		/// <summary>
		/// Relies on ReadCommandData having set drawingObjectBuilder. The shared DrawingObject
		/// state (id, hidden, anchors, anchor type, lock) is set here, while the builder supplies
		/// the concrete shape.
		/// </summary>
		public override void Execute(XlsContentBuilder contentBuilder) {
			if(contentBuilder.ContentType != XlsContentType.Sheet)
				return;
            // Group shapes are closed while the id on top of BIFF5DrawingIdAfterGroupStack equals
            // this object's id, so several groups that end at the same object all close before it
            // is created.
            while(contentBuilder.BIFF5DrawingIdAfterGroupStack.Count > 0 &&
                  id == contentBuilder.BIFF5DrawingIdAfterGroupStack.Peek())
                contentBuilder.CloseGroupShape();

            Worksheet worksheet = contentBuilder.CurrentWorksheet;
            DrawingObject dObject = new DrawingObject(worksheet);
            dObject.BeginUpdate();
            dObject.SetIdCore(id);
            
            dObject.Properties.Hidden = hidden;

            
            // A PageGridCalculator is created only when enhanced column width or enhanced row
            // height is turned off; otherwise null is passed to the offset helpers.
            PageGridCalculator calc = null;
            if(!worksheet.Workbook.CompatibilityOptions.EnhancedColumnWidth ||
               !worksheet.Workbook.CompatibilityOptions.EnhancedRowHeight)
                calc = new PageGridCalculator(worksheet, Rectangle.Empty);

            float offsetX = 0;
            // A negative upper-left column or row leaves that offset at 0 without calling the
            // helper; the lower-right offsets below are always computed.
            if(upperLeftColumn >= 0)
                offsetX = XlsDrawingObjectsBuilder.CalculateOffsetX(worksheet, calc, upperLeftColumn, upperLeftHShift);
            float offsetY = 0;
            if(upperLeftRow >= 0)
                offsetY = XlsDrawingObjectsBuilder.CalculateOffsetY(worksheet, calc, upperLeftRow, upperLeftVShift);
            dObject.From = new AnchorPoint(worksheet.SheetId, upperLeftColumn, upperLeftRow, offsetX, offsetY);
            
            offsetX = XlsDrawingObjectsBuilder.CalculateOffsetX(worksheet, calc, lowerRightColumn, lowerRightHShift);
            offsetY = XlsDrawingObjectsBuilder.CalculateOffsetY(worksheet, calc, lowerRightRow, lowerRightVShift);                        
            dObject.To = new AnchorPoint(worksheet.SheetId, lowerRightColumn, lowerRightRow, offsetX, offsetY);

            // Move with autoSize gives TwoCell, move alone gives OneCell, and a clear move flag
            // gives Absolute whatever autoSize is.
            if(move) {
                if(autoSize)
                    dObject.AnchorType = AnchorType.TwoCell;
                else
                    dObject.AnchorType = AnchorType.OneCell;
            }
            else
                dObject.AnchorType = AnchorType.Absolute;

            dObject.LocksWithSheet = locked;

            // A null result comes from the skipped type codes 13 and 15; the print flag, default
            // name and EndUpdate are then not applied.
            IDrawingObject drawingObject = drawingObjectBuilder.Build(dObject, contentBuilder, index1Based);

            if(drawingObject == null)
                return;

            drawingObject.PrintsWithSheet = print;

            if(String.IsNullOrEmpty(dObject.Properties.Name))
                dObject.SetNameCore(drawingObjectBuilder + " " + id);

            drawingObject.EndUpdate();
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
        #region ReadFlags
        /// <summary>
        /// Each flag is one bit of the 16-bit word: 0x0002 autoSize, 0x0004 move, 0x0010 locked,
        /// 0x0100 hidden, 0x0400 print; other bits are ignored. E.g. 0x0406 sets autoSize, move and
        /// print.
        /// </summary>
        void ReadFlags(XlReader reader) {
            short flags = reader.ReadInt16();

            autoSize = (flags & 0x0002) != 0;
            move = (flags & 0x0004) != 0;
            locked = (flags & 0x0010) != 0;
            hidden = (flags & 0x0100) != 0;
            print = (flags & 0x0400) != 0;
        }
        #endregion
    }
	#endregion

    #region BIFF5DrawingObjectBuilderBase
    /// <summary>
    /// Read stores the context and the stream position after the header, then calls ReadCore; Build
    /// later stores the DrawingObject and calls BuildCore. Subclasses create the content helpers
    /// they use in ReadCore before reading them, and BuildCore depends on those helpers.
    /// </summary>
    public abstract class BIFF5DrawingObjectBuilderBase {
        /// <summary>
        /// Stream position where type-specific data starts; word alignment and EndOfCommand measure
        /// from here.
        /// </summary>
        long initialStreamPosition;
        protected abstract void ReadCore(XlReader reader);
        protected abstract IDrawingObject BuildCore();

        /// <summary>
        /// Type code 10, and any code without a case, throws ArgumentException. Codes 13 and 15
        /// return early, so the skipping builder never has DataSize set and only uses the byte
        /// count given to its constructor.
        /// </summary>
        public static BIFF5DrawingObjectBuilderBase GetInstance(int typeCode, int restDataSize) {
            BIFF5DrawingObjectBuilderBase builder = null;
            switch (typeCode) {
                case 0:
                    builder = new BIFF5GroupDrawingObjectBuilder();
                    break;
                case 1:
                    builder = new BIFF5LineDrawingObjectBuilder();
                    break;
                case 2:
                    builder = new BIFF5RectangleDrawingObjectBuilder();
                    break;
                case 3:
                    builder = new BIFF5OvalDrawingObjectBuilder();
                    break;
                case 4:
                    builder = new BIFF5ArcDrawingObjectBuilder();
                    break;
                case 5:
                    builder = new BIFF5ChartDrawingObjectBuilder();
                    break;
                case 6:
                    builder = new BIFF5TextDrawingObjectBuilder();
                    break;
                case 7:
                    builder = new BIFF5ButtonDrawingObjectBuilder();
                    break;
                case 8:
                    builder = new BIFF5PictureDrawingObjectBuilder();
                    break;
                case 9:
                    builder = new BIFF5PolygonDrawingObjectBuilder();
                    break;
                case 11:
                    builder = new BIFF5CheckBoxDrawingObjectBuilder();
                    break;
                case 12:
                    builder = new BIFF5OptionButtonDrawingObjectBuilder();
                    break;
                case 14:
                    builder = new BIFF5LabelDrawingObjectBuilder();
                    break;
                case 16:
                    builder = new BIFF5SpinnerDrawingObjectBuilder();
                    break;
                case 17:
                    builder = new BIFF5ScrollBarDrawingObjectBuilder();
                    break;
                case 18:
                    builder = new BIFF5ListBoxDrawingObjectBuilder();
                    break;
                case 19:
                    builder = new BIFF5GroupBoxDrawingObjectBuilder();
                    break;
                case 20:
                    builder = new BIFF5DropDownDrawingObjectBuilder();
                    break;
                case 13:
                case 15:
                    return new BIFF5SkippedDrawingObjectBuilder(restDataSize);
                default:
                    throw new ArgumentException(String.Format("Xls BIFF5: unknown drawing object type code {0} / 0x{0:X}.", typeCode));
            }
			// Every other builder keeps the remaining data size for EndOfCommand.
			builder.DataSize = restDataSize;
            return builder;
        }
        protected XlsContentBuilder ContentBuilder { get; private set; }
		protected DrawingObject DObject { get; private set; }
		protected bool ComposeStream { get; private set; }

		protected BIFF5DrawingObjectFillContent FillContent { get; set; }
		protected BIFF5DrawingObjectOutlineContent OutlineContent { get; set; }
		protected BIFF5DrawingObjectNameAndFmlaContent NameAndFmlaContent { get; set; }
		protected BIFF5DrawingObjectScrollContent ScrollContent { get; set; }
        int formulaLength;
        bool nameExist;
        protected bool NameExist { get { return nameExist; } }
        int DataSize { get; set; }
        
        /// <summary>
        /// Must come before Build: ReadCore uses ContentBuilder, formulaLength, nameExist and the
        /// position captured here.
        /// </summary>
        public void Read(XlReader reader, XlsContentBuilder contentBuilder, int formulaLength, bool nameExist, bool composeStream) {
            this.ComposeStream = composeStream;
            this.initialStreamPosition = reader.Position;
            this.ContentBuilder = contentBuilder;
            this.formulaLength = formulaLength;
            this.nameExist = nameExist;
            ReadCore(reader);
        }
        /// <summary>
        /// Skips one padding byte when an odd number of bytes has been consumed since the
        /// type-specific data began, e.g. after 7 bytes the next read starts at offset 8.
        /// </summary>
        protected void WordBoundaryAlignmentStream(XlReader reader) {
            if ((reader.Position - initialStreamPosition) % 2 != 0)
                reader.Seek(1, SeekOrigin.Current);
        }
        /// <summary>
        /// Group shapes are neither registered with the content builder nor given a z-order here.
        /// </summary>
        public IDrawingObject Build(DrawingObject dObject, XlsContentBuilder contentBuilder, int zOrder) {
            this.DObject = dObject;
            IDrawingObject drawingObject = BuildCore();
            if(drawingObject != null && drawingObject.DrawingType != DrawingObjectType.GroupShape) {
                contentBuilder.RegisterShape(drawingObject);
                drawingObject.ZOrder = zOrder;
            }
            // NoChangeAspect is cleared for every built object whose DrawingType is nonzero, group
            // shapes included.
            if(drawingObject != null && drawingObject.DrawingType != 0)
                drawingObject.NoChangeAspect = false;
            return drawingObject;
        }
        /// <summary>
        /// 1 flips horizontally, 2 flips both ways, 3 flips vertically; any other value, including
        /// 0, leaves the transform unchanged.
        /// </summary>
        protected void ApplyDirection(int direction) {
            switch (direction) {
                case 1:
                    DObject.Transform2D.FlipH = true;
                    break;
                case 2:
                    DObject.Transform2D.FlipH = true;
                    DObject.Transform2D.FlipV = true;
                    break;
                case 3:
                    DObject.Transform2D.FlipV = true;
                    break;
            }            
        }
        /// <summary>
        /// Adds a black outer shadow with fixed parameters without recording history or sending
        /// notifications, and turns the effect list on so the shadow is applied.
        /// </summary>
        protected void AddShadow(ShapeProperties properties) {
            OuterShadowEffectInfo shadowInfo = OuterShadowEffectInfo.Create(0, 35921, 2700000, 100000, 100000, 0, 0, RectangleAlignType.TopRight, false);
            OuterShadowEffect shadow = new OuterShadowEffect(DrawingColor.Create(ContentBuilder.DocumentModel, Color.Black), shadowInfo);
            properties.EffectStyle.ContainerEffect.Effects.AddWithoutHistoryAndNotifications(shadow);
            properties.EffectStyle.ContainerEffect.ApplyEffectList = true;
        }        
        /// <summary>
        /// The optional name comes before the formula, each followed by alignment to an even
        /// offset. NameAndFmlaContent must already have been created by the subclass.
        /// </summary>
        protected void ReadNameAndFormula(XlReader reader) {
            if(nameExist) {
                NameAndFmlaContent.ReadName(reader, ContentBuilder);
                WordBoundaryAlignmentStream(reader);
            }
            NameAndFmlaContent.ReadFormula(reader, formulaLength);
            WordBoundaryAlignmentStream(reader);
        }
		/// <summary>
		/// Bytes left in the type-specific data, e.g. DataSize 40 with 26 bytes consumed gives 14;
		/// the result is negative once reading has gone past DataSize.
		/// </summary>
		protected int EndOfCommand(XlReader reader) {
			return DataSize - (int)(reader.Position - initialStreamPosition);
		}
	}
    #endregion
	#region BIFF5SkippedDrawingObjectBuilder
	/// <summary>
	/// Used for type codes 13 and 15: reading only advances past the data, and BuildCore returns
	/// null, so Execute stops right after Build.
	/// </summary>
	public class BIFF5SkippedDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		readonly int bytesToSkip;
		public BIFF5SkippedDrawingObjectBuilder(int bytesToSkip) {
			this.bytesToSkip = bytesToSkip;
		}
		protected override void ReadCore(XlReader reader) {
			reader.Seek(bytesToSkip, SeekOrigin.Current);
		}
		protected override IDrawingObject BuildCore() {
			return null;
		}
	}
	#endregion

	#region BIFF5LineDrawingObjectBuilder
	public class BIFF5LineDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		BIFF5ArowheadStyle arrowStyle;
		OutlineHeadTailSize arrowWidth;
		OutlineHeadTailSize arrowLength;
		int lineDirection;
		protected override void ReadCore(XlReader reader) {
			OutlineContent = new BIFF5DrawingObjectOutlineContent();
			NameAndFmlaContent = new BIFF5DrawingObjectNameAndFmlaContent();
			OutlineContent.Read(reader);
			// Arrow word: the low nibble is the style, bits 4-7 the width and bits 8-11 the
			// length; e.g. 0x0213 gives style 3, width 1 and length 2.
			short arrows = reader.ReadInt16();
			arrowStyle = (BIFF5ArowheadStyle)(arrows & 0x000F);
			arrowWidth = (OutlineHeadTailSize)((arrows & 0x00F0) >> 4);
			arrowLength = (OutlineHeadTailSize)((arrows & 0x0F00) >> 8);
			// Direction byte, then one padding byte; the direction is later passed to
			// ApplyDirection.
			lineDirection = reader.ReadByte();
			reader.Seek(1, SeekOrigin.Current);
			ReadNameAndFormula(reader);
		}
		protected override IDrawingObject BuildCore() {
			ModelShape modelShape = new ModelShape(DObject);
			modelShape.BeginUpdate();
			modelShape.ShapeProperties.ShapeType = ShapePreset.Line;
			OutlineContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			NameAndFmlaContent.Execute(ContentBuilder, modelShape);
			ApplyDirection(lineDirection);
			// Double-ended styles set both head and tail types and copy the size to the head;
			// single-ended styles set only the tail type. Both cases set the tail length and
			// width.
			if(arrowStyle != BIFF5ArowheadStyle.None) {
				if(arrowStyle == BIFF5ArowheadStyle.DoubleEndedFilled ||
				    arrowStyle == BIFF5ArowheadStyle.DoubleEndedOpen ) {
					if(arrowStyle == BIFF5ArowheadStyle.DoubleEndedFilled) {
						modelShape.ShapeProperties.Outline.TailType = OutlineHeadTailType.Arrow;
						modelShape.ShapeProperties.Outline.HeadType = OutlineHeadTailType.Arrow;
					}
					else {
						modelShape.ShapeProperties.Outline.TailType = OutlineHeadTailType.OpenArrow;
						modelShape.ShapeProperties.Outline.HeadType = OutlineHeadTailType.OpenArrow;
					}
					modelShape.ShapeProperties.Outline.HeadLength = arrowLength;
					modelShape.ShapeProperties.Outline.HeadWidth = arrowWidth;
				}
				else {
					if(arrowStyle == BIFF5ArowheadStyle.Filled)
						modelShape.ShapeProperties.Outline.TailType = OutlineHeadTailType.Arrow;
					else
						modelShape.ShapeProperties.Outline.TailType = OutlineHeadTailType.OpenArrow;
				}
				modelShape.ShapeProperties.Outline.TailLength = arrowLength;
				modelShape.ShapeProperties.Outline.TailWidth = arrowWidth;
			}
			return modelShape;
		}
		public override string ToString() {
			return "Line";
		}
	}
	#endregion

	#region BIFF5RectangleDrawingObjectBuilder
	public class BIFF5RectangleDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		int structureStyle;
		protected override void ReadCore(XlReader reader) {
			FillContent = new BIFF5DrawingObjectFillContent();
			OutlineContent = new BIFF5DrawingObjectOutlineContent();
			NameAndFmlaContent = new BIFF5DrawingObjectNameAndFmlaContent();
			FillContent.Read(reader);
			OutlineContent.Read(reader);
			// Bit 0x0002 of this word selects a shadow in BuildCore.
			structureStyle = reader.ReadUInt16();
			ReadNameAndFormula(reader);
		}
		protected override IDrawingObject BuildCore() {
			ModelShape modelShape = new ModelShape(DObject);
			modelShape.BeginUpdate();
			// The shadow is added before the shape type, fill and outline are applied.
			if((structureStyle & 0x0002) != 0)
				AddShadow(modelShape.ShapeProperties);
			modelShape.ShapeProperties.ShapeType = ShapePreset.Rectangle;
			FillContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			OutlineContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			NameAndFmlaContent.Execute(ContentBuilder, modelShape);
			return modelShape;
		}
		public override string ToString() {
			return "Rectangle";
		}
	}
	#endregion

	#region BIFF5OvalDrawingObjectBuilder
	public class BIFF5OvalDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		int structureStyle;
		protected override void ReadCore(XlReader reader) {
			FillContent = new BIFF5DrawingObjectFillContent();
			OutlineContent = new BIFF5DrawingObjectOutlineContent();
			NameAndFmlaContent = new BIFF5DrawingObjectNameAndFmlaContent();
			FillContent.Read(reader);
			OutlineContent.Read(reader);
			// Only bit 0x0002 is tested later, so reading the word signed or unsigned gives the
			// same result.
			structureStyle = (short)reader.ReadInt16();
			ReadNameAndFormula(reader);
		}
		protected override IDrawingObject BuildCore() {
			ModelShape modelShape = new ModelShape(DObject);
			modelShape.BeginUpdate();
			if((structureStyle & 0x0002) != 0)
				AddShadow(modelShape.ShapeProperties);
			modelShape.ShapeProperties.ShapeType = ShapePreset.Ellipse;
			FillContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			OutlineContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			NameAndFmlaContent.Execute(ContentBuilder, modelShape);
			return modelShape;
		}
		public override string ToString() {
			return "Oval";
		}
	}
	#endregion

	#region BIFF5ArcDrawingObjectBuilder
	public class BIFF5ArcDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		int direction;
		protected override void ReadCore(XlReader reader) {
			FillContent = new BIFF5DrawingObjectFillContent();
			OutlineContent = new BIFF5DrawingObjectOutlineContent();
			NameAndFmlaContent = new BIFF5DrawingObjectNameAndFmlaContent();
			FillContent.Read(reader);
			OutlineContent.Read(reader);
			// Direction byte and one padding byte; the arc is flipped by ApplyDirection after
			// fill, outline and name are applied.
			direction = reader.ReadByte();
			reader.Seek(1, SeekOrigin.Current);
			ReadNameAndFormula(reader);
		}
		protected override IDrawingObject BuildCore() {
			ModelShape modelShape = new ModelShape(DObject);
			modelShape.BeginUpdate();
			modelShape.ShapeProperties.ShapeType = ShapePreset.CircularArc;
			FillContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			OutlineContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			NameAndFmlaContent.Execute(ContentBuilder, modelShape);
			ApplyDirection(direction);
			return modelShape;
		}
		public override string ToString() {
			return "Arc";
		}
	}
	#endregion

	#region BIFF5PolygonDrawingObjectBuilder
	public class BIFF5PolygonDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		int structureStyle;
		int verticesCount;
		bool isClosed;
		/// <summary>
		/// After fill and outline the layout is: style word, 1 skipped byte, closed byte (only the
		/// value 1 counts as closed), 10 skipped bytes, vertex count, 8 skipped bytes, then name
		/// and formula.
		/// </summary>
		protected override void ReadCore(XlReader reader) {
			FillContent = new BIFF5DrawingObjectFillContent();
			OutlineContent = new BIFF5DrawingObjectOutlineContent();
			NameAndFmlaContent = new BIFF5DrawingObjectNameAndFmlaContent();
			FillContent.Read(reader);
			OutlineContent.Read(reader);
			structureStyle = reader.ReadUInt16();
			reader.Seek(1, SeekOrigin.Current);
			isClosed = (reader.ReadByte() == 1);
			reader.Seek(10, SeekOrigin.Current);
			verticesCount = reader.ReadInt16();
			reader.Seek(8, SeekOrigin.Current);
			ReadNameAndFormula(reader);
		}
		protected override IDrawingObject BuildCore() {
			ModelShape modelShape = new ModelShape(DObject);
			modelShape.BeginUpdate();
			if((structureStyle & 0x0002) != 0)
				AddShadow(modelShape.ShapeProperties);
			// The shape gets a custom geometry with no path yet; the path is added when the
			// coordinate-list record executes.
			modelShape.ShapeProperties.ShapeType = ShapePreset.Custom;
			FillContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			OutlineContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			NameAndFmlaContent.Execute(ContentBuilder, modelShape);
			// Shape, vertex count and closed flag are left on the content builder for the
			// coordinate-list record; that record takes its count from here when it is read, so
			// this build must happen first.
			ContentBuilder.BIFF5CurrentPolygonShape = modelShape;
			ContentBuilder.BIFF5VerticesCount = verticesCount;
			ContentBuilder.BIFF5PolygonIsClosed = isClosed;
			return modelShape;
		}
		public override string ToString() {
			return "Polygon";
		}
	}
	#endregion

    #region Vertex
    public struct Vertex {

        public static Vertex FromStream(XlReader reader) {
            return new Vertex() { X = reader.ReadUInt16(), Y = reader.ReadUInt16() };
        }
        public int X { get; set; }
        public int Y { get; set; }
    }
    #endregion

    #region XlsBIFF5CommandCoordList
    /// <summary>
    /// Reads the vertex list of the polygon most recently built and, on Execute, adds it to that
    /// polygon's custom geometry as one path.
    /// </summary>
    public class XlsBIFF5CommandCoordList : XlsBIFF5CommandBase {
        /// <summary>
        /// Largest coordinates seen; they become the path width and height.
        /// </summary>
        int maxX = int.MinValue;
        int maxY = int.MinValue;
        System.Collections.Generic.List<Point> vertices;
        protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
            if(CheckCommandBoundary()) {
                using(XlReader composedStreamReader = ComposeRecords(reader))
                    ReadCommandData(composedStreamReader, contentBuilder);
            }
            else
                ReadCommandData(reader, contentBuilder);
        }
        void ReadCommandData(XlReader reader, XlsContentBuilder contentBuilder) {
            if(contentBuilder.ContentType != XlsContentType.Sheet) {
                reader.Seek(Size, SeekOrigin.Current);
                return;
            }

            // A negative count is treated as 0, giving an empty list. Each vertex is two 16-bit
            // values read as signed, X then Y.
            int verticesCount = Math.Max(0, contentBuilder.BIFF5VerticesCount);
            vertices = new System.Collections.Generic.List<Point>(verticesCount);
            for(int i = 0; i < verticesCount; i++) {

                Point p = new Point(reader.ReadInt16(), reader.ReadInt16());
                vertices.Add(p);
                if(p.X > maxX)
                    maxX = p.X;
                if(p.Y > maxY)
                    maxY = p.Y;
            }
        }
        protected override void CheckPosition(XlReader reader, XlsContentBuilder contentBuilder, long initialPosition, long expectedPosition) {
            int verticesCount = Math.Max(0, contentBuilder.BIFF5VerticesCount);
            // Expected size is 4 bytes per vertex plus 4 more for each whole
            // MaxRecordDataSizeBiff5 block of vertex data, by integer division; when count*4 is
            // below that size the extra term is 0, e.g. 10 vertices expect 40 bytes.
            long expectedPos = initialPosition + verticesCount * 4 / MaxRecordDataSizeBiff5 * 4 + 
                verticesCount * 4;
            // For non-sheet content the record was skipped whole, so the caller's expected
            // position is used.
            if (contentBuilder.ContentType != XlsContentType.Sheet)
                expectedPos = expectedPosition;

            CheckPositionCore(reader, contentBuilder, initialPosition, expectedPos);
        }
        public override void Execute(XlsContentBuilder contentBuilder) {
            if(contentBuilder.ContentType != XlsContentType.Sheet)
                return;
            ModelShape modelShape = contentBuilder.BIFF5CurrentPolygonShape;
            // The shared shape is cleared even when there is nothing to add, so a later coordinate
            // list cannot attach to a stale polygon.
            if(modelShape == null || vertices == null || vertices.Count == 0) {
                contentBuilder.BIFF5CurrentPolygonShape = null;
                return;
            }
            ModelShapeCustomGeometry customGeometry = modelShape.ShapeProperties.CustomGeometry;
            ModelShapePath path = new ModelShapePath(contentBuilder.DocumentModel);
            // Width and height are the largest X and Y, measured from 0 and not from the smallest
            // coordinates.
            path.Width = maxX;
            path.Height = maxY;
            // The first vertex starts the path and each later one adds a line; a closed polygon
            // adds a final line back to the first vertex, e.g. three vertices give a move, two
            // lines and, if closed, a third line.
            path.Instructions.Add(new PathMove(vertices[0].X, vertices[0].Y));
            for(int i = 1; i < vertices.Count; i++)
                path.Instructions.Add(new PathLine(vertices[i].X, vertices[i].Y));
            if(contentBuilder.BIFF5PolygonIsClosed)
                path.Instructions.Add(new PathLine(vertices[0].X, vertices[0].Y));
            modelShape.BeginUpdate();
            customGeometry.Paths.AddCore(path);
            modelShape.EndUpdate();
            contentBuilder.BIFF5CurrentPolygonShape = null;
        }
        public override IXlsCommand GetInstance() {
            return this;
        } 
    }
    #endregion

}
