/*
 * Translates System.Drawing brushes and colors into Direct2D brushes for one device context, and
 * reuses native brush objects instead of creating one per draw call. Solid colors go through a
 * dictionary keyed by ARGB plus two single-entry caches, gradients reuse the last linear or radial
 * brush while their stops are unchanged, and texture, hatch and path-gradient brushes share one
 * bitmap brush whose bitmap is swapped on each request. Because several results are shared
 * instances, a brush returned earlier can be rebound or released by a later call, so callers
 * should use it before asking for another of the same kind. DirectXBrush, DirectXBitmapBrush,
 * DirectXImageBrush and DirectXImage are thin owners of the native objects, and DirectXImage also
 * uploads raw pixel memory into a Direct2D bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using CYMENEX.Utils.Helpers;

namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false)]
    public class DirectXBrushManager : IDisposable
    {
        /// <summary>
        /// Size of the tile a HatchBrush is rasterized into in CreateBrushCore; the tile is then
        /// repeated with WRAP.
        /// </summary>
        private static readonly Size TextureSize = new Size(8, 8);
        private Direct2DDeviceContext dc;
        private Color[] linearBrushColors = EmptyArray<Color>.Instance;
        private float[] linearBrushPositions = EmptyArray<float>.Instance;
        private ID2D1LinearGradientBrush gradientBrush;
        private Color[] radialBrushColors = EmptyArray<Color>.Instance;
        private float[] radialBrushPositions = EmptyArray<float>.Instance;
        private ID2D1RadialGradientBrush radialGradientBrush;
        /// <summary>
        /// Reflection handle on the LinearGradientBrush flag that records whether
        /// InterpolationColors were set; GetGradientBrushStops checks it for null before reading
        /// it.
        /// </summary>
        private FieldInfo hasColorsField = NativeField<LinearGradientBrush>.Ensure("interpolationColorsWasSet");
        private DirectXBitmapBrush bitmapBrush;
        private DirectXImageBrush hqBitmapBrush;
        /// <summary>
        /// ARGB value to native solid brush; emptied and released by ClearSolidBrushCache once it
        /// grows past 40 entries.
        /// </summary>
        private Dictionary<int, ID2D1Brush> solidBrushCache;
        /// <summary>
        /// Identity transform shared by every brush this manager creates without its own transform.
        /// </summary>
        private D2D_MATRIX_3X2_F matrix;

        public DirectXBrushManager(Direct2DDeviceContext dc)
        {
            this.dc = dc;
            this.Initialize();
        }

        /// <summary>
        /// Builds the one shared bitmap brush with no bitmap attached; GetBitmapBrush attaches a
        /// bitmap on each request, so this brush exists for the manager's whole life.
        /// </summary>
        private void Initialize()
        {
            matrix = D2D_MATRIX_3X2_F.Identity();
            solidBrushCache = new Dictionary<int, ID2D1Brush>();

            D2D1_BITMAP_BRUSH_PROPERTIES bitmapBrushProperties = new D2D1_BITMAP_BRUSH_PROPERTIES()
            {
                extendModeX = D2D1_EXTEND_MODE.WRAP,
                extendModeY = D2D1_EXTEND_MODE.WRAP,
                interpolationMode = D2D1_BITMAP_INTERPOLATION_MODE.LINEAR
            };

            ID2D1DeviceContext deviceCon = dc.Instance;
            ID2D1BitmapBrush bitmapBrushInstance;
            {
                D2D1_BRUSH_PROPERTIES brushProperties = new D2D1_BRUSH_PROPERTIES()
                {
                    transform = matrix,
                    opacity = 1
                };

                bitmapBrushInstance = deviceCon.CreateBitmapBrush((ID2D1Bitmap)null, ref bitmapBrushProperties, ref brushProperties);
                bitmapBrush = new DirectXBitmapBrush(bitmapBrushInstance) { WrapMode = D2D1_EXTEND_MODE.WRAP };
            }
        }

        private DirectXBitmapBrush BitmapBrush
        {
            get { return bitmapBrush; }
        }

        /// <summary>
        /// The high-quality image brush is created lazily on first access and then reused, like the
        /// bitmap brush.
        /// </summary>
        private DirectXImageBrush HQImageBrush
        {
            get
            {
                if (hqBitmapBrush == null)
                {
                    hqBitmapBrush = CreateHQImageBrush();
                }

                return hqBitmapBrush;
            }
        }

        /// <summary>
        /// Same shape as the bitmap brush in Initialize, but an image brush with high-quality cubic
        /// interpolation, so it can take any ID2D1Image, including effect output, and scales more
        /// smoothly.
        /// </summary>
        private DirectXImageBrush CreateHQImageBrush()
        {
            D2D1_IMAGE_BRUSH_PROPERTIES imageBrushProperties = new D2D1_IMAGE_BRUSH_PROPERTIES()
            {
                extendModeX = D2D1_EXTEND_MODE.WRAP,
                extendModeY = D2D1_EXTEND_MODE.WRAP,
                interpolationMode = D2D1_INTERPOLATION_MODE.HIGH_QUALITY_CUBIC 
            };

            ID2D1DeviceContext deviceCon = dc.Instance;
            ID2D1ImageBrush imageBrush;

            D2D1_BRUSH_PROPERTIES brushProperties = new D2D1_BRUSH_PROPERTIES()
            {
                transform = matrix,
                opacity = 1
            };

            deviceCon.CreateImageBrush(null, ref imageBrushProperties, ref brushProperties, out imageBrush);
            return new DirectXImageBrush(imageBrush) { WrapMode = D2D1_EXTEND_MODE.WRAP };
        }

        private ID2D1LinearGradientBrush GradientBrush
        {
            get
            {
                return gradientBrush;
            }
        }

        private ID2D1RadialGradientBrush RadialGradientBrush
        {
            get
            {
                return radialGradientBrush;
            }
        }

        private Dictionary<int, ID2D1Brush> SolidBrushCache
        {
            get
            {
                return solidBrushCache;
            }
        }

        private ID2D1Brush CachedBrush { get; set; }

        private Color CachedBrushColor { get; set; }

        private ID2D1Brush CachedTextBrush { get; set; }

        private Color CachedTextColor { get; set; }


        /// <summary>
        /// Single-entry cache for text color layered on top of GetSolidBrush, so alternating text
        /// and fill colors do not evict each other's fast path. Comparison is by ARGB, so a named
        /// color and an equal ARGB color count as the same.
        /// </summary>
        public ID2D1Brush GetSolidTextBrush(Color color)
        {
            int argb = color.ToArgb();
            if (CachedTextBrush != null && CachedTextColor.ToArgb() == argb)
            {
                return CachedTextBrush;
            }
            
            CachedTextBrush = GetSolidBrush(color);
            CachedTextColor = color;
            return CachedTextBrush;
        }

        /// <summary>
        /// Incremented by each ClearSolidBrushCache, so a changed value means brushes previously
        /// returned from the solid caches have been released.
        /// </summary>
        public int BufferIndex { get; private set; }

        /// <summary>
        /// Lookup order is the last returned brush, then the dictionary, then a new native brush.
        /// When the dictionary already holds more than 40 entries (41 or more), all of them are
        /// released before the new one is added, so after that miss the cache holds a single entry.
        /// </summary>
        public ID2D1Brush GetSolidBrush(Color color)
        {
            int argb = color.ToArgb();

            if (CachedBrush != null && CachedBrushColor.ToArgb() == argb)
            {
                return CachedBrush;
            }

            ID2D1Brush brush;

            if (SolidBrushCache.TryGetValue(argb, out brush))
            {
                CachedBrush = brush;
                CachedBrushColor = color;
                return brush;
            }
            
            if (SolidBrushCache.Count > 40)
            {
                ClearSolidBrushCache();
            }
            ID2D1DeviceContext deviceCon = dc.Instance;

            D2D_COLOR_F colorValue = new D2D_COLOR_F(color);
            D2D1_BRUSH_PROPERTIES brushProperties = new D2D1_BRUSH_PROPERTIES()
            {
                transform = matrix,
                opacity = 1
            };

            brush = (ID2D1Brush)deviceCon.CreateSolidColorBrush(ref colorValue, ref brushProperties);
            // After a clear the key cannot be present, and otherwise TryGetValue just missed, so
            // this check only guards against adding a duplicate key.
            if (!SolidBrushCache.ContainsKey(argb))
            {
                SolidBrushCache.Add(argb, brush);
            }
            CachedBrush = brush;
            CachedBrushColor = color;
            return brush;
        }

        /// <summary>
        /// Creates a non cached brush
        /// </summary>
        public ID2D1Brush CreateSolidBrush(Color color)
        {
            ID2D1DeviceContext deviceCon = dc.Instance;
            D2D_COLOR_F colorValue = new D2D_COLOR_F(color);
            D2D1_BRUSH_PROPERTIES brushProperties = new D2D1_BRUSH_PROPERTIES()
            {
                transform = matrix,
                opacity = 1
            };
            return (ID2D1Brush)deviceCon.CreateSolidColorBrush(ref colorValue, ref brushProperties);
        }

        /// <summary>
        /// Maps the whole image onto imageBounds with a scale and offset, optionally through a
        /// color-matrix effect. Example: a 100x50 image into bounds (10,10,200,100) gives scale
        /// 2x2, translation (10-2*2, 10-2*2) = (6,6), and a source rectangle of 104x54, the image
        /// plus 2 pixels on every side.
        /// </summary>
        public ID2D1Brush GetHQImageBrush(DirectXPaint dxPaint, Image image, Rectangle imageBounds, ColorMatrix colorMatrix,
            out ID2D1Image imageToRelease)
        {
            int offsetValue = 2;
            float scaleX = (float)imageBounds.Width / image.Width;
            float scaleY = (float)imageBounds.Height / image.Height;
            D2D_MATRIX_3X2_F transform = new D2D_MATRIX_3X2_F(new float[]
            {
                    scaleX, 0, 0, scaleY, imageBounds.X - offsetValue * scaleX ,imageBounds.Y - offsetValue * scaleY
                });
            D2D1_EXTEND_MODE extendMode = D2D1_EXTEND_MODE.CLAMP;

            Size textureSize = new Size(image.Width + 2 * offsetValue, image.Height + 2 * offsetValue);
            // Uses the clamp bitmap for this image; the 2-pixel offset and the enlarged
            // textureSize above are sized around it.
            ID2D1Image d2dImage = (ID2D1Image)dc.GetClampDirect2DBitmap(image);
            bool createdNew = false;
            if (colorMatrix != null)
            {
                d2dImage = dxPaint.GetColorMatrixEffect(d2dImage, colorMatrix, false, out createdNew);
            }

            ID2D1Brush brush = GetHQImageBrush(d2dImage, extendMode, textureSize);
            // imageToRelease is set only when GetColorMatrixEffect reports it created a new image;
            // the caller owns that image and must release it after drawing, while the brush itself
            // stays shared.
            imageToRelease = createdNew ? d2dImage : null;
            brush.SetTransform(ref transform);
            return brush;
        }

        /// <summary>
        /// Returns the single shared bitmap brush with its bitmap replaced, so a second call
        /// rebinds any brush returned earlier. The extend modes are changed only when the tracked
        /// WrapMode differs from the requested one.
        /// </summary>
        public ID2D1Brush GetBitmapBrush(ID2D1Bitmap bitmap, D2D1_EXTEND_MODE wrapMode)
        {
            ID2D1BitmapBrush brush = BitmapBrush.Instance;
            if (BitmapBrush.WrapMode != wrapMode)
            {
                BitmapBrush.WrapMode = wrapMode;
                brush.SetExtendModeX(wrapMode);
                brush.SetExtendModeY(wrapMode);
            }
            brush.SetBitmap(bitmap);
            return (ID2D1Brush)brush;
        }

        /// <summary>
        /// Shared high-quality image brush. The source rectangle starts at the origin and spans
        /// imageSize, so imageSize decides how much of the image one tile covers.
        /// </summary>
        public ID2D1Brush GetHQImageBrush(ID2D1Image image, D2D1_EXTEND_MODE wrapMode, Size imageSize)
        {
            ID2D1ImageBrush brush = HQImageBrush.Instance;
            if (HQImageBrush.WrapMode != wrapMode)
            {
                HQImageBrush.WrapMode = wrapMode;
                brush.SetExtendModeX(wrapMode);
                brush.SetExtendModeY(wrapMode);
            }
            brush.SetImage(image);

            D2D_RECT_F rect = new D2D_RECT_F(0, 0, imageSize.Width, imageSize.Height);
            brush.SetSourceRectangle(ref rect);
            return (ID2D1Brush)brush;
        }

        /// <summary>
        /// Runs horizontally across the top edge of the brush rectangle, from (X,Y) to (Right,Y);
        /// any rotation or skew comes only from the brush's own Transform.
        /// </summary>
        public ID2D1Brush GetGradientBrush(LinearGradientBrush brush)
        {
            Color[] colors;
            float[] positions;
            D2D_MATRIX_3X2_F transform = D2D_MATRIX_3X2_F.Create(brush.Transform);
            GetGradientBrushStops(brush, out colors, out positions);
            var rect = brush.Rectangle;
            D2D_POINT_2F p1 = new D2D_POINT_2F(rect.X, rect.Y);
            D2D_POINT_2F p2 = new D2D_POINT_2F(rect.Right, rect.Y);
            return GetGradientBrushCore(colors, positions, p1, p2, transform);
        }

        /// <summary>
        /// Centre is the middle of the brush rectangle and the radii are half its width and height.
        /// Example: rectangle (10,20,100,40) gives centre (60,40), radiusX 50 and radiusY 20.
        /// </summary>
        public ID2D1Brush GetRadialGradientBrush(PathGradientBrush brush)
        {
            Color[] colors;
            float[] positions;
            D2D_MATRIX_3X2_F transform = D2D_MATRIX_3X2_F.Create(brush.Transform);
            GetRadialGradientBrushStops(brush, out colors, out positions);
            var rect = brush.Rectangle;
            D2D_POINT_2F center = new D2D_POINT_2F(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            
            return GetRadialGradientBrushCore(colors, positions, center, center.x - rect.X, center.y - rect.Y, transform);
        }

        /// <summary>
        /// When the stops match the last radial brush, only its geometry and transform are updated.
        /// Otherwise a new stop collection and brush are built and the stop arrays are remembered
        /// for the next comparison.
        /// </summary>
        private ID2D1Brush GetRadialGradientBrushCore(Color[] colors, float[] positions, D2D_POINT_2F center,
            float xRadius, float yRadius, D2D_MATRIX_3X2_F transform)
        {
            if (IsRadialGradientBrushEquals(colors, positions))
            {
                radialGradientBrush.SetRadiusX(xRadius);
                radialGradientBrush.SetRadiusY(yRadius);
                radialGradientBrush.SetCenter(center);
                radialGradientBrush.SetTransform(ref transform);
                return (ID2D1Brush)radialGradientBrush;
            }

            // Stop i takes colors[i] and positions[i], so positions must be at least as long as
            // colors.
            D2D1_GRADIENT_STOP[] stops = new D2D1_GRADIENT_STOP[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                stops[i].color = GetColorValue(colors[i]);
                stops[i].position = positions[i];
            }
            this.radialBrushColors = colors;
            this.radialBrushPositions = positions;

            ID2D1GradientStopCollection collection;
            dc.Instance.CreateGradientStopCollection(stops, (uint)stops.Length,
                D2D1_COLOR_SPACE.D2D1_COLOR_SPACE_SRGB, D2D1_COLOR_SPACE.D2D1_COLOR_SPACE_SRGB,
                D2D1_BUFFER_PRECISION.D2D1_BUFFER_PRECISION_8BPC_UNORM,
                D2D1_EXTEND_MODE.CLAMP,
                D2D1_COLOR_INTERPOLATION_MODE.PREMULTIPLIED, out collection);

            D2D1_RADIAL_GRADIENT_BRUSH_PROPERTIES props = new D2D1_RADIAL_GRADIENT_BRUSH_PROPERTIES();
            props.center = center;
            props.radiusX = xRadius;
            props.radiusY = yRadius;
            CreateRadialGradientBrush(collection, props, transform);

            return (ID2D1Brush)this.RadialGradientBrush;
        }

        /// <summary>
        /// Same reuse scheme as the radial version: matching stops only move the start and end
        /// points and reset the transform, and new stops rebuild the whole brush.
        /// </summary>
        private ID2D1Brush GetGradientBrushCore(Color[] colors, float[] positions, D2D_POINT_2F p1, D2D_POINT_2F p2, D2D_MATRIX_3X2_F transform)
        {
            if (IsGradientBrushEquals(colors, positions))
            {
                this.GradientBrush.SetStartPoint(p1);
                this.GradientBrush.SetEndPoint(p2);
                this.GradientBrush.SetTransform(ref transform);
                return (ID2D1Brush)this.GradientBrush;
            }

            D2D1_GRADIENT_STOP[] stops = new D2D1_GRADIENT_STOP[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                stops[i].color = GetColorValue(colors[i]);
                stops[i].position = positions[i];
            }
            // The caller's arrays are kept by reference, so they must not be changed afterwards or
            // the next equality check will compare against the changed values.
            this.linearBrushColors = colors;
            this.linearBrushPositions = positions;

            ID2D1GradientStopCollection collection;
            dc.Instance.CreateGradientStopCollection(stops, (uint)stops.Length,
                D2D1_COLOR_SPACE.D2D1_COLOR_SPACE_SRGB, D2D1_COLOR_SPACE.D2D1_COLOR_SPACE_SRGB,
                D2D1_BUFFER_PRECISION.D2D1_BUFFER_PRECISION_8BPC_UNORM,
                D2D1_EXTEND_MODE.CLAMP,
                D2D1_COLOR_INTERPOLATION_MODE.PREMULTIPLIED, out collection);

            D2D1_LINEAR_GRADIENT_BRUSH_PROPERTIES props = new D2D1_LINEAR_GRADIENT_BRUSH_PROPERTIES();
            props.startPoint = p1;
            props.endPoint = p2;
            CreateGradientBrush(collection, props, transform);

            return (ID2D1Brush)this.GradientBrush;
        }

        /// <summary>
        /// Compares element by element against the stops of the current linear brush, with an exact
        /// float comparison of the positions.
        /// </summary>
        private bool IsGradientBrushEquals(Color[] colors, float[] positions)
        {
            if (this.linearBrushColors.Length != colors.Length)
            {
                return false;
            }
            for (int i = 0; i < this.linearBrushColors.Length; i++)
            {
                if (colors[i] != this.linearBrushColors[i] || positions[i] != this.linearBrushPositions[i])
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsRadialGradientBrushEquals(Color[] colors, float[] positions)
        {
            if (this.radialBrushColors.Length != colors.Length)
            {
                return false;
            }
            for (int i = 0; i < this.radialBrushColors.Length; i++)
            {
                if (colors[i] != this.radialBrushColors[i] || positions[i] != this.radialBrushPositions[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the multi-stop InterpolationColors blend only when the flag field exists and reads
        /// true; otherwise it builds two stops at 0 and 1 from LinearColors.
        /// </summary>
        private void GetGradientBrushStops(LinearGradientBrush brush, out Color[] colors, out float[] positions)
        {
            if (this.hasColorsField != null && (bool)this.hasColorsField.GetValue(brush))
            {
                ColorBlend blend = brush.InterpolationColors;
                colors = new Color[blend.Colors.Length];
                positions = new float[blend.Positions.Length];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = blend.Colors[i];
                    positions[i] = blend.Positions[i];
                }
            }
            else
            {
                colors = new Color[] { brush.LinearColors[0], brush.LinearColors[1] };
                positions = new float[] { 0, 1 };
                return;
            }
        }
        private void GetRadialGradientBrushStops(PathGradientBrush brush, out Color[] colors, out float[] positions)
        {
            // Example: a blend of colors A,B,C at positions 0,0.5,1 becomes C,B,A at 0,0.5,1.
            ColorBlend blend = brush.InterpolationColors;
            int length = blend.Colors.Length;
            colors = new Color[length];
            positions = new float[length];
            for (int i = 0; i < length; i++)
            {
                // Colours and positions are stored in reverse with each position mirrored, so a
                // blend stop at p lands at 1 - p measured from the centre.
                colors[length - i - 1] = blend.Colors[i];
                positions[length - i - 1] = 1 - blend.Positions[i];
            }
        }

        /// <summary>
        /// Releases the previous linear brush before creating the replacement, so only one native
        /// linear gradient brush is held at a time.
        /// </summary>
        [SecuritySafeCritical]
        private void CreateGradientBrush(ID2D1GradientStopCollection col,
            D2D1_LINEAR_GRADIENT_BRUSH_PROPERTIES props, D2D_MATRIX_3X2_F transformMatrix)
        {
            if (this.gradientBrush != null)
            {
                Marshal.ReleaseComObject(this.gradientBrush);
                this.gradientBrush = null;
            }

            ID2D1DeviceContext deviceContext = this.dc.Instance;
            D2D1_BRUSH_PROPERTIES brushProps = new D2D1_BRUSH_PROPERTIES() { transform = transformMatrix, opacity = 1.0f };
            this.gradientBrush = deviceContext.CreateLinearGradientBrush(ref props, ref brushProps, col);
        }

        /// <summary>
        /// Same replace-and-release step as CreateGradientBrush, for the single radial brush.
        /// </summary>
        [SecuritySafeCritical]
        private void CreateRadialGradientBrush(ID2D1GradientStopCollection col,
           D2D1_RADIAL_GRADIENT_BRUSH_PROPERTIES props, D2D_MATRIX_3X2_F transformMatrix)
        {
            if (this.radialGradientBrush != null)
            {
                Marshal.ReleaseComObject(this.radialGradientBrush);
                this.radialGradientBrush = null;
            }

            ID2D1DeviceContext deviceContext = this.dc.Instance;
            D2D1_BRUSH_PROPERTIES brushProps = new D2D1_BRUSH_PROPERTIES() { transform = transformMatrix, opacity = 1.0f };
            this.radialGradientBrush = deviceContext.CreateRadialGradientBrush(ref props, ref brushProps, col);
        }

        /// <summary>
        /// Scales each 0–255 channel to 0–1; for example, alpha 128 becomes about 0.502.
        /// </summary>
        private D3DCOLORVALUE GetColorValue(Color color)
        {
            return new D3DCOLORVALUE()
            {
                a = color.A / 255.0f,
                b = color.B / 255.0f,
                g = color.G / 255.0f,
                r = color.R / 255.0f
            };
        }

        /// <summary>
        /// Only bitmap brushes are detached here, by dropping the shared brush's bitmap; solid and
        /// gradient brushes stay owned by the manager and its caches.
        /// </summary>
        public void ReleaseBrush(DirectXBrushType type)
        {
            if (type == DirectXBrushType.BitmapBrush)
            {
                BitmapBrush.Instance.SetBitmap(null);
            }
        }

        /// <summary>
        /// Wraps the native brush with its kind so that disposing the wrapper calls ReleaseBrush
        /// with the right type.
        /// </summary>
        public DirectXBrush CreateBrush(Brush brush)
        {
            DirectXBrushType brushType;
            ID2D1Brush d2dBrush = this.CreateBrushCore(brush, out brushType);
            return new DirectXBrush(this, d2dBrush, brushType);
        }

        /// <summary>
        /// Dispatches on the concrete GDI+ brush type. Any other brush type gives Invalid and a
        /// null brush.
        /// </summary>
        private ID2D1Brush CreateBrushCore(Brush brush, out DirectXBrushType brushType)
        {
            SolidBrush solidBrush = brush as SolidBrush;
            if (solidBrush != null)
            {
                brushType = DirectXBrushType.SolidBrush;
                return GetSolidBrush(solidBrush.Color);
            }

            TextureBrush textureBrush = brush as TextureBrush;
            if (textureBrush != null)
            {
                brushType = DirectXBrushType.BitmapBrush;
                // Clamped textures use the clamp bitmap and CLAMP; every other wrap mode tiles the
                // plain bitmap with WRAP.
                bool isClamp = textureBrush.WrapMode == WrapMode.Clamp;
                D2D_MATRIX_3X2_F transform = D2D_MATRIX_3X2_F.Create(textureBrush.Transform);

                ID2D1Brush d2DBrush;
                if (isClamp)
                {
                    Image source = textureBrush.Image;
                    ID2D1Bitmap bitmap = dc.GetClampDirect2DBitmap(source);

                    d2DBrush = this.GetBitmapBrush(bitmap, D2D1_EXTEND_MODE.CLAMP);
                    // Moves the origin back by two source pixels along each transformed axis,
                    // matching the 2-pixel offset in GetHQImageBrush. With an identity transform,
                    // _31 and _32 both become -2.
                    transform._31 -= 2 * transform._11 + 2 * transform._12;
                    transform._32 -= 2 * transform._21 + 2 * transform._22;
                }
                else
                {
                    ID2D1Bitmap bitmap = dc.GetDirect2DBitmap(textureBrush.Image, ImageHashFunctionType.Standard);
                    d2DBrush = this.GetBitmapBrush(bitmap, D2D1_EXTEND_MODE.WRAP);
                }
                d2DBrush.SetTransform(ref transform);
                return d2DBrush;
            }

            HatchBrush hatchBrush = brush as HatchBrush;
            if(hatchBrush != null)
            {
                // The hatch is drawn by GDI+ into a transparent 8x8 tile, converted to a Direct2D
                // bitmap, and then repeated with WRAP.
                using (Bitmap bitmap = new Bitmap(TextureSize.Width, TextureSize.Height))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.Transparent);
                        g.FillRectangle(brush, 0, 0, TextureSize.Width, TextureSize.Height);
                    }

                    brushType = DirectXBrushType.BitmapBrush;
                    ID2D1Bitmap d2dBitmap = dc.GetDirect2DBitmap(bitmap, ImageHashFunctionType.Standard);
                    ID2D1Brush d2dBrush = this.GetBitmapBrush(d2dBitmap, D2D1_EXTEND_MODE.WRAP);
                    return d2dBrush;
                }
            }

            LinearGradientBrush linearBrush = brush as LinearGradientBrush;
            if (linearBrush != null)
            {
                brushType = DirectXBrushType.GradientBrush;
                return GetGradientBrush(linearBrush);
            }

            PathGradientBrush radialBrush = brush as PathGradientBrush;
            if (radialBrush != null)
            {
                // A path gradient is rasterized with GDI+ into a bitmap as large as the
                // rectangle's Right and Bottom truncated to integers; for example, Right 50.7 and
                // Bottom 30.2 give a 50x30 bitmap.
                RectangleF rect = radialBrush.Rectangle;
                Size size = new Size((int)rect.Right, (int)rect.Bottom);
                using (Bitmap bmp = new Bitmap(size.Width, size.Height))
                {
                    Matrix transformMatrix = radialBrush.Transform;
                    // The Direct2D transform is taken before Invert below changes transformMatrix,
                    // so the brush keeps the forward transform while the GDI+ drawing uses the
                    // inverse.
                    D2D_MATRIX_3X2_F transform = D2D_MATRIX_3X2_F.Create(transformMatrix);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        PointF[] points = new PointF[] { Point.Empty, new PointF(size.Width, size.Height) };
                        // Corner points are transformed while the matrix is still forward; the
                        // graphics then draws under the inverse, which the Direct2D transform set
                        // on the brush undoes.
                        transformMatrix.TransformPoints(points);
                        g.Clear(Color.Transparent);

                        transformMatrix.Invert();
                        g.Transform = transformMatrix;

                        g.FillRectangle(brush, points[0].X, points[0].Y, points[1].X, points[1].Y);
                    }

                    brushType = DirectXBrushType.BitmapBrush;
                    ID2D1Bitmap d2dBitmap = dc.GetClampDirect2DBitmap(bmp);
                    ID2D1Brush d2dBrush = this.GetBitmapBrush(d2dBitmap, D2D1_EXTEND_MODE.CLAMP);

                    // Same two-pixel origin shift as the clamped texture path, because this bitmap
                    // also comes from GetClampDirect2DBitmap.
                    transform._31 -= 2 * transform._11 + 2 * transform._12;
                    transform._32 -= 2 * transform._21 + 2 * transform._22;
                    d2dBrush.SetTransform(ref transform);
                    return d2dBrush;
                }
            }
            brushType = DirectXBrushType.Invalid;
            return null;
        }

        /// <summary>
        /// Two-stop gradient across rect, using the manager's identity transform. ForwardDiagonal
        /// runs from top-left to bottom-right and BackwardDiagonal from top-right to bottom-left;
        /// Horizontal runs along the top edge, and any other mode runs down the left edge.
        /// </summary>
        public ID2D1Brush GetGradientBrush(Color c1, Color c2, LinearGradientMode mode, Rectangle rect)
        {
            Color[] colors = new Color[] { c1, c2 };
            float[] positions = new float[] { 0, 1 };
            D2D_POINT_2F p1, p2;
            if (mode == LinearGradientMode.ForwardDiagonal)
            {
                p1 = new D2D_POINT_2F(rect.X, rect.Y);
                p2 = new D2D_POINT_2F(rect.Right, rect.Bottom);
            }
            else if (mode == LinearGradientMode.BackwardDiagonal)
            {
                p1 = new D2D_POINT_2F(rect.Right, rect.Y);
                p2 = new D2D_POINT_2F(rect.Left, rect.Bottom);
            }
            else if (mode == LinearGradientMode.Horizontal)
            {
                p1 = new D2D_POINT_2F(rect.Left, rect.Y);
                p2 = new D2D_POINT_2F(rect.Right, rect.Y);
            }
            else
            {
                p1 = new D2D_POINT_2F(rect.Left, rect.Y);
                p2 = new D2D_POINT_2F(rect.Left, rect.Bottom);
            }

            return this.GetGradientBrushCore(colors, positions, p1, p2, matrix);
        }

        public void Dispose()
        {
            this.DisposeCore();
        }

        /// <summary>
        /// Releases every native object the manager owns: cached solid brushes, both shared bitmap
        /// and image brushes, and the current linear and radial gradient brushes. The device
        /// context reference is only dropped, not released.
        /// </summary>
        [SecuritySafeCritical]
        private void DisposeCore()
        {
            this.dc = null;
            if (this.solidBrushCache != null)
            {
                this.ClearSolidBrushCache();
                this.solidBrushCache = null;
            }

            if (bitmapBrush != null)
            {
                bitmapBrush.Dispose();
                bitmapBrush = null;
            }

            if (hqBitmapBrush != null)
            {
                hqBitmapBrush.Dispose();
                hqBitmapBrush = null;
            }

            if (this.gradientBrush != null)
            {
                Marshal.ReleaseComObject(this.gradientBrush);
                this.gradientBrush = null;
            }

            if (this.radialGradientBrush != null)
            {
                Marshal.ReleaseComObject(this.radialGradientBrush);
                this.radialGradientBrush = null;
            }
        }

        /// <summary>
        /// Releases every cached solid brush and drops both single-entry caches, so no released
        /// brush is handed out again.
        /// </summary>
        [SecuritySafeCritical]
        private void ClearSolidBrushCache()
        {
            foreach (KeyValuePair<int, ID2D1Brush> kvp in solidBrushCache)
            {
                Marshal.ReleaseComObject(kvp.Value);
            }
            solidBrushCache.Clear();
            CachedTextBrush = null;
            CachedBrush = null;
            ++BufferIndex;
        }
    }

    /// <summary>
    /// Pairs a native brush with its kind and the manager that produced it. The brush itself is not
    /// released here, because the manager owns it.
    /// </summary>
    [CLSCompliant(false)]
    public class DirectXBrush : IDisposable
    {
        private DirectXBrushManager manager;
        private ID2D1Brush instance;
        private DirectXBrushType type;

        public DirectXBrush(DirectXBrushManager manager, ID2D1Brush brush, DirectXBrushType type)
        {
            this.manager = manager;
            this.instance = brush;
            this.type = type;
        }

        public ID2D1Brush Instance
        {
            get
            {
                return instance;
            }
        }

        public DirectXBrushType Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Dispose is implemented explicitly, so it is reached only through IDisposable, for
        /// example with a using statement.
        /// </summary>
        void IDisposable.Dispose()
        {
            manager.ReleaseBrush(this.Type);
            manager = null;
            instance = null;
        }
    }


    /// <summary>
    /// Owns one native bitmap brush. WrapMode is only a tracked copy of the brush's extend mode,
    /// and setting it does not change the native brush.
    /// </summary>
    [CLSCompliant(false)]
    public class DirectXBitmapBrush : IDisposable
    {
        private ID2D1BitmapBrush instance;
        public DirectXBitmapBrush(ID2D1BitmapBrush brush)
        {
            instance = brush;
        }

        public ID2D1BitmapBrush Instance
        {
            get
            {
                return instance;
            }
        }

        public D2D1_EXTEND_MODE WrapMode { get; set; }

        [SecuritySafeCritical]
        public void Dispose()
        {
            Marshal.ReleaseComObject(instance);
            instance = null;
        }
    }

    /// <summary>
    /// Image-brush counterpart of DirectXBitmapBrush, with the same tracked WrapMode.
    /// </summary>
    [CLSCompliant(false)]
    public class DirectXImageBrush : IDisposable
    {
        private ID2D1ImageBrush instance;
        public DirectXImageBrush(ID2D1ImageBrush brush)
        {
            instance = brush;
        }

        public ID2D1ImageBrush Instance
        {
            get
            {
                return instance;
            }
        }

        public D2D1_EXTEND_MODE WrapMode { get; set; }

        [SecuritySafeCritical]
        public void Dispose()
        {
            Marshal.ReleaseComObject(instance);
            instance = null;
        }
    }

    /// <summary>
    /// Owns one Direct2D bitmap and its pixel size. Dispose checks for null, so calling it twice or
    /// on an image that was never created does nothing.
    /// </summary>
    [CLSCompliant(false)]
    public class DirectXImage : IDisposable
    {
        private ID2D1Bitmap instance;

        public DirectXImage(ID2D1Bitmap bitmap, Size size)
        {
            this.instance = bitmap;
            this.Size = size;
        }

        /// <summary>
        /// Leaves Instance null and Size empty when no Direct2D device context is available.
        /// Otherwise it creates an empty 32-bit BGRA premultiplied bitmap and fills it from data.
        /// </summary>
        public DirectXImage(DirectXPaint dxPaint, Size size, IntPtr data, int pitch)
        {

            if (dxPaint == null || dxPaint.DeviceContext2D == null)
            {
                return;
            }
            D2D1_BITMAP_PROPERTIES1 prop = new D2D1_BITMAP_PROPERTIES1()
            {
                pixelFormat = new D2D1_PIXEL_FORMAT()
                {
                    format = DXGI_FORMAT.B8G8R8A8_UNORM,
                    alphaMode = D2D1_ALPHA_MODE.PREMULTIPLIED
                }
            };
            this.instance = dxPaint.DeviceContext2D.CreateBitmap(new D2D_SIZE_U(size), IntPtr.Zero, 0, prop);
            this.Size = size;

            this.UpdateData(data, pitch);
        }

        [SecuritySafeCritical]
        public void UpdateData(IntPtr data, int pitch)
        {
            // Does nothing when there is no bitmap or no data pointer. pitch is the byte length of
            // one source row; at 4 bytes per pixel, a width of 100 needs at least 400.
            if (this.Instance == null || data == IntPtr.Zero)
            {
                return;
            }

            ID2D1Bitmap bitmap = this.Instance;
            // Always copies the whole Size rectangle, so data must hold at least Size.Height rows
            // of pitch bytes.
            D2D_RECT_U rect = new D2D_RECT_U(new Rectangle(Point.Empty, this.Size));
            bitmap.CopyFromMemory(ref rect, data, (uint)pitch);
        }

        public ID2D1Bitmap Instance
        {
            get
            {
                return this.instance;
            }
        }

        public Size Size { get; internal set; }

        public void Dispose()
        {
            this.DisposeCore();
        }

        [SecuritySafeCritical]
        private void DisposeCore()
        {
            if (this.instance != null)
            {
                Marshal.ReleaseComObject(this.instance);
                this.instance = null;
            }
        }
    }
}
