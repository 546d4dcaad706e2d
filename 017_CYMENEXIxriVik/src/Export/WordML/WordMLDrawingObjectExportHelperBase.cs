/*
 * Writes the drawing object of a single run as VML markup for WordprocessingML output. Export
 * stores the run, opens a root element named by RootTag and sends the object through the visitor
 * methods. Each visitor picks a VML element (oval, roundrect, rect, shape, line or group) and a
 * Process*Properties method. That method writes the element's attributes first and its child
 * elements (fill, stroke, textbox, wrap, lock) after them. Group and canvas visitors recurse into
 * their items with the same stored run, so the run's container, wrap and hyperlink settings are
 * read for nested objects too. Embedded OLE and ActiveX content follows the picture it belongs to,
 * through the IEmbeddedObjectContentVisitor methods.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Export.Binary;
using CYMENEX.Office.OpenXml.Export;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.WordML
{
    /// <summary>
    /// Subclasses supply the root element name and the ActiveX body, and may override how image
    /// paths, image data, OLE relationship ids and names are written.
    /// </summary>
    public abstract class WordMLDrawingObjectExportHelperBase : WordMLDrawingExportHelperBase, IDrawingObjectVisitor, IEmbeddedObjectContentVisitor
    {
        /// <summary>
        /// The outermost run passed to Export; every helper that reads run assumes Export has set
        /// it, and it is not replaced when nested items are visited.
        /// </summary>
        DrawingObjectContainerRun run;
        /// <summary>
        /// Name of the element that Export opens through WriteInsideWPGroup around the whole
        /// drawing.
        /// </summary>
        protected abstract string RootTag { get; }

        /// <summary>
        /// Called first inside the control element, before the name, shapeid and license attributes
        /// are written.
        /// </summary>
        protected abstract void ExportActiveXContent(IActiveX activeX);
    
        /// <summary>
        /// isFallback decides whether shapes and connectors write o:spid, and it is passed on to
        /// the style position and property exporters.
        /// </summary>
        protected WordMLDrawingObjectExportHelperBase(WordProcessingMLBaseExporter exporter, bool isFallback) : base(exporter) {
            IsFallback = isFallback;
        }

        protected bool IsFallback { get; }

        /// <summary>
        /// Read-only view of the stored run for subclasses; it is null until Export has been
        /// called.
        /// </summary>
        protected DrawingObjectContainerRun Run { get { return run; } }

        /// <summary>
        /// When the run carries no drawing object, only a debug assertion fires and nothing is
        /// written; Debug.Assert is compiled out of release builds, so there the run is skipped
        /// silently.
        /// </summary>
        public override void Export(DrawingObjectContainerRun run) {
            if (run.DrawingObject == null)
                System.Diagnostics.Debug.Assert(false);
            else {
                // Must be stored before Accept, because the visitor methods read run for
                // hyperlinks, wrapping, horizontal rules and root detection.
                this.run = run;
                this.WriteInsideWPGroup(this.RootTag, delegate { run.DrawingObject.Accept(this); });
            }
        }

        /// <summary>
        /// Returns the id of the VML shapetype for a preset code, or null when no preset exists, in
        /// which case ProcessType writes no type attribute. When Add reports the code as already
        /// recorded, only the existing Id is returned, so each shapetype definition is exported
        /// once per exporter. Otherwise VmlShapeTypeExporter writes the definition and its result
        /// becomes the id. Callers invoke this before opening their own element, so a definition
        /// written here is not nested inside that shape.
        /// </summary>
        string ExportShapeType(int shapeTypeCode) {
            VmlShapeType shapeType = VmlShapeTypePresets.GetVmlShapeType(shapeTypeCode);
            if (shapeType == null)
                return null;
            if(!Exporter.ExportedVmlShapeTypes.Add(shapeTypeCode))
                return shapeType.Id;
            VmlShapeTypeExporter vmlShapeTypeExporter = new VmlShapeTypeExporter(Exporter);
            return vmlShapeTypeExporter.Export(shapeType);
        }

        /// <summary>
        /// Ellipses, round rectangles and plain rectangles get their own VML elements with no type
        /// reference. Every other preset, and any rectangle that is a text box, falls through to a
        /// generic shape element that refers to a shapetype.
        /// </summary>
        void IDrawingObjectVisitor.Visit(ModelShape shape) {
            ShapePreset shapeType = shape.ShapeProperties.ShapeType;
            switch (shapeType) {
                case ShapePreset.Ellipse:
                    this.ProcessShapeProperties(shape, "oval");
                    return;
                case ShapePreset.RoundRectangle:
                    this.ProcessShapeProperties(shape, "roundrect");
                    return;
                case ShapePreset.Rectangle:
                    if (!shape.DrawingShapeProperties.TextBox) {
                        this.ProcessShapeProperties(shape, "rect");
                        return;
                    }
                    else
                        break;
            }
            // A text-box rectangle breaks out of the switch and gets the fixed code 202; every
            // other preset reaching this point is mapped by
            // BinaryDrawingExportHelper.GetShapeType.
            int vml = shape.ShapeProperties.ShapeType == ShapePreset.Rectangle && shape.DrawingShapeProperties.TextBox ? 202 : BinaryDrawingExportHelper.GetShapeType(shape.ShapeProperties.ShapeType);
            string shapeTypeId = ExportShapeType(vml);
            ProcessShapeProperties(shape, "shape", shapeTypeId);
        }

        /// <summary>
        /// A Line preset becomes a line element whose ends come from ProcessLineShapeProperties;
        /// other connector presets become a shape element that refers to an exported shapetype.
        /// </summary>
        void IDrawingObjectVisitor.Visit(ModelConnector connector) {
            ShapePreset shapeType = connector.ShapeProperties.ShapeType;
            if (shapeType == ShapePreset.Line)
                ProcessConnectorProperties(connector, "line");
            else {
                string shapeTypeId = ExportShapeType(BinaryDrawingExportHelper.GetShapeType(shapeType));
                ProcessConnectorProperties(connector, "shape", shapeTypeId);
            }
        }

        /// <summary>
        /// Writes the canvas group's attributes, then a background shape carrying the canvas fill
        /// and outline, then each item in order, all inside one group element.
        /// </summary>
        void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
            WriteInsideVMLGroup("group", delegate {
                this.ProcessCanvasProperties(canvas);
                ProcessCanvasPropertySourceShape(canvas);
                foreach (IDrawingObject item in canvas.Items) {
                    item.Accept(this);
                }
            });
        }
        void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
        }
        /// <summary>
        /// Writes the group's name, style and child coordinate system, then visits each item inside
        /// the same group element, so the item positions are read in that coordinate space.
        /// </summary>
        void IDrawingObjectVisitor.Visit(ModelGroup group) {
            WriteInsideVMLGroup("group", delegate {
                this.ProcessGroupProperties(group);
                foreach (IDrawingObject item in group.Items) {
                    item.Accept(this);
                }
            });
        }
        void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
        }
        void IDrawingObjectVisitor.Visit(ModelPicture picture)  {
            VisitPictureCore(picture);
        }
        /// <summary>
        /// The picture shape is written first, then the embedded content is visited; this routes to
        /// the OLE or ActiveX Visit method below.
        /// </summary>
        void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
            VisitPictureCore(embeddedObject);
            embeddedObject.Content.Accept(this);
        }
        void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
            // The watermark always uses the shapetype for the fixed preset code 136.
            string shapeTypeId = ExportShapeType(136);
            ProcessWatermarkProperties(watermark, shapeTypeId);
        }
        /// <summary>
        /// Charts are rendered to an image that is written as a picture and then disposed. If
        /// rendering returns null, no picture is written. The OLE element is written only when the
        /// serialization hint names "ole" storage and an OLE object exists. It must follow the
        /// picture, because ProcessPictureProperties sets the OLE object's ReferenceShapeName,
        /// which becomes the ShapeID attribute.
        /// </summary>
        void IDrawingObjectVisitor.Visit(ModelChart chart) {
            Office.Utils.OfficeImage image = ModelChart.RenderChartImage(chart, true);
            if (image != null) {
                VisitPictureCore(chart, image);
                image.Dispose();
            }
            if (chart.SerializationHint != null && chart.SerializationHint.RtfStorageType == "ole" && chart.OleObject != null)
                chart.OleObject.Accept(this);
        }
        /// <summary>
        /// A null image writes nothing at all; otherwise the picture uses the shapetype for code
        /// 75, and its src comes from GetImagePath.
        /// </summary>
        void VisitPictureCore(ModelPicture picture, Office.Utils.OfficeImage image) {
            if (image == null)
                return;
            string shapeTypeId = ExportShapeType(75);
            string imagePath = GetImagePath(image);
            this.ProcessPictureProperties(imagePath, picture, shapeTypeId);
        }
        /// <summary>
        /// Reads the image through BlipFill.Blip without null checks on either, so both must be
        /// present.
        /// </summary>
        void VisitPictureCore(ModelPicture picture) {
            VisitPictureCore(picture, picture.BlipFill.Blip.Image);
        }
        /// <summary>
        /// Hook called inside the OLEObject element right after ObjectID; the base version writes
        /// nothing.
        /// </summary>
        protected virtual void ExportOleObjectRelsId(IOleObject oleObject) {
        }
        /// <summary>
        /// The string returned here becomes the imagedata src attribute; by default it is whatever
        /// Exporter.ExportBinData returns for the image.
        /// </summary>
        protected virtual string GetImagePath(Office.Utils.OfficeImage image) {
            return Exporter.ExportBinData(image);
        }
        /// <summary>
        /// One drawing object id is taken per element and used for both the id attribute and
        /// o:spid, so the two agree; for example, id 3 gives spid "_x0000_s1028". The merged
        /// outline and its color are computed once and used for both the stroke attributes and the
        /// later stroke child element. Attributes come first; text box content, anchor lock, aspect
        /// lock, wrap, fill, stroke and lock elements follow.
        /// </summary>
        void ProcessShapeProperties(ModelShape shape, string keyword, string shapeTypeId = null) {
            WriteInsideVMLGroup(keyword, delegate {
                int id = Exporter.GetDrawingObjectId();
                ProcessType(shapeTypeId);
                ProcessName(shape, id);
                if (IsFallback)
                    ProcessShapeId(id);
                ProcessAltText(shape);
                ProcessHyperlink();
                ProcessStyle(shape);
                ProcessHr();
                ProcessBwMode(shape);
                ProcessAllowInCell();
                ProcessAllowOverlap();
                ProcessButton();
                ProcessFillAttribute(shape.ShapeProperties.Fill);
                OutlineInfo outlineInfo = GetOutlineInfo(shape.ShapeProperties.Outline, shape.ShapeStyle);
                DrawingColor outlineColor = GetOutlineColor(shape.ShapeProperties.Outline, shape.ShapeStyle);
                ProcessOutline(outlineInfo, outlineColor);
                ProcessPathAttributes(shape);
                ProcessTextBoxContent(shape);
                ProcessPath(shape.ShapeProperties);
                ProcessLocked();
                ProcessLockAspectRatio();
                ProcessWrap();
                ProcessFillEffects(shape.ShapeProperties.Fill);
                ProcessOutlineEffects(outlineInfo, outlineColor);
                ProcessLocks(shape.DrawingShapeProperties.Locks);
            });
        }
        /// <summary>
        /// Same pattern as shapes, but without horizontal-rule or path attributes; line ends come
        /// from ProcessLineShapeProperties and the connector's own locks are exported.
        /// </summary>
        void ProcessConnectorProperties(ModelConnector connector, string keyword, string shapeTypeId = null) {
            WriteInsideVMLGroup(keyword, delegate {
                int id = Exporter.GetDrawingObjectId();
                ProcessType(shapeTypeId);
                ProcessName(connector, id);
                if (IsFallback)
                    ProcessShapeId(id);
                ProcessAltText(connector);
                ProcessHyperlink();
                ProcessStyle(connector);
                ProcessBwMode(connector);
                ProcessFillAttribute(connector.ShapeProperties.Fill);
                OutlineInfo outlineInfo = GetOutlineInfo(connector.ShapeProperties.Outline, connector.ShapeStyle);
                DrawingColor outlineColor = GetOutlineColor(connector.ShapeProperties.Outline, connector.ShapeStyle);
                ProcessOutline(outlineInfo, outlineColor);
                ProcessAllowInCell();
                ProcessAllowOverlap();
                ProcessButton();
                ProcessLineShapeProperties(connector);
                ProcessLocked();
                ProcessLockAspectRatio();
                ProcessWrap();
                ProcessFillEffects(connector.ShapeProperties.Fill);
                ProcessOutlineEffects(outlineInfo, outlineColor);
                ProcessLocks(connector.NonVisualConnectorProperties.Locks);
            });
        }
        /// <summary>
        /// Unlike shapes and connectors, the watermark writes o:spid regardless of IsFallback. It
        /// has no alt text, hyperlink or locks, and it ends with a textpath child that holds the
        /// text.
        /// </summary>
        void ProcessWatermarkProperties(ModelWatermark watermark, string shapeTypeId) {
            WriteInsideVMLGroup("shape", delegate {
                int id = Exporter.GetDrawingObjectId();
                ProcessType(shapeTypeId);
                ProcessName(watermark, id);
                ProcessShapeId(id);
                ProcessStyle(watermark);
                ProcessFillAttribute(watermark.ShapeProperties.Fill);
                OutlineInfo outlineInfo = GetOutlineInfo(watermark.ShapeProperties.Outline, watermark.ShapeStyle);
                DrawingColor outlineColor = GetOutlineColor(watermark.ShapeProperties.Outline, watermark.ShapeStyle);
                ProcessOutline(outlineInfo, outlineColor);
                ProcessAllowInCell();
                ProcessWrap();
                ProcessFillEffects(watermark.ShapeProperties.Fill);
                ProcessOutlineEffects(outlineInfo, outlineColor);
                WriteTextPath(watermark);
            });
        }
        /// <summary>
        /// coordorigin and coordsize come from the group's child transform converted to EMU; each
        /// is omitted when both of its values are zero.
        /// </summary>
        void ProcessGroupProperties(ModelGroup group) {
            int id = Exporter.GetDrawingObjectId();
            ProcessName(group, id);
            ProcessAltText(group);
            ProcessStyle(group);
            ProcessCoordOrigin(group.GroupShapeProperties);
            ProcessCoordSize(group.GroupShapeProperties);
            ProcessAllowInCell();
            ProcessAllowOverlap();
            ProcessButton();
            ProcessLocks(group.NonVisualGroupShapeProperties.Locks);
        }

        /// <summary>
        /// The canvas writes editas="canvas" and takes its coordinate system from its own offset
        /// and size rather than from a child transform.
        /// </summary>
        void ProcessCanvasProperties(ModelCanvas canvas) {
            int id = Exporter.GetDrawingObjectId();
            ProcessName(canvas, id);
            ProcessEditAs();
            ProcessStyle(canvas);
            ProcessAltText(canvas);
            ProcessCoordOriginInEmu(canvas.Offset.X, canvas.Offset.Y);
            ProcessCoordSizeInEmu(canvas.Size.Width, canvas.Size.Height);
            ProcessAllowInCell();
            ProcessAllowOverlap();
            ProcessButton();
        }

        /// <summary>
        /// The shapetype for code 75 is fetched before the shape element opens. The style starts
        /// with position:absolute; left and top are converted to EMU and omitted when zero, while
        /// width and height are written as the raw canvas size values. Fill and stroke attributes
        /// are written before the fill and stroke child elements, and a lock element with text set
        /// to true closes the shape.
        /// </summary>
        void ProcessCanvasPropertySourceShape(ModelCanvas canvas) {
            string shapeTypeId = ExportShapeType(75);
            WriteInsideVMLGroup("shape", delegate {
                int id = Exporter.GetDrawingObjectId();
                ProcessName(canvas, id);
                ProcessType(shapeTypeId);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("position:absolute;");
                if (canvas.Offset.X != 0)
                    sb.Append("left:" + UnitConverter.ModelUnitsToEmuF(canvas.Offset.X).ToString(System.Globalization.CultureInfo.InvariantCulture) + ";");
                if (canvas.Offset.Y != 0)
                    sb.Append("top:" + UnitConverter.ModelUnitsToEmuF(canvas.Offset.Y).ToString(System.Globalization.CultureInfo.InvariantCulture) + ";");
                sb.Append("width:" + canvas.Size.Width.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";");
                sb.Append("height:" + canvas.Size.Height.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";");
                WriteStyleAttribute(sb.ToString());

                //Fill
                Exporter.FillExporter.ExportFillAtributes(canvas.Background.Fill);

                //Outline
                Exporter.StrokeExporter.ExportStrokeAtributes(canvas.Whole.Outline.Info, canvas.Whole.Outline.Color);

                //Fill
                Exporter.FillExporter.ExportFillTag(canvas.Background.Fill);

                //Outline
                Exporter.StrokeExporter.ExportStrokeTag(canvas.Whole.Outline.Info, canvas.Whole.Outline.Color);

                //Lock
                WriteInsideOfficeGroup("lock", delegate { Exporter.WriteAttributeString("text", true); });
            });
        }

        /// <summary>
        /// The name returned by ProcessName is copied into a chart's OLE object as
        /// ReferenceShapeName, which links the later OLEObject element to this shape. Pictures
        /// always write o:spid. Their outline is taken from the shape properties as is, without the
        /// theme merge used for shapes and connectors.
        /// </summary>
        void ProcessPictureProperties(string imagePath, ModelPicture picture, string shapeTypeId = null) {
            WriteInsideVMLGroup("shape", delegate {
                int id = Exporter.GetDrawingObjectId();
                string shapeName = ProcessName(picture, id);
                ModelChart modelChart = picture as ModelChart;
                if(modelChart != null && modelChart.OleObject != null)
                    modelChart.OleObject.ReferenceShapeName = shapeName;
                ProcessShapeId(id);
                ProcessType(shapeTypeId);
                ProcessAltText(picture);
                ProcessHyperlink();
                ProcessStyle(picture);
                ProcessPreferRelative(picture.PictureProperties);
                ProcessHr();
                ProcessFillAttribute(picture.ShapeProperties.Fill);
                OutlineInfo outlineInfo = picture.ShapeProperties.Outline.Info;
                DrawingColor outlineColor = picture.ShapeProperties.OutlineColor;
                ProcessOutline(outlineInfo, outlineColor);
                ProcessAllowInCell();
                ProcessAllowOverlap();
                ProcessButton();
                ProcessImageData(imagePath, picture.BlipFill);
                ProcessLocked();
                ProcessLockAspectRatio();
                ProcessWrap();
                ProcessFillEffects(picture.ShapeProperties.Fill);
                ProcessOutlineEffects(picture.ShapeProperties.Outline);
                ProcessLocks(picture.PictureProperties.Locks);
            });
        }
        /// <summary>
        /// Concatenates the position style and the property style into one string;
        /// WriteStyleAttribute then trims its final semicolon.
        /// </summary>
        void ProcessStyle(IDrawingObject drawingObject) {
            DrawingObjectStylePositionExporter styleExporter = CreateDrawingObjectStylePositionExporter(drawingObject);
            string s = styleExporter.Export();
            DrawingObjectPropertiesExporter propertyExporter = new DrawingObjectPropertiesExporter(Exporter, drawingObject, IsFallback);
            s += propertyExporter.Export();
            WriteStyleAttribute(s);
        }
        /// <summary>
        /// Writes a style only when something applies. Auto-fit to shape adds
        /// mso-fit-shape-to-text. East Asian vertical text also gets a bottom-to-top alternate
        /// flow, and the other listed vertical kinds get only layout-flow:vertical.
        /// </summary>
        void ProcessTextBoxStyle(ModelShape shape) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (shape.BodyProperties.AutoFit.Type == DrawingTextAutoFitType.Shape)
                sb.Append("mso-fit-shape-to-text:" + Exporter.ConvertBoolValueToString(true) + ";");
            switch (shape.BodyProperties.VerticalText) {
                case DrawingTextVerticalTextType.EastAsianVertical:
                    sb.Append("layout-flow:vertical;mso-layout-flow-alt:bottom-to-top;");
                    break;
                case DrawingTextVerticalTextType.MongolianVertical:
                case DrawingTextVerticalTextType.Vertical270:
                case DrawingTextVerticalTextType.Vertical:
                case DrawingTextVerticalTextType.WordArtVertical:
                case DrawingTextVerticalTextType.WordArtVerticalRightToLeft:
                    sb.Append("layout-flow:vertical;");
                    break;
            }
            if (sb.Length > 0)
                WriteStyleAttribute(sb.ToString());
        }
        /// <summary>
        /// Drops one trailing semicolon before writing; for example, "width:10;height:5;" is
        /// written as "width:10;height:5".
        /// </summary>
        void WriteStyleAttribute(string style) {
            if (style.EndsWith(';'))
                style = style.Substring(0, style.Length - 1);
            Exporter.WriteAttributeString("style", style);
        }
        /// <summary>
        /// The root object is positioned from the run: as a horizontal rule when the run is one,
        /// otherwise as a topmost object. Nested objects are positioned from their own properties.
        /// </summary>
        DrawingObjectStylePositionExporter CreateDrawingObjectStylePositionExporter(IDrawingObject drawingObject) {
            if (IsRootObject(drawingObject)) {
                if (run.ContainerProperties.HorizontalRule)
                    return new HrShapeStylePositionExporter(Exporter, run, IsFallback);
                else
                    return new TopmostDrawingObjectStylePositionExporter(Exporter, run, IsFallback);
            } 
            return new InnerDrawingObjectStylePositionExporter(Exporter, drawingObject, IsFallback);
        }
        void WriteTextPath(ModelWatermark watermark) {
            WriteInsideVMLGroup("textpath", delegate {
                WriteTextPathStyle(watermark.TextProperties);
                WriteTextPathString(watermark.TextProperties);
            });
        }
        /// <summary>
        /// The font name is quoted and omitted when empty. AutoSize forces a size of 1; otherwise a
        /// FontSize of 36 gives "font-size:36pt". No semicolon follows the size.
        /// </summary>
        void WriteTextPathStyle(WatermarkTextProperties textProperties) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(textProperties.FontName))
                sb.Append("font-family:\"" + textProperties.FontName + "\";");
            sb.Append($"font-size:{(textProperties.AutoSize ? 1 : textProperties.FontSize)}pt");
            WriteStyleAttribute(sb.ToString());
        }
        /// <summary>
        /// The string attribute is left out when the text is null or empty.
        /// </summary>
        void WriteTextPathString(WatermarkTextProperties textProperties) {
            if (!string.IsNullOrEmpty(textProperties.Text))
                Exporter.WriteAttributeString("string", textProperties.Text);
        }
        /// <summary>
        /// Shapes without a text box write nothing. Inset is written only when it is not the
        /// default, with each side converted to millimetres and rounded; for example, a side of
        /// 2.54 mm becomes "3mm".
        /// </summary>
        void ProcessTextBoxContent(ModelShape shape) {
            if (shape.TextBox == null)
                return;
            WriteInsideVMLGroup("textbox", delegate {
                ProcessTextBoxStyle(shape);
                if (!shape.BodyProperties.Inset.IsDefault)
                    Exporter.WriteAttributeString("inset", (int)System.Math.Round((double)UnitConverter.ModelUnitsToMillimetersF(shape.BodyProperties.Inset.Left)) + "mm," + (int)System.Math.Round((double)UnitConverter.ModelUnitsToMillimetersF(shape.BodyProperties.Inset.Top)) + "mm," + (int)System.Math.Round((double)UnitConverter.ModelUnitsToMillimetersF(shape.BodyProperties.Inset.Right)) + "mm," + (int)System.Math.Round((double)UnitConverter.ModelUnitsToMillimetersF(shape.BodyProperties.Inset.Bottom)) + "mm");
                if (shape.TextBox != null)
                    WriteInsideWordProcessingGroup("txbxContent", delegate {
                        // The text box's own piece table is exported through the exporter's normal
                        // piece table routine into the txbxContent element.
                        Exporter.PerformExportPieceTable(shape.TextBox.Content.PieceTable, Exporter.ExportPieceTable);
                    });

            });
        }
        /// <summary>
        /// Only horizontal-rule runs get these office attributes. hrpct is the relative width
        /// divided by 100 and is omitted when the width is zero. hralign is omitted for left
        /// alignment and otherwise comes from a table keyed by the binary alignment code. The hr
        /// flag is always written last.
        /// </summary>
        void ProcessHr() {
            if (!run.ContainerProperties.HorizontalRule)
                return;
            if (run.ContainerProperties.HRRelativeHorizontalSize.Width != 0)
                Exporter.WriteOfficeAttributeString("hrpct", run.ContainerProperties.HRRelativeHorizontalSize.Width / 100);
            if (run.ContainerProperties.HRHorizontalPositionAlignment != DrawingObjectHorizontalPositionAlignment.Left)
                Exporter.WriteOfficeAttributeString("hralign", WordProcessingMLBaseExporter.hrAlignTable.Value[new Internal.HorizontalLineObjectHelper().GetHorizontalAlignmentToBinary(run.ContainerProperties.HRHorizontalPositionAlignment)].WordMLValue);
            if (run.ContainerProperties.HorizontalRuleStandardDisplay)
                Exporter.WriteOfficeAttributeString("hrstd", run.ContainerProperties.HorizontalRuleStandardDisplay);
            if (run.ContainerProperties.NoShade)
                Exporter.WriteOfficeAttributeString("hrnoshade", run.ContainerProperties.NoShade);
            Exporter.WriteOfficeAttributeString("hr", true);
        }

        /// <summary>
        /// bwmode is omitted for Auto, and every OpenXml mode not listed in ConvertBlackWhiteMode
        /// also maps to Auto.
        /// </summary>
        void ProcessBwMode(ModelShapeBase modelShape) {
            OpenXmlBlackWhiteMode blackWhiteMode = modelShape.ShapeProperties.BlackAndWhiteMode;
            VmlBlackAndWhiteMode bwMode = this.ConvertBlackWhiteMode(blackWhiteMode);
            if (bwMode != VmlBlackAndWhiteMode.Auto)
                Exporter.WriteAttributeString("bwmode", OpenXmlExporterBase.VmlBlackAndWhiteModeTable[bwMode]);
        }
        VmlBlackAndWhiteMode ConvertBlackWhiteMode(OpenXmlBlackWhiteMode mode) {
            switch (mode) {
                case OpenXmlBlackWhiteMode.BlackGrayscale:
                    return VmlBlackAndWhiteMode.BlackGrayscale;
                case OpenXmlBlackWhiteMode.BlackTextAndLines:
                    return VmlBlackAndWhiteMode.BlackTextAndLines;
                case OpenXmlBlackWhiteMode.BlackWhite:
                    return VmlBlackAndWhiteMode.BlackWhite;
                case OpenXmlBlackWhiteMode.GrayOutline:
                    return VmlBlackAndWhiteMode.GrayOutline;
                case OpenXmlBlackWhiteMode.GrayscaleWhite:
                    return VmlBlackAndWhiteMode.GrayscaleWhite;
                case OpenXmlBlackWhiteMode.Gray:
                    return VmlBlackAndWhiteMode.Gray;
                case OpenXmlBlackWhiteMode.White:
                    return VmlBlackAndWhiteMode.White;
                case OpenXmlBlackWhiteMode.Hide:
                    return VmlBlackAndWhiteMode.Hide;
                case OpenXmlBlackWhiteMode.ColorOrWhite:
                    return VmlBlackAndWhiteMode.ColorOrWhite;
                case OpenXmlBlackWhiteMode.ColorOrRevGray:
                    return VmlBlackAndWhiteMode.ColorOrRevGray;
                default:
                    return VmlBlackAndWhiteMode.Auto;
            }
        }

        void ProcessCoordOrigin(GroupShapeProperties groupShapeProperties) {
            ProcessCoordOriginInEmu(groupShapeProperties.ChildTransform2D.OffsetX, groupShapeProperties.ChildTransform2D.OffsetY);
        }
        /// <summary>
        /// The attribute is skipped only when both offsets are zero; a single non-zero offset
        /// writes both values, converted to EMU in invariant culture.
        /// </summary>
        void ProcessCoordOriginInEmu(float offsetXInModelUnit, float offsetYInModelUnit) {
            if (offsetXInModelUnit != 0 || offsetYInModelUnit != 0)
                Exporter.WriteAttributeString("coordorigin", $"{UnitConverter.ModelUnitsToEmuF(offsetXInModelUnit).ToString(System.Globalization.CultureInfo.InvariantCulture)},{UnitConverter.ModelUnitsToEmuF(offsetYInModelUnit).ToString(System.Globalization.CultureInfo.InvariantCulture)}");
        }
        void ProcessCoordSize(GroupShapeProperties groupShapeProperties) {
            ProcessCoordSizeInEmu(groupShapeProperties.ChildTransform2D.Cx, groupShapeProperties.ChildTransform2D.Cy);
        }
        /// <summary>
        /// Converts to EMU and delegates; the float overload below expects values that are already
        /// in EMU.
        /// </summary>
        void ProcessCoordSizeInEmu(float widthInModelUnit, float heightInModelUnit) {
            ProcessCoordSize((float)UnitConverter.ModelUnitsToEmuF(widthInModelUnit), (float)UnitConverter.ModelUnitsToEmuF(heightInModelUnit));
        }
        void ProcessCoordSize(float width, float height) {
            if (width != 0 || height != 0)
                Exporter.WriteAttributeString("coordsize", $"{width.ToString(System.Globalization.CultureInfo.InvariantCulture)},{height.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
        }

        /// <summary>
        /// allowincell is set to true when the layout is in a table cell. A watermark whose
        /// paragraph lies in a cell gets an explicit false. In all other cases nothing is written.
        /// </summary>
        void ProcessAllowInCell() {
            if (run.ContainerProperties.LayoutInTableCell)
                Exporter.WriteOfficeAttributeString("allowincell", true);
            else if (run.DrawingObject.IsWatermark && run.Paragraph.GetCell() != null)
                Exporter.WriteOfficeAttributeString("allowincell", false);
        }

        /// <summary>
        /// Only the non-default false value is written.
        /// </summary>
        void ProcessAllowOverlap() {
            if (!run.ContainerProperties.AllowOverlap)
                Exporter.WriteOfficeAttributeString("allowoverlap", false);
        }

        void ProcessFillAttribute(IDrawingFill drawingFill) {
            Exporter.FillExporter.ExportFillAtributes(drawingFill);
        }

        void ProcessFillEffects(IDrawingFill drawingFill) {
            Exporter.FillExporter.ExportFillTag(drawingFill);
        }
        void ProcessOutline(OutlineInfo actualOutline, DrawingColor outlineColor) {
            Exporter.StrokeExporter.ExportStrokeAtributes(actualOutline, outlineColor);
        }
        void ProcessOutlineEffects(OutlineInfo actualOutline, DrawingColor outlineColor) {
            Exporter.StrokeExporter.ExportStrokeTag(actualOutline, outlineColor);
        }
        /// <summary>
        /// The root shape gets its path size from GetContainerSize; nested shapes use their
        /// transform size, converted to EMU only when the run's root object is a group. The check
        /// looks at the run's root, not at the shape's direct parent, so shapes inside a canvas
        /// keep their raw size.
        /// </summary>
        void ProcessPathAttributes(ModelShape shape) {
            ShapeProperties shapeProps = shape.ShapeProperties;
            bool isGroup = this.Run.DrawingObject is ModelGroup;
            float shapeWidth = isGroup ? UnitConverter.ModelUnitsToEmuF(shapeProps.Transform2D.Cx) : shapeProps.Transform2D.Cx;
            float shapeHeight = isGroup ? UnitConverter.ModelUnitsToEmuF(shapeProps.Transform2D.Cy) : shapeProps.Transform2D.Cy;
            SizeF size = IsRootObject(shape) ? GetContainerSize(shape) : new SizeF(shapeWidth, shapeHeight);
            Exporter.PathExporter.ExportPathAttributes(shapeProps, size);
        }

        /// <summary>
        /// Uses the first custom geometry path's width and height when a path exists, and otherwise
        /// the run's extent.
        /// </summary>
        SizeF GetContainerSize(ModelShape shape) {
            ModelShapePath first = shape.ShapeProperties.CustomGeometry.Paths.First;
            if (first != null)
                return new SizeF((float)first.Width, (float)first.Height);
            else
                return new SizeF(run.ContainerProperties.ExtentWidth, run.ContainerProperties.ExtentHeight);
        }
         void ProcessPath(ShapeProperties shapeProperties) {
        }
        void ProcessLocks(PictureLocks pictureLocks) {
            Exporter.PictureLocksExporter.Export(pictureLocks);
        }

        void ProcessLocks(ShapeLocks shapeLocks) {
            Exporter.ShapeLocksExporter.Export(shapeLocks);
        }

        void ProcessLocks(ConnectionShapeLocks connectionShapeLocks) {
            Exporter.ConnectionLocksExporter.Export(connectionShapeLocks);
        }

        void ProcessLocks(GroupShapeLocks groupShapeLocks) {
            Exporter.GroupLocksExporter.Export(groupShapeLocks);
        }

        /// <summary>
        /// Looks up the theme outline by the style's line reference index and merges it with the
        /// shape's own outline through ActualOutlineHelper.
        /// </summary>
        OutlineInfo GetOutlineInfo(Outline shapeOutline, ShapeStyle shapeStyle) {
            Outline themeOutline = Exporter.DocumentModel.OfficeTheme.FormatScheme.GetOutline(shapeStyle.LineReferenceIdx);
            return ActualOutlineHelper.MergeOutline(shapeOutline, themeOutline);
        }
        /// <summary>
        /// When the shape's outline fill is None, the style's line color is used; otherwise the
        /// outline's own color is used.
        /// </summary>
        DrawingColor GetOutlineColor(Outline shapeOutline, ShapeStyle shapeStyle) {
            return shapeOutline.Fill.FillType == DrawingFillType.None ? (DrawingColor)shapeStyle.LineColor : (DrawingColor)shapeOutline.Color;
        }
        /// <summary>
        /// Picture outlines go straight to the stroke element without any theme lookup.
        /// </summary>
        void ProcessOutlineEffects(Outline shapeOutline) {
            Exporter.StrokeExporter.ExportStrokeTag(shapeOutline.Info, shapeOutline.Color);
        }
        /// <summary>
        /// The alt attribute is written only for non-empty alt text.
        /// </summary>
        void ProcessAltText(IDrawingObject drawingObject) {
            if (!string.IsNullOrEmpty(drawingObject.NonVisualDrawingProperties.AltText))
                Exporter.WriteAttributeString("alt", drawingObject.NonVisualDrawingProperties.AltText);
        }
        /// <summary>
        /// Builds href from NavigateUri plus "#" and the anchor when an anchor exists; for example,
        /// "page" with anchor "top" gives "page#top", and an empty URI with that anchor gives
        /// "#top". Target and title are written only when non-empty.
        /// </summary>
        void ProcessHyperlink() {
            if (run.DrawingObjectProperties.ClickHyperlink == null)
                return;
            HyperlinkInfo clickHyperlink = run.DrawingObjectProperties.ClickHyperlink.Info;
            string link = clickHyperlink.NavigateUri;
            if (!string.IsNullOrEmpty(clickHyperlink.Anchor))
                link += "#" + clickHyperlink.Anchor;
            if (!string.IsNullOrEmpty(link))
                Exporter.WriteAttributeString("href", link);
            if (!string.IsNullOrEmpty(clickHyperlink.Target))
                Exporter.WriteAttributeString("target", clickHyperlink.Target);
            if (!string.IsNullOrEmpty(clickHyperlink.ToolTip))
                Exporter.WriteAttributeString("title", clickHyperlink.ToolTip);
        }
        /// <summary>
        /// Pairs with ProcessHyperlink: any click hyperlink also marks the shape as a button.
        /// </summary>
        void ProcessButton() {
            if (run.DrawingObjectProperties.ClickHyperlink != null)
                Exporter.WriteOfficeAttributeString("button", true);
        }
        /// <summary>
        /// Wrap types missing from the table, or mapped to "none", write no wrap element. Through
        /// and tight wrapping add anchory="line". The side attribute is written only for
        /// wrap-around runs whose side is not both-sides.
        /// </summary>
        void ProcessWrap() {
            DrawingObjectTextWrapType wrapType = run.TextWrap.Type;
            string result = GetWrapType(wrapType);
            if (string.IsNullOrEmpty(result) || result == "none")
                return;
            WriteInsideW10Group("wrap", delegate {
                Exporter.WriteAttributeString("type", result);
                if (wrapType == DrawingObjectTextWrapType.Through || wrapType == DrawingObjectTextWrapType.Tight)
                    Exporter.WriteAttributeString("anchory", "line");
                WrapAround wrapAround = run.TextWrap as WrapAround;
                if (wrapAround != null) {
                    string side = GetWrapSide(wrapAround.WrapSide);
                    if(!string.IsNullOrEmpty(side) && side != "both-sides") 
                        Exporter.WriteAttributeString("side", side);
                }
            });
        }
        /// <summary>
        /// Only Line presets get from and to. When the run's root is a group, the ends come from
        /// the connector's original transform in EMU with no unit. Otherwise they come from the
        /// run's offsets and extents in points; for example, a 10pt left offset with a 50pt width
        /// gives a from x of "10pt" and a to x of "60pt".
        /// </summary>
        void ProcessLineShapeProperties(ModelConnector connector) {
            ShapePreset shapeType = connector.ShapeProperties.ShapeType;
            if (shapeType != ShapePreset.Line) return;
            string left;
            string top;
            string right;
            string bottom;
            if (run.DrawingObject.Type == DrawingObjectType.Group) {
                Office.Drawing.Transform2D transform = Internal.BinaryDrawingObjectExportHelper.GetOriginalTransform(connector.ShapeProperties.Transform2D);
                left = Exporter.DocumentModel.UnitConverter.ModelUnitsToEmuF(transform.OffsetX).ToString(System.Globalization.CultureInfo.InvariantCulture);
                top = Exporter.DocumentModel.UnitConverter.ModelUnitsToEmuF(transform.OffsetY).ToString(System.Globalization.CultureInfo.InvariantCulture);
                right = Exporter.DocumentModel.UnitConverter.ModelUnitsToEmuF(transform.OffsetX + transform.Cx).ToString(System.Globalization.CultureInfo.InvariantCulture);
                bottom = Exporter.DocumentModel.UnitConverter.ModelUnitsToEmuF(transform.OffsetY + transform.Cy).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else {
                left = (Exporter.DocumentModel.UnitConverter.ModelUnitsToPointsF(run.ContainerProperties.HorizontalOffset)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt";
                top = (Exporter.DocumentModel.UnitConverter.ModelUnitsToPointsF(run.ContainerProperties.VerticalOffset)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt";
                right = (Exporter.DocumentModel.UnitConverter.ModelUnitsToPointsF(run.ContainerProperties.HorizontalOffset + run.ContainerProperties.ExtentWidth)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt";
                bottom = (Exporter.DocumentModel.UnitConverter.ModelUnitsToPointsF(run.ContainerProperties.VerticalOffset + run.ContainerProperties.ExtentHeight)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt";
            }
            Exporter.WriteAttributeString("from", left + "," + top);
            Exporter.WriteAttributeString("to", right + "," + bottom);
        }
        /// <summary>
        /// Returns an empty string when the wrap type has no table entry; ProcessWrap treats that
        /// as no wrap.
        /// </summary>
        string GetWrapType(DrawingObjectTextWrapType wrapType) {
            WordProcessingMLValue value;
            if (!WordProcessingMLBaseExporter.drawingObjectTextWrapTypeTable.Value.TryGetValue(wrapType, out value))
                return string.Empty;
            return value.WordMLValue;
        }

        /// <summary>
        /// Returns an empty string for sides missing from the table, so no side attribute is
        /// written.
        /// </summary>
        string GetWrapSide(DrawingObjectTextWrapSide wrapSide) {
            WordProcessingMLValue value;
            if (!WordProcessingMLBaseExporter.drawingObjectTextWrapSideTable.Value.TryGetValue(wrapSide, out value))
                return string.Empty;
            return value.WordMLValue;
        }
        /// <summary>
        /// An o:lock element with aspectratio is written only when the graphic frame forbids
        /// changing the aspect ratio.
        /// </summary>
        void ProcessLockAspectRatio() {
            if (!run.GraphicFrameProperties.Locks.NoChangeAspect)
                return;
            WriteInsideOfficeGroup("lock", delegate { Exporter.WriteAttributeString("aspectratio", true); });
        }
        /// <summary>
        /// A locked anchor is marked by an empty anchorlock element.
        /// </summary>
        void ProcessLocked() {
            if (run.ContainerProperties.Locked)
                WriteInsideW10Group("anchorlock", delegate {
                });
        }
        /// <summary>
        /// Writes src, an o:title value, the luminance adjustments and the crop, in that order;
        /// subclasses may replace the whole element.
        /// </summary>
        protected virtual void ProcessImageData(string imagePath, DrawingBlipFill blipFill) {
            WriteInsideVMLGroup("imagedata", delegate {
                Exporter.WriteAttributeString("src", imagePath);
                Exporter.WriteOfficeAttributeString("title");
                ProcessLuminanceEffect(blipFill.Blip.Effects);
                ProcessSourceRect(blipFill.SourceRectangle);
            });
        }
        /// <summary>
        /// Only the first luminance effect is used. Its contrast and brightness pass through the
        /// import helper's binary conversions and are written with an "f" suffix as gain and
        /// blacklevel.
        /// </summary>
        protected void ProcessLuminanceEffect(DrawingEffectCollection effects) {
            LuminanceEffect effect = GetLuminanceEffect(effects);
            if (effect == null)
                return;
            int gain = Internal.DrawingEffectsImportHelper.ContrastFromModelUnitsToBinary(effect.Contrast);
            Exporter.WriteStringValue("gain", $"{gain}f");
            int blacklevel = Internal.DrawingEffectsImportHelper.BrightnessFromModelUnitsToBinary(effect.Bright);
            Exporter.WriteStringValue("blacklevel", $"{blacklevel}f");
        }
        /// <summary>
        /// Returns the first LuminanceEffect in the collection, or null when none exists.
        /// </summary>
        LuminanceEffect GetLuminanceEffect(DrawingEffectCollection effects) {
            foreach (IDrawingEffect effect in effects) {
                LuminanceEffect luminance = effect as LuminanceEffect;
                if (luminance != null)
                    return luminance;
            }
            return null;
        }
        /// <summary>
        /// No crop attributes are written when all four offsets are zero; otherwise all four are
        /// written, including any that are zero.
        /// </summary>
        protected void ProcessSourceRect(Office.Model.RectangleOffset rectangleOffset) {
            if (rectangleOffset.BottomOffset == 0 && rectangleOffset.LeftOffset == 0 && rectangleOffset.RightOffset == 0 && rectangleOffset.TopOffset == 0)
                return;
            Exporter.WriteAttributeString("croptop", ConvertThousandthOfPercentToFixedPointStringWithRound(rectangleOffset.TopOffset));
            Exporter.WriteAttributeString("cropbottom", ConvertThousandthOfPercentToFixedPointStringWithRound(rectangleOffset.BottomOffset));
            Exporter.WriteAttributeString("cropleft", ConvertThousandthOfPercentToFixedPointStringWithRound(rectangleOffset.LeftOffset));
            Exporter.WriteAttributeString("cropright", ConvertThousandthOfPercentToFixedPointStringWithRound(rectangleOffset.RightOffset));
        }
        /// <summary>
        /// Writes the type attribute as a "#" reference to the shapetype id; it is omitted for a
        /// null or empty id.
        /// </summary>
        void ProcessType(string shapeTypeId) {
            if (string.IsNullOrEmpty(shapeTypeId))
                return;
            Exporter.WriteAttributeString("type", "#" + shapeTypeId);
        }
        void ProcessPreferRelative(NonVisualPictureProperties pictureProperties) {
            Exporter.WriteOfficeAttributeString("preferrelative", pictureProperties.PreferRelativeResize);
        }
        /// <summary>
        /// The root object takes its name from the run's properties, and nested objects use their
        /// own. The final name is written as the id attribute and returned, so callers can reuse
        /// it.
        /// </summary>
        protected virtual string ProcessName(IDrawingObject drawingObject, int id) {
            string name = IsRootObject(drawingObject) ? run.DrawingObjectProperties.Name : drawingObject.NonVisualDrawingProperties.Name;
            string s = GenerateDrawingObjectName(name, drawingObject, id);
            Exporter.WriteAttributeString("id", s);
            return s;
        }
        void ProcessEditAs() {
            Exporter.WriteAttributeString("editas", "canvas");
        }
        void ProcessShapeId(int id) {
            Exporter.WriteOfficeAttributeString("spid", GetId(id));
        }
        /// <summary>
        /// Adds 1025 to the running id; for example, id 0 gives "_x0000_s1025" and id 3 gives
        /// "_x0000_s1028".
        /// </summary>
        string GetId(int id) {
            int offset = 1025;
            return $"_x0000_s{id + offset}";
        }
        /// <summary>
        /// A non-empty name that the exporter accepts as valid is kept. Otherwise pictures become
        /// "Picture 4", charts "Chart 4", text-box shapes "Text Box 4" and other shapes or
        /// connectors take their preset name, such as "Ellipse 4", for id 4. Groups and canvases
        /// reuse the spid-style string from GetId.
        /// </summary>
        protected string GenerateDrawingObjectName(string name, IDrawingObject drawingObject, int id) {
            if (!string.IsNullOrEmpty(name) && Exporter.IsValidName(name))
                return name;
            else {
                string drawingObjectName = string.Empty;
                if (drawingObject.Type == DrawingObjectType.Picture)
                    drawingObjectName = "Picture";
                else if (drawingObject.Type == DrawingObjectType.Chart)
                    drawingObjectName = "Chart";
                else if (drawingObject.Type == DrawingObjectType.Shape) {
                    if (((ModelShape)drawingObject).TextBox != null)
                        drawingObjectName = "Text Box";
                    else
                        drawingObjectName = ((ModelShape)drawingObject).ShapeProperties.ShapeType.ToString();
                }
                else if(drawingObject.Type == DrawingObjectType.Connector)
                    drawingObjectName = ((ModelConnector)drawingObject).ShapeProperties.ShapeType.ToString();
                else if (drawingObject.Type == DrawingObjectType.Group || drawingObject.Type == DrawingObjectType.Canvas)
                    return GetId(id);
                return $"{drawingObjectName} {id}";
            }
        }
        /// <summary>
        /// Scales a thousandth-of-percent value by 65536/100000 through MulDivRound and adds an "f"
        /// suffix; for example, 50000 becomes "32768f".
        /// </summary>
        string ConvertThousandthOfPercentToFixedPointStringWithRound(int value) {
            long newValue = IxriVik.Utils.MathUtils.MulDivRound(value, 65536, 100000);
            return $"{newValue}f";
        }

        /// <summary>
        /// Compares by reference, because == on interface-typed operands is reference equality;
        /// only the run's own object counts as root.
        /// </summary>
        protected bool IsRootObject(IDrawingObject drawingObject) => this.run.DrawingObject == drawingObject;

        #region IOleObjectContentVisitor Members

        /// <summary>
        /// Writes an office OLEObject element. ProgID has invalid URI characters removed, and
        /// ShapeID is the name stored earlier by ProcessPictureProperties. Linked objects also get
        /// an update mode, a link type, a LockedField element holding "false" only when updates are
        /// not locked, and field codes. " \a" is appended to the field codes only for Always
        /// updates.
        /// </summary>
        public void Visit(IOleObject oleObject) {
            WriteInsideOfficeGroup("OLEObject", delegate {
                Exporter.WriteAttributeString("Type", oleObject.ConnectionType == OleConnectionType.Embed ? "Embed" : "Link");
                Exporter.WriteAttributeString("ProgID", CYMENEX.Utils.XmlBasedExporterUtils.Instance.RemoveInvalidUriCharacters(oleObject.Type));
                Exporter.WriteAttributeString("ShapeID", oleObject.ReferenceShapeName);
                Exporter.WriteAttributeString("DrawAspect", oleObject.DrawAspect == OleDrawAspect.Content ? "Content" : "Icon");
                Exporter.WriteAttributeString("ObjectID", oleObject.Id);
                this.ExportOleObjectRelsId(oleObject);
                if (oleObject.ConnectionType == OleConnectionType.Link) {
                    Exporter.WriteAttributeString("UpdateMode", oleObject.UpdateMode == OleUpdateMode.Always ? "Always" : "OnCall");
                    WriteInsideOfficeGroup("LinkType", delegate { Exporter.DocumentContentWriter.WriteRaw(oleObject.LinkType.ToString()); });
                    WriteInsideOfficeGroup("LockedField", delegate {
                        if (!oleObject.UpdateLocked)
                            Exporter.DocumentContentWriter.WriteRaw("false");
                    });
                    WriteInsideOfficeGroup("FieldCodes", delegate {
                        Exporter.DocumentContentWriter.WriteRaw("\\f 0");
                        if (oleObject.UpdateMode == OleUpdateMode.Always)
                            Exporter.DocumentContentWriter.WriteRaw(" \\a");
                    });
                }
            });
        }

        #endregion

        #region IActiveXContentVisitor Members

        /// <summary>
        /// The control element holds whatever ExportActiveXContent writes, followed by the name and
        /// shapeid attributes; license is added only when present.
        /// </summary>
        public void Visit(IActiveX activeX) {
            WriteInsideWPGroup("control",
                delegate {
                    ExportActiveXContent(activeX);
                    Exporter.WriteWpStringAttr("name", activeX.Name);
                    Exporter.WriteWpStringAttr("shapeid", activeX.ReferenceShapeName);
                    if (!string.IsNullOrEmpty(activeX.License))
                        Exporter.WriteWpStringAttr("license", activeX.License);
                }
            );
        }
        #endregion
    }   
}
