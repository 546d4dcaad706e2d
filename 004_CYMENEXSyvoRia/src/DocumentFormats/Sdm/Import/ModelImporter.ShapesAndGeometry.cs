/*
 * Rebuilds drawing-related model objects from a sequential binary stream held in the reader field:
 * effects, colors, gradient stops, shape and group properties, 3D settings, text bodies and custom
 * geometry. Each Read method consumes a fixed sequence of values and either fills an existing
 * model object passed to it or constructs a new one bound to model. The methods nest, so shape
 * properties, for example, read an outline, a fill, an effect style, a transform, the geometry and
 * a guide list in turn. Almost every record begins or ends with an integer that
 * RegisterHistoryTarget pairs with the object just read. Nothing in the stream marks boundaries,
 * so the call order here is the format, and reordering any read shifts every value after it.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
    using CYMENEX.Office;
    using CYMENEX.Office.Drawing;
    using CYMENEX.Office.DrawingML;
    using CYMENEX.Office.History;
    using CYMENEX.SyvoRia.Model;

    public partial class ModelImporter : IHistoryReader {
        #region Drawing Effects
        /// <summary>
        /// Reads one type byte and then exactly the payload that type needs. C# evaluates
        /// constructor arguments left to right, so the argument order in each case fixes the stream
        /// layout. An unrecognised type byte yields null after consuming only that byte. Effects
        /// that carry a color, a fill or a container hand off to ReadDrawingColor, ReadDrawingFill
        /// or ReadContainerEffect, so reading can recurse through nested containers to any depth.
        /// </summary>
        IDrawingEffect ReadDrawingEffectCore() {
            DrawingEffectType effectType = (DrawingEffectType)reader.ReadByte();
            switch (effectType) {
                // AlphaCeiling, AlphaFloor and GrayScale carry no payload and return shared
                // instances from DrawingEffect instead of new objects.
                case DrawingEffectType.AlphaCeiling:
                    return DrawingEffect.AlphaCeilingEffect;
                case DrawingEffectType.AlphaFloor:
                    return DrawingEffect.AlphaFloorEffect;
                case DrawingEffectType.GrayScale:
                    return DrawingEffect.GrayScaleEffect;
                // Consumes four Int32 values, two scaling factors and then two skew angles,
                // followed by two Int64 coordinate shifts, in that order.
                case DrawingEffectType.Transform:
                    return new TransformEffect(
                        new ScalingFactorInfo(reader.ReadInt32(), reader.ReadInt32()),
                        new SkewAnglesInfo(reader.ReadInt32(), reader.ReadInt32()),
                        new CoordinateShiftInfo(reader.ReadInt64(), reader.ReadInt64()));
                case DrawingEffectType.Tint:
                    return new TintEffect(reader.ReadInt32(), reader.ReadInt32());
                // The color is a full nested color record read by ReadDrawingColor: a version id,
                // an index and the color's transform list.
                case DrawingEffectType.SolidColorReplacement:
                    return new SolidColorReplacementEffect(ReadDrawingColor());
                case DrawingEffectType.SoftEdge:
                    return new SoftEdgeEffect(reader.ReadInt64());
                case DrawingEffectType.RelativeOffset:
                    return new RelativeOffsetEffect(reader.ReadInt32(), reader.ReadInt32());
                // The payload is five Int32 opacity values, then the same outer-shadow block that
                // OuterShadow uses: an Int64 and Int32 offset, two Int32 scaling factors, two
                // Int32 skew angles, one alignment byte, an Int64 and a Boolean. Unlike
                // OuterShadow, this case reads no color.
                case DrawingEffectType.Reflection:
                    return new ReflectionEffect(
                        new ReflectionOpacityInfo(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32()),
                        new OuterShadowEffectInfo(
                            new OffsetShadowInfo(reader.ReadInt64(), reader.ReadInt32()),
                            new ScalingFactorInfo(reader.ReadInt32(), reader.ReadInt32()),
                            new SkewAnglesInfo(reader.ReadInt32(), reader.ReadInt32()),
                            (RectangleAlignType)reader.ReadByte(),
                            reader.ReadInt64(),
                            reader.ReadBoolean()));
                // Reads the color first, then the preset byte, then the Int64/Int32 offset pair.
                case DrawingEffectType.PresetShadow:
                    return new PresetShadowEffect(ReadDrawingColor(), (PresetShadowType)reader.ReadByte(), new OffsetShadowInfo(reader.ReadInt64(), reader.ReadInt32()));
                // Reads the same shadow block as the reflection case, but a color record comes
                // before it.
                case DrawingEffectType.OuterShadow:
                    return new OuterShadowEffect(ReadDrawingColor(), new OuterShadowEffectInfo(
                        new OffsetShadowInfo(reader.ReadInt64(), reader.ReadInt32()),
                        new ScalingFactorInfo(reader.ReadInt32(), reader.ReadInt32()),
                        new SkewAnglesInfo(reader.ReadInt32(), reader.ReadInt32()),
                        (RectangleAlignType)reader.ReadByte(),
                        reader.ReadInt64(),
                        reader.ReadBoolean()));
                case DrawingEffectType.Luminance:
                    return new LuminanceEffect(reader.ReadInt32(), reader.ReadInt32());
                // Reads a color record, then the offset pair, then one more Int64.
                case DrawingEffectType.InnerShadow:
                    return new InnerShadowEffect(ReadDrawingColor(), new OffsetShadowInfo(reader.ReadInt64(), reader.ReadInt32()), reader.ReadInt64());
                case DrawingEffectType.HSL:
                    return new HSLEffect(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
                case DrawingEffectType.Glow:
                    return new GlowEffect(ReadDrawingColor(), reader.ReadInt64());
                // The fill record comes before the blend-mode byte, and swapping them would
                // misread both.
                case DrawingEffectType.FillOverlay:
                    return new FillOverlayEffect(ReadDrawingFill(), (BlendMode)reader.ReadByte());
                case DrawingEffectType.Fill:
                    return new FillEffect(ReadDrawingFill());
                // The payload is a single string read by ReadUnicodeString.
                case DrawingEffectType.Effect:
                    return new Effect(ReadUnicodeString());
                case DrawingEffectType.Duotone:
                    return new DuotoneEffect(ReadDrawingColor(), ReadDrawingColor());
                // A nested container carries its own version id, flags, name and effect list, so
                // this case hands off to ReadContainerEffect.
                case DrawingEffectType.Container:
                    return ReadContainerEffect();
                // Reads two color records in sequence, then a Boolean.
                case DrawingEffectType.ColorChange:
                    return new ColorChangeEffect(ReadDrawingColor(), ReadDrawingColor(), reader.ReadBoolean());
                case DrawingEffectType.Blur:
                    return new BlurEffect(reader.ReadInt64(), reader.ReadBoolean());
                // The nested container is read in full before the trailing blend-mode byte.
                case DrawingEffectType.Blend:
                    return new BlendEffect(ReadContainerEffect(), (BlendMode)reader.ReadByte());
                case DrawingEffectType.BiLevel:
                    return new BiLevelEffect(reader.ReadInt32());
                case DrawingEffectType.AlphaReplace:
                    return new AlphaReplaceEffect(reader.ReadInt32());
                case DrawingEffectType.AlphaOutset:
                    return new AlphaOutsetEffect(reader.ReadInt64());
                case DrawingEffectType.AlphaModulateFixed:
                    return new AlphaModulateFixedEffect(reader.ReadInt32());
                // AlphaModulate wraps a whole nested container, so it recurses like Container and
                // Blend.
                case DrawingEffectType.AlphaModulate:
                    return new AlphaModulateEffect(ReadContainerEffect());
                case DrawingEffectType.AlphaInverse:
                    return new AlphaInverseEffect(ReadDrawingColor());
                case DrawingEffectType.AlphaBiLevel:
                    return new AlphaBiLevelEffect(reader.ReadInt32());
                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates a container bound to model and lets ReadContainerEffectCore fill it. Splitting
        /// out the Core method lets ReadDrawingEffectStyle fill a container that the style already
        /// owns.
        /// </summary>
        ContainerEffect ReadContainerEffect() {
            ContainerEffect result = new ContainerEffect(model);
            ReadContainerEffectCore(result);
            return result;
        }

        /// <summary>
        /// Record layout: version id, HasEffectsList flag, ApplyEffectList flag, container type
        /// byte, name string, then the child effect list. The id is registered before any field is
        /// set.
        /// </summary>
        void ReadContainerEffectCore(ContainerEffect effect) {
            RegisterHistoryTarget(reader.ReadInt32(), effect);
            effect.HasEffectsList = reader.ReadBoolean();
            effect.ApplyEffectList = reader.ReadBoolean();
            effect.Type = (DrawingEffectContainerType)reader.ReadByte();
            effect.Name = ReadUnicodeString();
            ReadDrawingEffects(effect.Effects);
        }
        #endregion

        /// <summary>
        /// Uses the same create-then-fill split as containers. ReadDrawingColor makes a new color
        /// for effects, while ReadDrawingColorCore fills colors already owned by a gradient stop,
        /// 3D properties or a shape style.
        /// </summary>
        DrawingColor ReadDrawingColor() {
            DrawingColor color = new DrawingColor(model);
            ReadDrawingColorCore(color);
            return color;
        }

        /// <summary>
        /// Layout: version id, an Int32 passed to SetIndexInitial, then the transform list, which
        /// carries its own version id and count.
        /// </summary>
        void ReadDrawingColorCore(DrawingColor color) {
            RegisterHistoryTarget(reader.ReadInt32(), color);
            color.SetIndexInitial(reader.ReadInt32());
            ReadColorTransforms(color.Transforms);
        }

        #region Color Transforms
        /// <summary>
        /// The count is read before ClearCore, which reads nothing from the stream, so the
        /// collection is emptied and then refilled. A count of zero or less leaves it empty.
        /// Entries with an unknown type byte come back null and are skipped instead of added, so
        /// the final size can be smaller than transformCount.
        /// </summary>
        void ReadColorTransforms(ColorTransformCollection collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int transformCount = reader.ReadInt32();
            collection.ClearCore();
            for (int i = 0; i < transformCount; i++) {
                ColorTransformBase colorTransform = ReadColorTransform();
                if (colorTransform != null)
                    collection.AddInternal(colorTransform);
            }
        }

        /// <summary>
        /// The version id comes before the type byte in the stream. It is read and held while
        /// ReadColorTransformCore consumes the type and value, and it is registered only once the
        /// object exists.
        /// </summary>
        ColorTransformBase ReadColorTransform() {
            int versionId = reader.ReadInt32();
            ColorTransformBase result = ReadColorTransformCore();
            RegisterHistoryTarget(versionId, result);
            return result;
        }

        /// <summary>
        /// Complement, Inverse, Grayscale, Gamma and InverseGamma carry no value, and every other
        /// known type reads exactly one Int32. An unknown type returns null after the type byte.
        /// </summary>
        ColorTransformBase ReadColorTransformCore() {
            ColorTransformType type = (ColorTransformType)reader.ReadByte();
            switch (type) {
                case ColorTransformType.Tint:
                    return new TintColorTransform(reader.ReadInt32());
                case ColorTransformType.Shade:
                    return new ShadeColorTransform(reader.ReadInt32());
                case ColorTransformType.Complement:
                    return new ComplementColorTransform();
                case ColorTransformType.Inverse:
                    return new InverseColorTransform();
                case ColorTransformType.Grayscale:
                    return new GrayscaleColorTransform();
                case ColorTransformType.Alpha:
                    return new AlphaColorTransform(reader.ReadInt32());
                case ColorTransformType.AlphaOffset:
                    return new AlphaOffsetColorTransform(reader.ReadInt32());
                case ColorTransformType.AlphaModulation:
                    return new AlphaModulationColorTransform(reader.ReadInt32());
                case ColorTransformType.Hue:
                    return new HueColorTransform(reader.ReadInt32());
                case ColorTransformType.HueOffset:
                    return new HueOffsetColorTransform(reader.ReadInt32());
                case ColorTransformType.HueModulation:
                    return new HueModulationColorTransform(reader.ReadInt32());
                case ColorTransformType.Luminance:
                    return new LuminanceColorTransform(reader.ReadInt32());
                case ColorTransformType.LuminanceOffset:
                    return new LuminanceOffsetColorTransform(reader.ReadInt32());
                case ColorTransformType.LuminanceModulation:
                    return new LuminanceModulationColorTransform(reader.ReadInt32());
                case ColorTransformType.Saturation:
                    return new SaturationColorTransform(reader.ReadInt32());
                case ColorTransformType.SaturationOffset:
                    return new SaturationOffsetColorTransform(reader.ReadInt32());
                case ColorTransformType.SaturationModulation:
                    return new SaturationModulationColorTransform(reader.ReadInt32());
                case ColorTransformType.Red:
                    return new RedColorTransform(reader.ReadInt32());
                case ColorTransformType.RedOffset:
                    return new RedOffsetColorTransform(reader.ReadInt32());
                case ColorTransformType.RedModulation:
                    return new RedModulationColorTransform(reader.ReadInt32());
                case ColorTransformType.Green:
                    return new GreenColorTransform(reader.ReadInt32());
                case ColorTransformType.GreenOffset:
                    return new GreenOffsetColorTransform(reader.ReadInt32());
                case ColorTransformType.GreenModulation:
                    return new GreenModulationColorTransform(reader.ReadInt32());
                case ColorTransformType.Blue:
                    return new BlueColorTransform(reader.ReadInt32());
                case ColorTransformType.BlueOffset:
                    return new BlueOffsetColorTransform(reader.ReadInt32());
                case ColorTransformType.BlueModulation:
                    return new BlueModulationColorTransform(reader.ReadInt32());
                case ColorTransformType.Gamma:
                    return new GammaColorTransform();
                case ColorTransformType.InverseGamma:
                    return new InverseGammaColorTransform();
                default:
                    return null;
            }
        }
        #endregion

        /// <summary>
        /// Clears the collection, then reads count stops. ReadDrawingGradientStop always builds a
        /// fresh stop and has no null path, so each iteration adds one entry.
        /// </summary>
        void ReadGradientStops(GradientStopCollection collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            collection.ClearCore();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                DrawingGradientStop stop = ReadDrawingGradientStop();
                collection.AddInternal(stop);
            }
        }

        /// <summary>
        /// Unlike a color transform, the stop is constructed before its id is read, because its
        /// constructor consumes nothing from the stream. Layout: id, then a nested color record
        /// filled into the stop's own Color, then the Int32 position.
        /// </summary>
        DrawingGradientStop ReadDrawingGradientStop() {
            DrawingGradientStop result = new DrawingGradientStop(model);
            RegisterHistoryTarget(reader.ReadInt32(), result);
            ReadDrawingColorCore(result.Color);
            result.Position = reader.ReadInt32();
            return result;
        }

        /// <summary>
        /// Order: id, index, outline, fill, effect style, 2D transform, custom geometry, preset
        /// adjust list. ReadConnectionShapeProperties depends on this whole block ending before its
        /// own preset byte.
        /// </summary>
        void ReadShapeProperties(ShapeProperties properties) {
            RegisterHistoryTarget(reader.ReadInt32(), properties);
            properties.SetIndexInitial(reader.ReadInt32());
            ReadOutline(properties.Outline);
            properties.Fill = ReadDrawingFill();
            ReadDrawingEffectStyle(properties.EffectStyle);
            ReadTransform2D(properties.Transform2D);
            ReadShapeCustomGeometry(properties.CustomGeometry);
            ReadShapeGuideList(properties.PresetAdjustList);
        }

        /// <summary>
        /// Connection properties are ordinary shape properties followed by one byte giving the
        /// shape preset.
        /// </summary>
        void ReadConnectionShapeProperties(ConnectionShapeProperties properties) {
            ReadShapeProperties(properties);
            properties.SetShapeTypeCore((ShapePreset)reader.ReadByte());
        }

        /// <summary>
        /// Shares the opening id, index, fill and effect style with ReadShapeProperties but has no
        /// outline, custom geometry or adjust list. It reads two transforms, the group's own first
        /// and then the child transform.
        /// </summary>
        void ReadGroupShapeProperties(GroupShapeProperties properties) {
            RegisterHistoryTarget(reader.ReadInt32(), properties);
            properties.SetIndexInitial(reader.ReadInt32());
            properties.Fill = ReadDrawingFill();
            ReadDrawingEffectStyle(properties.EffectStyle);
            ReadTransform2D(properties.Transform2D);
            ReadTransform2D(properties.ChildTransform2D);
        }

        /// <summary>
        /// Layout: id, index, fill. The Fill property is assigned the result of ReadDrawingFill
        /// instead of being filled in place.
        /// </summary>
        void ReadOutline(Outline outline) {
            RegisterHistoryTarget(reader.ReadInt32(), outline);
            outline.SetIndexInitial(reader.ReadInt32());
            outline.Fill = ReadDrawingFill();
        }

        /// <summary>
        /// The style has no version id of its own. The container, scene 3D and shape 3D records
        /// each carry theirs and are read in that order.
        /// </summary>
        void ReadDrawingEffectStyle(DrawingEffectStyle style) {
            ReadContainerEffectCore(style.ContainerEffect);
            ReadScene3DProperties(style.Scene3DProperties);
            ReadShape3DProperties(style.Shape3DProperties);
        }

        #region Scene 3D Properties
        /// <summary>
        /// After the id come three Int32 values passed to the three Assign...Index calls. Then come
        /// the backdrop plane's anchor point, normal vector and up vector, each a vector record.
        /// </summary>
        void ReadScene3DProperties(Scene3DProperties properties) {
            RegisterHistoryTarget(reader.ReadInt32(), properties);
            properties.AssignInfoIndex(reader.ReadInt32());
            properties.AssignCameraRotationInfoIndex(reader.ReadInt32());
            properties.AssignLightRigRotationInfoIndex(reader.ReadInt32());
            ReadScene3DVector(properties.BackdropPlane.AnchorPoint);
            ReadScene3DVector(properties.BackdropPlane.NormalVector);
            ReadScene3DVector(properties.BackdropPlane.UpVector);
        }

        /// <summary>
        /// Each vector is an id followed by three Int64 coordinates in X, Y, Z order.
        /// </summary>
        void ReadScene3DVector(Scene3DVector vector) {
            RegisterHistoryTarget(reader.ReadInt32(), vector);
            vector.X = reader.ReadInt64();
            vector.Y = reader.ReadInt64();
            vector.Z = reader.ReadInt64();
        }
        #endregion

        #region Shape 3D properties
        /// <summary>
        /// Layout: id, three Int64 values (extrusion height, contour width, depth), a material
        /// byte, top bevel, bottom bevel, then the contour and extrusion colors filled into the
        /// existing color objects. ReadText3D also calls this for a freshly built instance.
        /// </summary>
        void ReadShape3DProperties(Shape3DProperties properties) {
            RegisterHistoryTarget(reader.ReadInt32(), properties);
            properties.ExtrusionHeight = reader.ReadInt64();
            properties.ContourWidth = reader.ReadInt64();
            properties.ShapeDepth = reader.ReadInt64();
            properties.PresetMaterial = (PresetMaterialType)reader.ReadByte();
            ReadShapeBevel3DProperties(properties.TopBevel);
            ReadShapeBevel3DProperties(properties.BottomBevel);
            ReadDrawingColorCore(properties.ContourColor);
            ReadDrawingColorCore(properties.ExtrusionColor);
        }

        /// <summary>
        /// A bevel is an id, a preset byte, then an Int64 width and an Int64 height.
        /// </summary>
        void ReadShapeBevel3DProperties(ShapeBevel3DProperties properties) {
            RegisterHistoryTarget(reader.ReadInt32(), properties);
            properties.PresetType = (PresetBevelType)reader.ReadByte();
            properties.Width = reader.ReadInt64();
            properties.Height = reader.ReadInt64();
        }
        #endregion

        #region Text properties
        /// <summary>
        /// Reads the body properties, then the list styles, then the paragraphs. None of the three
        /// blocks has a length prefix, so each must be read completely before the next one starts.
        /// </summary>
        void ReadTextProperties(TextProperties properties) {
            ReadTextBodyProperties(properties.BodyProperties);
            ReadTextListStyles(properties.ListStyles);
            ReadTextParagraphs(properties.Paragraphs);
        }

        /// <summary>
        /// Reads two version ids: one for the body properties, followed by their index, and one for
        /// the Inset, which then reads its own fields directly from reader. PresetTextWarp is
        /// stored as an Int16, not as a byte like the other enums here.
        /// </summary>
        void ReadTextBodyProperties(DrawingTextBodyProperties properties) {
            RegisterHistoryTarget(reader.ReadInt32(), properties);
            properties.SetIndexInitial(reader.ReadInt32());
            RegisterHistoryTarget(reader.ReadInt32(), properties.Inset);
            properties.Inset.Read(reader);
            ReadScene3DProperties(properties.Scene3D);
            properties.SetText3DCore(ReadText3D());
            properties.SetAutoFitCore(ReadTextAutoFit());
            properties.PresetTextWarp = (DrawingPresetTextWarp)reader.ReadInt16();
            ReadShapeGuideList(properties.PresetAdjustValues);
        }

        /// <summary>
        /// Nine level styles always follow the default one, with no count in the stream. They are
        /// read into indexes 0 to 8.
        /// </summary>
        void ReadTextListStyles(DrawingTextListStyles listStyles) {
            ReadTextParagraphProperties(listStyles.DefaultParagraphStyle);
            for (int i = 0; i < 9; i++)
                ReadTextParagraphProperties(listStyles[i]);
        }

        /// <summary>
        /// Appends paragraphs to the collection as it stands. There is no ClearCore call here,
        /// unlike the list readers for geometry.
        /// </summary>
        void ReadTextParagraphs(DrawingTextParagraphCollection collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                DrawingTextParagraph paragraph = ReadTextParagraph();
                collection.AddInternal(paragraph);
            }
        }

        /// <summary>
        /// Layout: id, paragraph properties, end-run character properties, two apply flags, then
        /// the runs. The flags come after both property blocks, so they cannot be used to decide
        /// whether to read those blocks.
        /// </summary>
        DrawingTextParagraph ReadTextParagraph() {
            DrawingTextParagraph result = new DrawingTextParagraph(model);
            RegisterHistoryTarget(reader.ReadInt32(), result);
            ReadTextParagraphProperties(result.ParagraphProperties);
            ReadTextCharacterProperties(result.EndRunProperties);
            result.ApplyParagraphProperties = reader.ReadBoolean();
            result.ApplyEndRunProperties = reader.ReadBoolean();
            ReadTextRuns(result.Runs);
            return result;
        }

        /// <summary>
        /// Here the type byte comes first, then any id. Automatic registers its id against the
        /// shared DrawingText3D.Automatic instance. FlatText reads its id before the Int64 its
        /// constructor consumes. Shape3d reads no separate id because ReadShape3DProperties reads
        /// one. An unknown byte returns null.
        /// </summary>
        IDrawingText3D ReadText3D() {
            DrawingText3DType type = (DrawingText3DType)reader.ReadByte();
            switch (type) {
                case DrawingText3DType.Automatic:
                    RegisterHistoryTarget(reader.ReadInt32(), DrawingText3D.Automatic);
                    return DrawingText3D.Automatic;
                case DrawingText3DType.FlatText:
                    int versionId = reader.ReadInt32();
                    DrawingText3DFlatText result = new DrawingText3DFlatText(reader.ReadInt64());
                    RegisterHistoryTarget(versionId, result);
                    return result;
                case DrawingText3DType.Shape3d:
                    Shape3DProperties shape3D = new Shape3DProperties(model);
                    ReadShape3DProperties(shape3D);
                    return shape3D;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unlike ReadText3D, the id comes before the type byte, so it is consumed in every case,
        /// including an unknown type that returns null. Automatic, None and Shape return shared
        /// instances. Only Normal builds a new object, and it then reads two Int32 values: font
        /// scale, then line space reduction.
        /// </summary>
        IDrawingTextAutoFit ReadTextAutoFit() {
            int versionId = reader.ReadInt32();
            DrawingTextAutoFitType type = (DrawingTextAutoFitType)reader.ReadByte();
            switch (type) {
                case DrawingTextAutoFitType.Automatic:
                    RegisterHistoryTarget(versionId, DrawingTextAutoFit.Automatic);
                    return DrawingTextAutoFit.Automatic;
                case DrawingTextAutoFitType.None:
                    RegisterHistoryTarget(versionId, DrawingTextAutoFit.None);
                    return DrawingTextAutoFit.None;
                case DrawingTextAutoFitType.Shape:
                    RegisterHistoryTarget(versionId, DrawingTextAutoFit.Shape);
                    return DrawingTextAutoFit.Shape;
                case DrawingTextAutoFitType.Normal:
                    DrawingTextNormalAutoFit result = new DrawingTextNormalAutoFit(model);
                    RegisterHistoryTarget(versionId, result);
                    result.SetFontScale(reader.ReadInt32());
                    result.SetLineSpaceReduction(reader.ReadInt32());
                    return result;
                default:
                    return null;
            }
        }

        #endregion

        #region Custom geometry
        /// <summary>
        /// The geometry has no id of its own. Its six parts are read in fixed order: adjust
        /// handles, adjust values, connection sites, guides, paths, text rectangle.
        /// </summary>
        void ReadShapeCustomGeometry(ModelShapeCustomGeometry customGeometry) {
            ReadAdjustHandles(customGeometry.AdjustHandles);
            ReadShapeGuideList(customGeometry.AdjustValues);
            ReadShapeConnectionList(customGeometry.ConnectionSites);
            ReadShapeGuideList(customGeometry.Guides);
            ReadShapePathsList(customGeometry.Paths);
            ReadAdjustableRect(customGeometry.ShapeTextRectangle);
        }

        /// <summary>
        /// Cleared, then refilled. The list's DocumentModelPart is fetched once before the loop and
        /// passed to every handle, so all handles share the owner's part.
        /// </summary>
        void ReadAdjustHandles(ModelAdjustHandlesList collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            collection.ClearCore();
            IDocumentModelPart documentModelPart = collection.DocumentModelPart;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                AdjustablePoint point = ReadAdjustablePoint(documentModelPart);
                collection.AddInternal(point);
            }
        }
        /// <summary>
        /// Uses the same clear-then-refill pattern as the adjust handles, with each connection
        /// getting the list's part.
        /// </summary>
        void ReadShapeConnectionList(ModelShapeConnectionList collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            collection.ClearCore();
            IDocumentModelPart documentModelPart = collection.DocumentModelPart;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                ModelShapeConnection connection = ReadShapeConnection(documentModelPart);
                collection.AddInternal(connection);
            }
        }
        /// <summary>
        /// The id is read before the constructor, whose three strings follow it in the stream. The
        /// part is set by the object initializer before registration.
        /// </summary>
        ModelShapeConnection ReadShapeConnection(IDocumentModelPart documentModelPart) {
            int versionId = reader.ReadInt32();
            ModelShapeConnection result = new ModelShapeConnection(ReadUnicodeString(), ReadUnicodeString(), ReadUnicodeString()) {
                DocumentModelPart = documentModelPart
            };
            RegisterHistoryTarget(versionId, result);
            return result;
        }
        /// <summary>
        /// Clears the list, then reads count paths, each built with the list's part.
        /// </summary>
        void ReadShapePathsList(ModelShapePathsList collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            collection.ClearCore();
            IDocumentModelPart documentModelPart = collection.DocumentModelPart;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                ModelShapePath path = ReadShapePath(documentModelPart);
                collection.AddInternal(path);
            }
        }
        /// <summary>
        /// Layout: id, Int64 width, Int64 height, fill-mode byte, stroke flag, extrusion flag, then
        /// the instruction list.
        /// </summary>
        ModelShapePath ReadShapePath(IDocumentModelPart documentModelPart) {
            ModelShapePath result = new ModelShapePath(documentModelPart);
            RegisterHistoryTarget(reader.ReadInt32(), result);
            result.Width = reader.ReadInt64();
            result.Height = reader.ReadInt64();
            result.FillMode = (PathFillMode)reader.ReadByte();
            result.Stroke = reader.ReadBoolean();
            result.ExtrusionOK = reader.ReadBoolean();
            ReadPathInstructions(result.Instructions);
            return result;
        }

        /// <summary>
        /// Cleared, then refilled. Each instruction's own id is read inside ReadPathInstruction.
        /// </summary>
        void ReadPathInstructions(ModelPathInstructionList collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            collection.ClearCore();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                IPathInstruction instruction = ReadPathInstruction(collection.DocumentModelPart);
                collection.AddInternal(instruction);
            }
        }

        /// <summary>
        /// The id comes before the type byte and is registered after the instruction is built.
        /// </summary>
        IPathInstruction ReadPathInstruction(IDocumentModelPart documentModelPart) {
            int versionId = reader.ReadInt32();
            IPathInstruction result = ReadPathInstructionCore(documentModelPart);
            RegisterHistoryTarget(versionId, result);
            return result;
        }

        /// <summary>
        /// Arc reads four strings, Line and Move read two each, and Close reads none. The two
        /// Bezier types read an adjustable point list with its own id and count. PathClose is the
        /// one instruction built without a DocumentModelPart. An unknown type returns null after
        /// the type byte.
        /// </summary>
        IPathInstruction ReadPathInstructionCore(IDocumentModelPart documentModelPart) {
            PathInstructionType type = (PathInstructionType)reader.ReadByte();
            switch (type) {
                case PathInstructionType.Arc:
                    return new PathArc(ReadUnicodeString(), ReadUnicodeString(), ReadUnicodeString(), ReadUnicodeString()) { DocumentModelPart = documentModelPart };
                case PathInstructionType.Close:
                    return new PathClose();
                case PathInstructionType.CubicBezier:
                    PathCubicBezier curve = new PathCubicBezier(documentModelPart);
                    ReadAdjustablePoints(curve.Points);
                    return curve;
                case PathInstructionType.Line:
                    return new PathLine(ReadUnicodeString(), ReadUnicodeString()) { DocumentModelPart = documentModelPart };
                case PathInstructionType.Move:
                    return new PathMove(ReadUnicodeString(), ReadUnicodeString()) { DocumentModelPart = documentModelPart };
                case PathInstructionType.QuadraticBezier:
                    PathQuadraticBezier line = new PathQuadraticBezier(documentModelPart);
                    ReadAdjustablePoints(line.Points);
                    return line;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The id is always consumed first. The Boolean then says whether the rectangle is absent:
        /// true means no further data, and false means four strings follow and are handed to
        /// FromString.
        /// </summary>
        void ReadAdjustableRect(AdjustableRect rect) {
            RegisterHistoryTarget(reader.ReadInt32(), rect);
            bool noRectangle = reader.ReadBoolean();
            if (!noRectangle)
                rect.FromString(ReadUnicodeString(), ReadUnicodeString(), ReadUnicodeString(), ReadUnicodeString());
        }

        /// <summary>
        /// Holds the control points for the Bezier instructions and uses the same clear-then-refill
        /// pattern, passing the list's part to each point.
        /// </summary>
        void ReadAdjustablePoints(ModelAdjustablePointsList collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            collection.ClearCore();
            IDocumentModelPart documentModelPart = collection.DocumentModelPart;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                AdjustablePoint point = ReadAdjustablePoint(documentModelPart);
                collection.AddInternal(point);
            }
        }
        /// <summary>
        /// Polar and XY handles each read eight strings. Any other type byte falls through to a
        /// plain point that reads two strings. For example, a type byte of XY consumes eight
        /// strings, so it must not be read as a plain point, which would leave six strings in the
        /// stream for the next record.
        /// </summary>
        AdjustablePoint ReadAdjustablePoint(IDocumentModelPart documentModelPart) {
            int versionId = reader.ReadInt32();
            AdjustablePoint result;
            AdjustablePointType type = (AdjustablePointType)reader.ReadByte();

            if (type == AdjustablePointType.Polar)
                result = new PolarAdjustHandle(
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString());
            else if (type == AdjustablePointType.XY)
                result = new XYAdjustHandle(
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString(),
                    ReadUnicodeString());
            else
                result = new AdjustablePoint(ReadUnicodeString(), ReadUnicodeString());

            // The part is assigned after construction because the handle and point constructors
            // take only strings.
            result.DocumentModelPart = documentModelPart;
            RegisterHistoryTarget(versionId, result);
            return result;
        }
        /// <summary>
        /// Serves custom-geometry adjust values and guides as well as the preset adjust lists of
        /// shapes and text bodies. Each call clears the list before refilling it.
        /// </summary>
        void ReadShapeGuideList(ModelShapeGuideList collection) {
            RegisterHistoryTarget(reader.ReadInt32(), collection);
            collection.ClearCore();
            IDocumentModelPart documentModelPart = collection.DocumentModelPart;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                ModelShapeGuide guide = ReadShapeGuide(documentModelPart);
                collection.AddInternal(guide);
            }
        }
        /// <summary>
        /// Layout: id, then the two strings the guide constructor takes.
        /// </summary>
        ModelShapeGuide ReadShapeGuide(IDocumentModelPart documentModelPart) {
            int versionId = reader.ReadInt32();
            ModelShapeGuide result = new ModelShapeGuide(ReadUnicodeString(), ReadUnicodeString()) {
                DocumentModelPart = documentModelPart
            };
            RegisterHistoryTarget(versionId, result);
            return result;
        }
        #endregion

        /// <summary>
        /// Layout: id, index, then four color records filled in place in this order: effect, fill,
        /// font, line.
        /// </summary>
        void ReadShapeStyle(ShapeStyle style) {
            RegisterHistoryTarget(reader.ReadInt32(), style);
            style.SetIndexInitial(reader.ReadInt32());
            ReadDrawingColorCore(style.EffectColor);
            ReadDrawingColorCore(style.FillColor);
            ReadDrawingColorCore(style.FontColor);
            ReadDrawingColorCore(style.LineColor);
        }
    }
}
