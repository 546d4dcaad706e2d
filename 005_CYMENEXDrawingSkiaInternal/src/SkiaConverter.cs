/*
 * Converts the library's drawing types (fonts, text hints, brushes, pens, color matrices, point
 * arrays) into SkiaSharp objects, and converts SkiaSharp paths back into path data. ConvertBrush
 * is the hub. It makes a new SKPaint, sets antialiasing and blend mode, then picks by brush type:
 * a solid color, a tiled 8x8 hatch bitmap, a linear gradient, a path gradient or an image texture.
 * ConvertPen and CreateTextPaint both start from ConvertBrush and then add stroke or text
 * settings. The gradient helpers build parallel color and position arrays, which gamma correction
 * can expand into many more stops. The class has no fields, so each call depends only on its
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Utils;
using SkiaSharp;
using SkiaSharp.HarfBuzz;
namespace CYMENEX.Drawing.Skia.Internal
{
	[System.CLSCompliant( false )]
	public static class SkiaConverter
	{
		/// <summary>
		/// Copies the typeface's family name and casts its numeric weight and width straight to the
		/// library enums, so those enums must share the typeface's numeric scales; only the slant
		/// goes through a mapping extension.
		/// </summary>
		public static DXFontDescriptor GetFontDescriptor( SKTypeface typeface )
		{
			return new(
				typeface.FamilyName,
				(DXFontWeight) typeface.FontWeight,
				typeface.FontSlant.ToDXFontSlant( ),
				(DXFontStretch) typeface.FontWidth
			);
		}

		/// <summary>
		/// Converts the size to units per DPI, multiplies by the page unit's DPI, then divides by
		/// the page scale. If both units report the same UnitToDpi value and pageScale is 2, a size
		/// of 12 becomes 6. This is float division, so a pageScale of zero gives infinity instead
		/// of an exception.
		/// </summary>
		public static float GetFontSize( DXFont font, DXGraphicsUnit currentPageUnit, float pageScale )
		{
			return (font.Size / DXGraphicsDpi.UnitToDpi( font.Unit )) *
				DXGraphicsDpi.UnitToDpi( currentPageUnit ) / pageScale;
		}

		/// <summary>
		/// Wraps the name and style with a size that has already been converted, normally the
		/// result of GetFontSize.
		/// </summary>
		public static SkiaFont CreateFont( DXFont font, float skiaFontSize )
		{
			return new(
				font.Name,
				font.Style,
				skiaFontSize
			);
		}

		/// <summary>
		/// Sets the edging and hinting of an SKFont to match the rendering hint. Both grid-fit
		/// hints and SingleBitPerPixel use aliased edging and differ only in hinting.
		/// ClearTypeGridFit turns on subpixel LCD edging. SystemDefault and AntiAlias leave Edging
		/// as it was and set only subpixel positioning and hinting. Any other hint value leaves the
		/// font unchanged.
		/// </summary>
		public static void ApplyFontSettings( SKFont font, DXTextRenderingHint mode )
		{
			switch ( mode )
			{
				case DXTextRenderingHint.SingleBitPerPixelGridFit:
				case DXTextRenderingHint.AntiAliasGridFit:
					font.Edging = SKFontEdging.Alias;
					font.Hinting = SKFontHinting.Normal;
					break;
				case DXTextRenderingHint.SingleBitPerPixel:
					font.Edging = SKFontEdging.Alias;
					font.Hinting = SKFontHinting.None;
					break;
				case DXTextRenderingHint.ClearTypeGridFit:
					font.Edging = SKFontEdging.SubpixelAntialias;
					font.Hinting = SKFontHinting.Normal;
					font.Subpixel = true;
					break;
				case DXTextRenderingHint.SystemDefault:
				case DXTextRenderingHint.AntiAlias:
					font.Subpixel = true;
					font.Hinting = SKFontHinting.Normal;
					break;
			}
		}

		/// <summary>
		/// Reads the current transform, text rendering hint and compositing mode from the graphics
		/// state, then passes them to the explicit overload below.
		/// </summary>
		internal static SKPaint CreateTextPaint( SkiaFont font, DXBrush dxBrush, DXGraphicsStateHandler graphicsState )
		{
			DXMatrix graphicsMatrix = graphicsState.Transform;
			DXTextRenderingHint mode = graphicsState.TextRenderingHint;
			DXCompositingMode compositionMode = graphicsState.CompositingMode;
			return CreateTextPaint( font, dxBrush, graphicsMatrix, mode, compositionMode );
		}

		/// <summary>
		/// Builds the fill paint from the brush with DXSmoothingMode.Default, which ApplyAntialias
		/// ignores, and then sets text options on it. The settings here mirror ApplyFontSettings,
		/// but on the SKPaint text properties instead of an SKFont.
		/// </summary>
		internal static SKPaint CreateTextPaint( SkiaFont font, DXBrush dxBrush, DXMatrix graphicsMatrix,
			DXTextRenderingHint mode, DXCompositingMode compositionMode )
		{
			SKPaint paint = ConvertBrush( dxBrush, graphicsMatrix, DXSmoothingMode.Default, compositionMode );
			// With GlyphId encoding, any text drawn with this paint must already be shaped glyph
			// ids, not characters.
			paint.TextEncoding = SKTextEncoding.GlyphId;

			paint.Typeface = font.Typeface;
			paint.TextSize = font.FontSize;

			// Antialiasing is turned off first, so only the ClearType, SystemDefault and AntiAlias
			// branches below turn it back on.
			paint.IsAntialias = false;
			// Font simulations are applied on the paint: bold becomes faux-bold stroking, and
			// italic becomes a horizontal skew of -0.33. In Skia a negative skew slants glyph tops
			// to the right.
			paint.FakeBoldText = (font.Simulations & DXFontSimulations.Bold) != 0;
			paint.TextSkewX = (font.Simulations & DXFontSimulations.Italic) != 0 ? -0.33f : 0;

			switch ( mode )
			{
				case DXTextRenderingHint.SingleBitPerPixelGridFit:
				case DXTextRenderingHint.AntiAliasGridFit:
					paint.HintingLevel = SKPaintHinting.Normal;
					break;
				case DXTextRenderingHint.SingleBitPerPixel:
					paint.IsEmbeddedBitmapText = true;
					paint.HintingLevel = SKPaintHinting.NoHinting;
					break;
				case DXTextRenderingHint.ClearTypeGridFit:
					paint.IsAntialias = true;
					paint.LcdRenderText = true;
					paint.HintingLevel = SKPaintHinting.Normal;
					paint.SubpixelText = true;
					break;
				case DXTextRenderingHint.SystemDefault:
				case DXTextRenderingHint.AntiAlias:
					paint.IsAntialias = true;
					paint.SubpixelText = true;
					paint.HintingLevel = SKPaintHinting.Normal;
					break;
			}

			return paint;
		}

		public static SKColorFilter CreateMatrixColorFilter( DXColorMatrix matrix )
		{
			// Skia takes a 4x5 matrix in row-major order as 20 floats. Output row i holds Matrix0i
			// through Matrix4i, which is column i of the source matrix, so the source is
			// transposed. The fifth column of the source is dropped, and its fifth row becomes the
			// per-channel offset.
			float[] processedMatrix = new[] {
				matrix.Matrix00, matrix.Matrix10,
				matrix.Matrix20,
				matrix.Matrix30, matrix.Matrix40,
				matrix.Matrix01, matrix.Matrix11,
				matrix.Matrix21,
				matrix.Matrix31, matrix.Matrix41,
				matrix.Matrix02, matrix.Matrix12,
				matrix.Matrix22,
				matrix.Matrix32, matrix.Matrix42,
				matrix.Matrix03, matrix.Matrix13,
				matrix.Matrix23,
				matrix.Matrix33, matrix.Matrix43
			};

			return SKColorFilter.CreateColorMatrix( processedMatrix );
		}

		public static SKColorFilter CreateRemapColorFilter( DXColorMap[] remapTable )
		{
			return SKColorFilter.CreateTable( null, null, null, null );
		}

		/// <summary>
		/// Makes a new paint every call, so the caller owns it and must dispose it. A null brush
		/// makes the Guard call throw. Brush types other than the five handled here throw
		/// ArgumentException.
		/// </summary>
		public static SKPaint ConvertBrush( DXBrush brush, DXMatrix graphicsMatrix, DXSmoothingMode mode,
			DXCompositingMode compositionMode )
		{
			Guard.ArgumentNotNull( brush, nameof(brush) );
			SKPaint paint = new( );
			// These run before the type checks, so every brush kind gets the same antialias and
			// blend-mode settings.
			ApplyAntialias( paint, mode );
			ApplyCompositionMode( paint, compositionMode );

			if ( brush is DXSolidBrush solidBrush )
			{
				paint.Color = solidBrush.Color.ToSkColor( );
				return paint;
			}

			if ( brush is DXHatchBrush hatchBrush )
			{
				SKBitmap bitmap = CreatePatternImageHatchBrush( hatchBrush );
				// A shader's local matrix is applied before the canvas matrix. Using the inverse
				// of the graphics transform cancels that transform, so the 8x8 pattern stays one
				// device pixel per bitmap pixel and does not scale or rotate with the drawing.
				if ( graphicsMatrix.IsInvertible )
				{
					// The inversion is done on a clone, so the caller's matrix is not changed.
					DXMatrix invertedMatrix = graphicsMatrix.Clone( );
					invertedMatrix.Invert( );
					paint.Shader = SKShader.CreateBitmap( bitmap, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat,
						invertedMatrix.ToSkMatrix( ) );
				}
				else
				{
					// If the transform cannot be inverted, the pattern is tiled with no local
					// matrix and follows the canvas transform.
					paint.Shader = SKShader.CreateBitmap( bitmap, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat );
				}
				return paint;
			}

			if ( brush is DXLinearGradientBrush linearGradientBrush )
			{
				paint.Shader = CreateLinearGradientShader( linearGradientBrush );
				return paint;
			}

			if ( brush is DXPathGradientBrush pathGradientBrush )
			{
				paint.Shader = CreatePathGradientShader( pathGradientBrush );
				return paint;
			}

			if ( brush is DXTextureBrush textureBrush )
			{
				paint.Shader = CreateTextureShader( textureBrush );
				return paint;
			}

			throw new ArgumentException( "Custom brushes are not supported.", nameof(brush) );
		}

		/// <summary>
		/// Draws one 8x8 tile of the hatch pattern, which the caller tiles with Repeat. Every
		/// pattern therefore repeats every 8 pixels, and lines that end at coordinate 8 run to the
		/// tile edge. The paint keeps its defaults: no antialiasing and a hairline stroke, so lines
		/// and points are one pixel wide. A hatch style with no case here produces a tile filled
		/// only with the background color.
		/// </summary>
		private static SKBitmap CreatePatternImageHatchBrush( DXHatchBrush hatchBrush )
		{
			// The third argument marks the bitmap as not opaque, so hatch colors that include
			// alpha keep it.
			SKBitmap bitmap = new( 8, 8, false );

			SKColor backgroundColor = hatchBrush.BackgroundColor.ToSkColor( );
			SKColor foregroundColor = hatchBrush.ForegroundColor.ToSkColor( );

			using ( SKPaint paint = new( ) )
			using ( SKCanvas canvas = new( bitmap ) )
			{
				paint.Color = foregroundColor;
				// The background is cleared first and every case then draws in the foreground
				// color. The exceptions are the dense cases that later switch the paint to the
				// background color.
				canvas.Clear( backgroundColor );

				switch ( hatchBrush.HatchStyle )
				{
					case DXHatchStyle.Horizontal:
						canvas.DrawLine( new( 0, 0 ), new( 8, 0 ), paint );
						break;

					case DXHatchStyle.Vertical:
						canvas.DrawLine( new( 0, 0 ), new( 0, 8 ), paint );
						break;

					case DXHatchStyle.ForwardDiagonal:
						canvas.DrawLine( new( 0, 0 ), new( 8, 8 ), paint );
						break;

					case DXHatchStyle.BackwardDiagonal:
						canvas.DrawLine( new( 8, 0 ), new( 0, 8 ), paint );
						break;

					case DXHatchStyle.Cross:
						canvas.DrawLine( new( 0, 0 ), new( 0, 8 ), paint );
						canvas.DrawLine( new( 0, 0 ), new( 8, 0 ), paint );
						break;

					case DXHatchStyle.DiagonalCross:
						canvas.DrawLine( new( 0, 0 ), new( 8, 8 ), paint );
						canvas.DrawLine( new( 8, 0 ), new( 0, 8 ), paint );
						break;

					// Point patterns set a fixed set of pixels. Here 2 of the 64 tile pixels are
					// foreground.
					case DXHatchStyle.Percent05:
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 4, 4 ), paint );
						break;

					// Four foreground pixels, two in each of columns 0 and 4, offset vertically by
					// two rows.
					case DXHatchStyle.Percent10:
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 0, 4 ), paint );
						canvas.DrawPoint( new( 4, 2 ), paint );
						canvas.DrawPoint( new( 4, 6 ), paint );
						break;

					// Eight foreground pixels on a diagonal lattice with a spacing of 2 in each
					// direction within every other column.
					case DXHatchStyle.Percent20:
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 0, 4 ), paint );
						canvas.DrawPoint( new( 4, 0 ), paint );
						canvas.DrawPoint( new( 2, 2 ), paint );
						canvas.DrawPoint( new( 4, 4 ), paint );
						canvas.DrawPoint( new( 6, 2 ), paint );
						canvas.DrawPoint( new( 2, 6 ), paint );
						canvas.DrawPoint( new( 6, 6 ), paint );
						break;

					// Sixteen foreground pixels: every second row in columns 0 and 4, and the odd
					// rows in columns 2 and 6.
					case DXHatchStyle.Percent25:
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 0, 2 ), paint );
						canvas.DrawPoint( new( 0, 4 ), paint );
						canvas.DrawPoint( new( 0, 6 ), paint );
						canvas.DrawPoint( new( 2, 1 ), paint );
						canvas.DrawPoint( new( 2, 3 ), paint );
						canvas.DrawPoint( new( 2, 5 ), paint );
						canvas.DrawPoint( new( 2, 7 ), paint );
						canvas.DrawPoint( new( 4, 0 ), paint );
						canvas.DrawPoint( new( 4, 2 ), paint );
						canvas.DrawPoint( new( 4, 4 ), paint );
						canvas.DrawPoint( new( 4, 6 ), paint );
						canvas.DrawPoint( new( 6, 1 ), paint );
						canvas.DrawPoint( new( 6, 3 ), paint );
						canvas.DrawPoint( new( 6, 5 ), paint );
						canvas.DrawPoint( new( 6, 7 ), paint );
						break;

					case DXHatchStyle.Percent30:
						// Even rows set columns 0, 2, 4 and 6. Odd rows start at 1 with a step of
						// 4, setting columns 1 and 5. Rows 3 and 7 instead set columns 3 and 7.
						// That gives 16 + 4 + 4 = 24 of 64 pixels.
						for ( int i = 0; i < 8; i++ )
						{
							int w = 0, offset = 2;
							if ( i % 2 != 0 )
							{
								w = 1;
								offset = 4;
							}

							// Special cases to make permutations with SemiTransparentVert work
							if ( i == 3 || i == 7 )
							{
								canvas.DrawPoint( new( 3, i ), paint );
								canvas.DrawPoint( new( 7, i ), paint );
								continue;
							}

							for ( ; w < 8; w += offset )
							{
								canvas.DrawPoint( new( w, i ), paint );
							}
						}
						break;

					case DXHatchStyle.Percent40:
						// A checkerboard with the column parity tied to the row parity, minus the
						// two pixels at (5,3) and (1,7), leaving 30 of 64 pixels.
						for ( int i = 0; i < 8; i++ )
						{
							int w = 0;
							if ( i % 2 != 0 )
							{
								w = 1;
							}
							for ( ; w < 8; w += 2 )
							{
								// Special cases to make permutations with SemiTransparentVert work
								if ( ( w == 5 && i == 3 ) || ( w == 1 && i == 7 ) ) { continue; }

								canvas.DrawPoint( new( w, i ), paint );
							}
						}
						break;

					case DXHatchStyle.Percent50:
						// An exact one-pixel checkerboard: 4 pixels per row in each of the 8 rows,
						// 32 in total.
						for ( int i = 0; i < 8; i++ )
						{
							int w = 0;
							if ( i % 2 != 0 )
							{
								w = 1;
							}
							for ( ; w < 8; w += 2 )
							{
								canvas.DrawPoint( new( w, i ), paint );
							}
						}
						break;

					// The inverse approach: fill the whole tile with the foreground color using
					// the paint's default Fill style, then punch background pixels into it. Even
					// rows get columns 1 and 5, odd rows get 0, 2, 4 and 6, and rows 0 and 4 get 3
					// and 7 instead. That leaves 24 background and 40 foreground pixels.
					case DXHatchStyle.Percent60:
						canvas.DrawRect( 0, 0, 8, 8, paint );
						paint.Color = backgroundColor;

						for ( int i = 0; i < 8; i++ )
						{
							int w = 0, offset = 2;
							if ( i % 2 == 0 )
							{
								w = 1;
								offset = 4;
							}

							// Special cases to make permutations with transparentVert work
							if ( i == 0 || i == 4 )
							{
								canvas.DrawPoint( new( 3, i ), paint );
								canvas.DrawPoint( new( 7, i ), paint );
								continue;
							}

							for ( ; w < 8; w += offset )
							{
								canvas.DrawPoint( new( w, i ), paint );
							}
						}
						break;

					// Fills the tile, then punches the same 16 pixels that Percent25 sets, leaving
					// 48 foreground pixels.
					case DXHatchStyle.Percent70:
						canvas.DrawRect( 0, 0, 8, 8, paint );
						paint.Color = backgroundColor;

						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 0, 2 ), paint );
						canvas.DrawPoint( new( 0, 4 ), paint );
						canvas.DrawPoint( new( 0, 6 ), paint );
						canvas.DrawPoint( new( 2, 1 ), paint );
						canvas.DrawPoint( new( 2, 3 ), paint );
						canvas.DrawPoint( new( 2, 5 ), paint );
						canvas.DrawPoint( new( 2, 7 ), paint );
						canvas.DrawPoint( new( 4, 0 ), paint );
						canvas.DrawPoint( new( 4, 2 ), paint );
						canvas.DrawPoint( new( 4, 4 ), paint );
						canvas.DrawPoint( new( 4, 6 ), paint );
						canvas.DrawPoint( new( 6, 1 ), paint );
						canvas.DrawPoint( new( 6, 3 ), paint );
						canvas.DrawPoint( new( 6, 5 ), paint );
						canvas.DrawPoint( new( 6, 7 ), paint );
						break;

					// Fills the tile, then punches the 8 pixels that Percent20 sets, leaving 56
					// foreground pixels.
					case DXHatchStyle.Percent75:
						canvas.DrawRect( 0, 0, 8, 8, paint );
						paint.Color = backgroundColor;

						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 0, 4 ), paint );
						canvas.DrawPoint( new( 4, 0 ), paint );
						canvas.DrawPoint( new( 2, 2 ), paint );
						canvas.DrawPoint( new( 4, 4 ), paint );
						canvas.DrawPoint( new( 6, 2 ), paint );
						canvas.DrawPoint( new( 2, 6 ), paint );
						canvas.DrawPoint( new( 6, 6 ), paint );
						break;

					// Fills the tile and punches 4 background pixels, leaving 60 foreground
					// pixels.
					case DXHatchStyle.Percent80:
						canvas.DrawRect( 0, 0, 8, 8, paint );
						paint.Color = backgroundColor;

						canvas.DrawPoint( new( 3, 0 ), paint );
						canvas.DrawPoint( new( 3, 4 ), paint );
						canvas.DrawPoint( new( 7, 2 ), paint );
						canvas.DrawPoint( new( 7, 6 ), paint );
						break;

					// Fills the tile and punches only 2 background pixels, leaving 62 foreground
					// pixels.
					case DXHatchStyle.Percent90:
						canvas.DrawRect( 0, 0, 8, 8, paint );
						paint.Color = backgroundColor;

						canvas.DrawPoint( new( 4, 3 ), paint );
						canvas.DrawPoint( new( 0, 7 ), paint );
						break;

					// The main diagonal plus two half-length diagonals starting at (4,0) and
					// (0,4). Together they give a diagonal every 4 pixels once the tile repeats.
					case DXHatchStyle.LightDownwardDiagonal:
						canvas.DrawLine( new( 0, 0 ), new( 8, 8 ), paint );
						canvas.DrawLine( new( 4, 0 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 4, 8 ), paint );
						break;

					case DXHatchStyle.LightUpwardDiagonal:
						canvas.DrawLine( new( 8, 0 ), new( 0, 8 ), paint );
						canvas.DrawLine( new( 4, 0 ), new( 0, 4 ), paint );
						canvas.DrawLine( new( 8, 4 ), new( 4, 8 ), paint );
						break;

					// Pairs of adjacent diagonals, with the short segments at the corners
					// continuing the pairs across tile boundaries.
					case DXHatchStyle.DarkDownwardDiagonal:
						canvas.DrawLine( new( 0, 0 ), new( 8, 8 ), paint );
						canvas.DrawLine( new( 1, 0 ), new( 8, 7 ), paint );
						canvas.DrawLine( new( 4, 0 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 5, 0 ), new( 8, 3 ), paint );
						canvas.DrawLine( new( 0, 3 ), new( 5, 8 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 4, 8 ), paint );
						canvas.DrawLine( new( 0, 7 ), new( 1, 8 ), paint );
						canvas.DrawLine( new( 0, 8 ), new( 0, 8 ), paint );
						break;

					case DXHatchStyle.DarkUpwardDiagonal:
						canvas.DrawLine( new( 0, 3 ), new( 3, 0 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 4, 0 ), paint );
						canvas.DrawLine( new( 0, 7 ), new( 7, 0 ), paint );
						canvas.DrawLine( new( 0, 8 ), new( 8, 0 ), paint );
						canvas.DrawLine( new( 3, 8 ), new( 8, 3 ), paint );
						canvas.DrawLine( new( 4, 8 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 7, 8 ), new( 8, 7 ), paint );
						canvas.DrawLine( new( 8, 8 ), new( 8, 8 ), paint );
						break;

					// Three adjacent diagonals make a 3-pixel-wide band. The two corner points
					// fill the gaps where the band wraps into the next tile.
					case DXHatchStyle.WideDownwardDiagonal:
						canvas.DrawLine( new( 0, 0 ), new( 8, 8 ), paint );
						canvas.DrawLine( new( 1, 0 ), new( 8, 7 ), paint );
						canvas.DrawLine( new( 0, 1 ), new( 7, 8 ), paint );
						canvas.DrawPoint( new( 0, 7 ), paint );
						canvas.DrawPoint( new( 7, 0 ), paint );
						break;

					case DXHatchStyle.WideUpwardDiagonal:
						canvas.DrawLine( new( 8, 0 ), new( 0, 8 ), paint );
						canvas.DrawLine( new( 7, 0 ), new( 0, 7 ), paint );
						canvas.DrawLine( new( 8, 1 ), new( 1, 8 ), paint );
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 7, 7 ), paint );
						break;

					case DXHatchStyle.LightVertical:
						canvas.DrawLine( new( 0, 0 ), new( 0, 8 ), paint );
						canvas.DrawLine( new( 4, 0 ), new( 4, 8 ), paint );
						break;

					case DXHatchStyle.LightHorizontal:
						canvas.DrawLine( new( 0, 0 ), new( 8, 0 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 8, 4 ), paint );
						break;

					case DXHatchStyle.NarrowVertical:
						canvas.DrawLine( new( 1, 0 ), new( 1, 8 ), paint );
						canvas.DrawLine( new( 3, 0 ), new( 3, 8 ), paint );
						canvas.DrawLine( new( 5, 0 ), new( 5, 8 ), paint );
						canvas.DrawLine( new( 7, 0 ), new( 7, 8 ), paint );
						break;

					case DXHatchStyle.NarrowHorizontal:
						canvas.DrawLine( new( 0, 0 ), new( 8, 0 ), paint );
						canvas.DrawLine( new( 0, 2 ), new( 8, 2 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 0, 6 ), new( 8, 6 ), paint );
						break;

					case DXHatchStyle.DarkVertical:
						canvas.DrawLine( new( 0, 0 ), new( 0, 8 ), paint );
						canvas.DrawLine( new( 1, 0 ), new( 1, 8 ), paint );
						canvas.DrawLine( new( 4, 0 ), new( 4, 8 ), paint );
						canvas.DrawLine( new( 5, 0 ), new( 5, 8 ), paint );
						break;

					case DXHatchStyle.DarkHorizontal:
						canvas.DrawLine( new( 0, 0 ), new( 8, 0 ), paint );
						canvas.DrawLine( new( 0, 1 ), new( 8, 1 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 0, 5 ), new( 8, 5 ), paint );
						break;

					case DXHatchStyle.DashedDownwardDiagonal:
						canvas.DrawLine( new( 0, 2 ), new( 4, 6 ), paint );
						canvas.DrawLine( new( 4, 2 ), new( 8, 6 ), paint );
						break;

					case DXHatchStyle.DashedUpwardDiagonal:
						canvas.DrawLine( new( 4, 2 ), new( 0, 6 ), paint );
						canvas.DrawLine( new( 8, 2 ), new( 4, 6 ), paint );
						break;

					case DXHatchStyle.DashedHorizontal:
						canvas.DrawLine( new( 0, 0 ), new( 4, 0 ), paint );
						canvas.DrawLine( new( 4, 4 ), new( 8, 4 ), paint );
						break;

					case DXHatchStyle.DashedVertical:
						canvas.DrawLine( new( 0, 0 ), new( 0, 4 ), paint );
						canvas.DrawLine( new( 4, 4 ), new( 4, 8 ), paint );
						break;

					case DXHatchStyle.SmallConfetti:
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 1, 2 ), paint );
						canvas.DrawPoint( new( 3, 4 ), paint );
						canvas.DrawPoint( new( 2, 6 ), paint );
						canvas.DrawPoint( new( 5, 7 ), paint );
						canvas.DrawPoint( new( 6, 3 ), paint );
						canvas.DrawPoint( new( 4, 1 ), paint );
						canvas.DrawPoint( new( 7, 5 ), paint );
						break;

					case DXHatchStyle.LargeConfetti:
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 0, 7 ), paint );
						canvas.DrawPoint( new( 7, 7 ), paint );
						canvas.DrawPoint( new( 7, 0 ), paint );
						// SKRect takes left, top, right and bottom, so each of these is a 2x2
						// block of foreground.
						canvas.DrawRect( new( 2, 0, 4, 2 ), paint );
						canvas.DrawRect( new( 0, 4, 2, 6 ), paint );
						canvas.DrawRect( new( 3, 3, 5, 5 ), paint );
						canvas.DrawRect( new( 6, 2, 8, 4 ), paint );
						canvas.DrawRect( new( 4, 6, 6, 8 ), paint );
						break;

					// Two V shapes, 4 pixels apart vertically, that join edge to edge when tiled
					// horizontally.
					case DXHatchStyle.ZigZag:
						canvas.DrawLine( new( 0, 0 ), new( 4, 4 ), paint );
						canvas.DrawLine( new( 4, 4 ), new( 8, 0 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 4, 8 ), paint );
						canvas.DrawLine( new( 4, 8 ), new( 8, 4 ), paint );
						break;

					case DXHatchStyle.Wave:
						canvas.DrawLine( new( 0, 3 ), new( 2, 3 ), paint );
						canvas.DrawLine( new( 3, 1 ), new( 5, 1 ), paint );
						canvas.DrawLine( new( 0, 7 ), new( 2, 7 ), paint );
						canvas.DrawLine( new( 3, 5 ), new( 5, 5 ), paint );
						canvas.DrawPoint( new( 2, 2 ), paint );
						canvas.DrawPoint( new( 2, 6 ), paint );
						canvas.DrawPoint( new( 5, 2 ), paint );
						canvas.DrawPoint( new( 5, 6 ), paint );
						canvas.DrawPoint( new( 7, 2 ), paint );
						canvas.DrawPoint( new( 7, 6 ), paint );
						break;

					case DXHatchStyle.DiagonalBrick:
						canvas.DrawLine( new( 0, 8 ), new( 8, 0 ), paint );
						canvas.DrawLine( new( 4, 4 ), new( 8, 8 ), paint );
						break;

					case DXHatchStyle.HorizontalBrick:
						canvas.DrawLine( new( 0, 0 ), new( 8, 0 ), paint );
						canvas.DrawLine( new( 0, 0 ), new( 0, 4 ), paint );
						canvas.DrawLine( new( 8, 0 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 4, 4 ), new( 4, 8 ), paint );
						break;

					case DXHatchStyle.Weave:
						canvas.DrawLine( new( 0, 0 ), new( 3, 3 ), paint );
						canvas.DrawLine( new( 0, 5 ), new( 5, 0 ), paint );
						canvas.DrawLine( new( 4, 0 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 7, 2 ), new( 1, 8 ), paint );
						canvas.DrawLine( new( 4, 4 ), new( 8, 8 ), paint );
						canvas.DrawPoint( new( 3, 7 ), paint );
						break;

					case DXHatchStyle.Plaid:
						// The top four rows are a one-pixel checkerboard. The rectangle then fills
						// the 4x4 block in the lower-left quarter.
						for ( int i = 0; i < 4; i++ )
						{
							int w = 0;
							if ( i % 2 != 0 )
							{
								w = 1;
							}
							for ( ; w < 8; w += 2 )
							{
								canvas.DrawPoint( new( w, i ), paint );
							}
						}
						canvas.DrawRect( new( 0, 4, 4, 8 ), paint );
						break;

					case DXHatchStyle.Divot:
						canvas.DrawPoint( new( 0, 5 ), paint );
						canvas.DrawPoint( new( 0, 7 ), paint );
						canvas.DrawPoint( new( 3, 1 ), paint );
						canvas.DrawPoint( new( 4, 2 ), paint );
						canvas.DrawPoint( new( 3, 3 ), paint );
						canvas.DrawPoint( new( 7, 6 ), paint );
						break;

					case DXHatchStyle.DottedGrid:
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 0, 2 ), paint );
						canvas.DrawPoint( new( 2, 0 ), paint );
						canvas.DrawPoint( new( 4, 0 ), paint );
						canvas.DrawPoint( new( 0, 4 ), paint );
						canvas.DrawPoint( new( 6, 0 ), paint );
						canvas.DrawPoint( new( 0, 6 ), paint );
						break;

					case DXHatchStyle.DottedDiamond:
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 2, 2 ), paint );
						canvas.DrawPoint( new( 4, 4 ), paint );
						canvas.DrawPoint( new( 6, 6 ), paint );
						canvas.DrawPoint( new( 2, 6 ), paint );
						canvas.DrawPoint( new( 6, 2 ), paint );
						break;

					case DXHatchStyle.Shingle:
						canvas.DrawLine( new( 0, 1 ), new( 3, 4 ), paint );
						canvas.DrawLine( new( 3, 4 ), new( 7, 0 ), paint );
						canvas.DrawLine( new( 5, 4 ), new( 8, 7 ), paint );
						canvas.DrawPoint( new( 4, 4 ), paint );
						canvas.DrawPoint( new( 7, 0 ), paint );
						canvas.DrawPoint( new( 7, 7 ), paint );
						break;

					case DXHatchStyle.Trellis:
						// Each even row is a full line. Rows 1 and 5 get two short dashes, and
						// rows 3 and 7 get a center dash plus edge pixels that join the
						// neighboring tile's dashes.
						for ( int i = 0; i < 4; i++ )
						{
							canvas.DrawLine( new( 0, i * 2 ), new( 8, i * 2 ), paint );

							if ( i % 2 == 0 )
							{
								canvas.DrawLine( new( 1, i * 2 + 1 ), new( 3, i * 2 + 1 ), paint );
								canvas.DrawLine( new( 5, i * 2 + 1 ), new( 7, i * 2 + 1 ), paint );
							}
							else
							{
								canvas.DrawPoint( new( 0, i * 2 + 1 ), paint );
								canvas.DrawPoint( new( 7, i * 2 + 1 ), paint );
								canvas.DrawLine( new( 3, i * 2 + 1 ), new( 5, i * 2 + 1 ), paint );
							}
						}
						break;

					// Another inverse pattern. The tile is filled, then background pixels, two 3x3
					// blocks and two short lines are punched out of it.
					case DXHatchStyle.Sphere:
						canvas.DrawRect( 0, 0, 8, 8, paint );
						paint.Color = backgroundColor;
						canvas.DrawPoint( new( 0, 0 ), paint );
						canvas.DrawPoint( new( 4, 4 ), paint );
						canvas.DrawPoint( new( 0, 4 ), paint );
						canvas.DrawPoint( new( 4, 0 ), paint );
						canvas.DrawRect( new( 1, 1, 4, 4 ), paint );
						canvas.DrawRect( new( 5, 5, 8, 8 ), paint );
						canvas.DrawLine( new( 1, 5 ), new( 3, 5 ), paint );
						canvas.DrawLine( new( 5, 1 ), new( 7, 1 ), paint );
						break;

					case DXHatchStyle.SmallGrid:
						canvas.DrawLine( new( 0, 0 ), new( 0, 8 ), paint );
						canvas.DrawLine( new( 0, 0 ), new( 8, 0 ), paint );
						canvas.DrawLine( new( 4, 0 ), new( 4, 8 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 8, 4 ), paint );
						break;

					case DXHatchStyle.SmallCheckerBoard:
						canvas.DrawLine( new( 0, 0 ), new( 8, 8 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 4, 0 ), paint );
						canvas.DrawLine( new( 0, 8 ), new( 8, 0 ), paint );
						canvas.DrawLine( new( 4, 8 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 4, 0 ), new( 8, 4 ), paint );
						canvas.DrawLine( new( 0, 4 ), new( 4, 8 ), paint );
						break;

					// Two diagonal 4x4 blocks, which tile into a checkerboard with 4-pixel
					// squares.
					case DXHatchStyle.LargeCheckerBoard:
						canvas.DrawRect( new( 0, 0, 4, 4 ), paint );
						canvas.DrawRect( new( 4, 4, 8, 8 ), paint );
						break;

					case DXHatchStyle.OutlinedDiamond:
						canvas.DrawLine( new( 0, 0 ), new( 8, 8 ), paint );
						canvas.DrawLine( new( 0, 7 ), new( 7, 0 ), paint );
						break;

					// Seven short anti-diagonals drawn side by side, which together form a filled
					// diamond.
					case DXHatchStyle.SolidDiamond:
						canvas.DrawLine( new( 0, 4 ), new( 4, 0 ), paint );
						canvas.DrawLine( new( 1, 4 ), new( 4, 1 ), paint );
						canvas.DrawLine( new( 1, 5 ), new( 5, 1 ), paint );
						canvas.DrawLine( new( 2, 5 ), new( 5, 2 ), paint );
						canvas.DrawLine( new( 2, 6 ), new( 6, 2 ), paint );
						canvas.DrawLine( new( 3, 6 ), new( 6, 3 ), paint );
						canvas.DrawLine( new( 3, 7 ), new( 7, 3 ), paint );
						break;
				}
			}
			return bitmap;
		}

		/// <summary>
		/// Maps the wrap mode to a tile mode for each axis: Tile repeats, the flip variants mirror
		/// along the flipped axis, and any other value, including Clamp, uses Decal, which is
		/// transparent outside the image. The optional transform becomes the shader's local matrix.
		/// </summary>
		internal static SKShader CreateImageShader( SKImage image, DXWrapMode wrapMode, DXMatrix transform = null )
		{
			SKShaderTileMode tileModeX;
			SKShaderTileMode tileModeY;

			switch ( wrapMode )
			{
				case DXWrapMode.Tile:
					tileModeX = SKShaderTileMode.Repeat;
					tileModeY = SKShaderTileMode.Repeat;
					break;
				case DXWrapMode.TileFlipXY:
					tileModeX = SKShaderTileMode.Mirror;
					tileModeY = SKShaderTileMode.Mirror;
					break;
				case DXWrapMode.TileFlipY:
					tileModeX = SKShaderTileMode.Repeat;
					tileModeY = SKShaderTileMode.Mirror;
					break;
				case DXWrapMode.TileFlipX:
					tileModeX = SKShaderTileMode.Mirror;
					tileModeY = SKShaderTileMode.Repeat;
					break;
				default:
					tileModeX = SKShaderTileMode.Decal;
					tileModeY = SKShaderTileMode.Decal;
					break;
			}

			if ( transform != null )
			{
				SKMatrix skTransform = transform.ToSkMatrix( );
				return SKShader.CreateImage( image, tileModeX, tileModeY, skTransform );
			}

			return SKShader.CreateImage( image, tileModeX, tileModeY );
		}

		/// <summary>
		/// Gets an SKImage for the brush image and wraps it in an image shader using the brush's
		/// wrap mode and transform. The finally block disposes the managed image after the shader
		/// has been created, whether that succeeds or throws.
		/// </summary>
		private static SKShader CreateTextureShader( DXTextureBrush textureBrush )
		{
			SKImage image = null;
			try
			{
				DXImage dxImage = textureBrush.Image;
				if ( dxImage is DXMetafile )
				{
					// A metafile is saved as PNG into memory and decoded back, so the shader
					// receives a raster image.
					using ( MemoryStream result = new( ) )
					{
						dxImage.Save( result, DXImageFormat.Png );
						// The stream is rewound because saving leaves its position at the end, and
						// decoding reads from the current position.
						result.Seek( 0, SeekOrigin.Begin );
						image = SKImage.FromEncodedData( result );
					}
				}
				else
				{
					image = dxImage.ToSkImage( );
				}

				return CreateImageShader( image, textureBrush.WrapMode, textureBrush.Transform );
			}
			finally
			{
				image?.Dispose( );
			}
		}

		/// <summary>
		/// The gradient always runs horizontally across the brush rectangle at its vertical center,
		/// and the brush transform supplies any angle or scale. For a rectangle at (10,20) of size
		/// 100x40, it runs from (10,40) to (110,40).
		/// </summary>
		private static SKShader CreateLinearGradientShader( DXLinearGradientBrush linearGradientBrush )
		{
			RectangleF rect = linearGradientBrush.Rectangle;
			SKMatrix transform = linearGradientBrush.Transform.ToSkMatrix( );
			SKShaderTileMode wrapMode = ConvertWrapMode( linearGradientBrush.WrapMode );

			float[] positions = null;
			SKColor[] colors;

			// Colors come from one of three sources, in this order. A Blend with at least two
			// positions derives one color per factor from the two linear colors. Otherwise
			// InterpolationColors supplies explicit colors and positions. Otherwise the two linear
			// colors are used with null positions, which Skia spreads evenly.
			if ( linearGradientBrush.Blend != null && linearGradientBrush.Blend.Positions.Length > 1 )
			{
				positions = linearGradientBrush.Blend.Positions;
				colors = BlendColors( linearGradientBrush.LinearColors[0], linearGradientBrush.LinearColors[1],
					linearGradientBrush.Blend.Factors );
			}
			else if ( linearGradientBrush.InterpolationColors != null )
			{
				positions = linearGradientBrush.InterpolationColors.Positions;
				colors = ConvertColors( linearGradientBrush.InterpolationColors.Colors );
			}
			else
			{
				colors = ConvertColors( linearGradientBrush.LinearColors );
			}

			float centerY = rect.Top + (rect.Height / 2);

			// Gamma correction replaces the arrays with a denser set of stops. If positions was
			// null, it gets evenly spaced values first.
			if ( linearGradientBrush.GammaCorrection )
			{
				var (resColors, resPositions) = ApplyGammaCorrection( colors, positions );
				colors = resColors;
				positions = resPositions;
			}

			return SKShader.CreateLinearGradient(
				new( rect.Left, centerY ),
				new( rect.Right, centerY ),
				colors,
				positions,
				wrapMode,
				transform
			);
		}
		/// <summary>
		/// Expands each pair of neighboring stops into 15 stops: the start stop plus 14 interior
		/// stops. It then appends the final stop once, giving (n-1)*15+1 stops, so two colors
		/// become 16. The positions array must have at least as many entries as colors.
		/// </summary>
		private static Tuple<SKColor[], float[]> ApplyGammaCorrection( SKColor[] colors, float[] positions )
		{
			if ( positions == null )
				positions = InitPositions( colors.Length );

			List<SKColor> resultColors = new( );
			List<float> resultPositions = new( );
			for ( int i = 0; i < colors.Length - 1; i++ )
				AddGammaSegment( colors[i], colors[i + 1], positions[i], positions[i + 1], resultColors,
					resultPositions );

			// Add last element 1:1 because GammaFunc( 1 ) == 1
			resultColors.Add( colors[colors.Length - 1] );
			resultPositions.Add( positions[positions.Length - 1] );

			return new( resultColors.ToArray( ), resultPositions.ToArray( ) );
		}

		/// <summary>
		/// Gives evenly spaced positions from 0 to 1, so 3 colors give 0, 0.5 and 1. With a single
		/// color the only value is 0/0, which is NaN in float arithmetic.
		/// </summary>
		private static float[] InitPositions( int colorsNumber )
		{
			float[] result = new float[colorsNumber];
			for ( int i = 0; i < colorsNumber; i++ )
				result[i] = i / (float) (colorsNumber - 1);
			return result;
		}

		/// <summary>
		/// Adds the start stop and 14 interior stops at the fractions i/15, so the first interior
		/// stop is at 1/15, about 0.067, of the way to the end. The end stop is not added here; the
		/// next segment's start or the final stop added by the caller supplies it. Red, green and
		/// blue follow the gamma curve, while alpha is interpolated linearly and truncated to a
		/// byte.
		/// </summary>
		private static void AddGammaSegment( SKColor startColor, SKColor endColor, float startPos, float endPos,
			List<SKColor> resColors, List<float> resPositions )
		{
			resColors.Add( startColor );
			resPositions.Add( startPos );

			const int segmentsInside = 14;
			for ( int i = 1; i <= segmentsInside; i++ )
			{
				float pos = i / (float) (segmentsInside + 1);
				float newPos = startPos + (pos * (endPos - startPos));
				resPositions.Add( newPos );

				byte red = GetGammaGradientComponent( startColor.Red, endColor.Red, pos );
				byte green = GetGammaGradientComponent( startColor.Green, endColor.Green, pos );
				byte blue = GetGammaGradientComponent( startColor.Blue, endColor.Blue, pos );
				byte alpha = (byte) (startColor.Alpha + ((endColor.Alpha - startColor.Alpha) * pos));
				resColors.Add( new( red, green, blue, alpha ) );
			}
		}

		/// <summary>
		/// Equal endpoints return immediately; otherwise the division by (last - begin) would be
		/// zero. Rearranged, the result is the linear value plus the gap between the gamma curve at
		/// that value and the straight chord joining the curve at the two endpoints. At segmentPos
		/// 0 it returns begin, at 1 it returns last, and in between it bows along the curve. The
		/// value is then scaled to 0-255 and truncated to a byte.
		/// </summary>
		private static byte GetGammaGradientComponent( byte start, byte end, float segmentPos )
		{
			if ( start == end )
				return start;

			double begin = start / 255.0;
			double last = end / 255.0;
			double pos = begin + (last - begin) * segmentPos;
			double gammaCorrected = begin - GdiGammaFunc( begin ) + (pos - begin) / (last - begin) *
				(last - GdiGammaFunc( last ) - begin + GdiGammaFunc( begin )) + GdiGammaFunc( pos );
			return (byte) (gammaCorrected * 255);
		}

		// GDI+ gradient gamma correction function
		// https://docs.microsoft.com/en-us/windows/win32/api/gdiplusgpstubs/nc-gdiplusgpstubs-gdipmaplinearblend
		private static double GdiGammaFunc( double component )
		{
			// Below the fixed threshold the function is a straight line, scaled so that it meets
			// the power curve exactly at the threshold. Above it the result is the component
			// raised to the power 1/2.2. For example, 0.5 maps to about 0.730.
			const double threshold = 0.062745101749897;
			if ( component < threshold )
				return component / threshold * Math.Pow( threshold, 0.45454545454545453 );

			return Math.Pow( component, 0.45454545454545453 );
		}

		/// <summary>
		/// Simple rectangles whose center or corner layout the brush recognizes get dedicated
		/// shaders. Otherwise, a brush with InterpolationColors gets the per-edge interpolation
		/// shader, and all other brushes get the sweep-based surrounding-color shader.
		/// </summary>
		private static SKShader CreatePathGradientShader( DXPathGradientBrush brush )
		{
			// Simple algorithm does not work when path is rotated
			// That's why we use it only for simple rectangles
			if ( brush.IsSimpleRectangle( ) )
			{
				if ( brush.IsRectangleCenter( ) )
					return brush.CreateSimpleRectangleCenterShader( );
				if ( brush.IsRectangleCorner( ) )
					return brush.CreateSimpleRectangleCornerShader( );
			}

			if ( brush.InterpolationColors != null )
				return CreatePathGradientInterpolationShader( brush );

			return CreatePathGradientSurroundingShader( brush );
		}

		/// <summary>
		/// Reverses both arrays and flips each position to 1 - p, so the source position 0 ends up
		/// at the outer radius and position 1 at the center. For example, red at 0 and blue at 1
		/// become blue at 0 and red at 1 in the radial gradient. The radius reaches the farthest
		/// corner of the path bounds.
		/// </summary>
		private static SKShader CreatePathGradientInterpolationShaderRadial( DXPathGradientBrush brush )
		{
			int length = Math.Min( brush.InterpolationColors.Colors.Length, brush.InterpolationColors.Positions.Length );
			SKColor[] colors = new SKColor[length];
			float[] positions = new float[length];
			for ( int i = 0; i < length; i++ )
			{
				colors[(length - i) - 1] = brush.InterpolationColors.Colors[i].ToSkColor( );
				positions[(length - i) - 1] = 1 - brush.InterpolationColors.Positions[i];
			}

			PointF center = brush.GetActualCenterPoint( );
			float radius = GetRadiusForPathGradientShader( brush.PathData, center );

			return SKShader.CreateRadialGradient(
				ConvertPoint( center ),
				radius,
				colors,
				positions,
				SKShaderTileMode.Clamp,
				brush.Transform.ToSkMatrix( )
			);
		}

		/// <summary>
		/// Builds one masked linear gradient for each polygon edge and stacks them. The colors are
		/// reversed as in the radial variant, so Skia position 0 lies at the center. The center and
		/// every path point are moved by the brush transform first, so all the geometry below is in
		/// transformed space. If every edge is skipped, the result is null.
		/// </summary>
		private static SKShader CreatePathGradientInterpolationShader( DXPathGradientBrush brush )
		{
			int length = Math.Min( brush.InterpolationColors.Colors.Length, brush.InterpolationColors.Positions.Length );
			SKColor[] colors = new SKColor[length];
			float[] positions = new float[length];
			for ( int i = 0; i < length; i++ )
			{
				colors[(length - i) - 1] = brush.InterpolationColors.Colors[i].ToSkColor( );
				positions[(length - i) - 1] = 1 - brush.InterpolationColors.Positions[i];
			}

			SKShader finalShader = null;
			DXMatrix linearTransform = brush.Transform;
			PointF center = linearTransform.TransformPoint( brush.GetActualCenterPoint( ) );
			for ( int i = 0; i < brush.PathData.PathPoints.Count; i++ )
			{
				PointF current = brush.PathData.PathPoints[i];
				// The last point pairs with the first, so the closing edge of the polygon is
				// included.
				PointF next = brush.PathData.PathPoints[i == brush.PathData.PathPoints.Count - 1 ? 0 : i + 1];
				current = linearTransform.TransformPoint( current );
				next = linearTransform.TransformPoint( next );
				// Zero-length edges, and edges with an end on the center, are skipped, since they
				// have no direction to build a gradient along.
				if ( current.NearlyEquals( next ) || center.NearlyEquals(current) || center.NearlyEquals(next) )
					continue;

				GeometryParametrizedLine currentToCenter = GeometryParametrizedLine.FromPoints( center, current );
				GeometryParametrizedLine nextToCenter = GeometryParametrizedLine.FromPoints( center, next );
				// The focal distance is the longer of the two spoke lengths divided by the cosine
				// of half the angle between them. For spokes 90 degrees apart with a longer spoke
				// of 10, it is 10 / cos 45° ≈ 14.14.
				float ccDistance = Math.Max( center.GetDistance( current ), center.GetDistance( next ) );
				float distanceBetweenEllipseFocals =
					Math.Abs( ccDistance / (float) Math.Cos( currentToCenter.GetSmallestAngleBetween( nextToCenter ) /
						2 ) );

				// We create linear gradient from surrounding color to center color, but because linear
				// gradient opposite end is lying on other surrounding color with different parameters,
				// we restrict shader creation using overlayed conic gradient.
				// This block is responsible for creation of conic gradient, which is focused into
				// surrounding color, that is opposite to colored linear gradient part
				GeometryParametrizedLine middleLine = GeometryParametrizedLine.FromAngle(
					center,
					currentToCenter.GetMiddleSmallestAngleBetween( nextToCenter ),
					distanceBetweenEllipseFocals );
				PointF ellipseFocal2 = middleLine.GetPointOnLine( distanceBetweenEllipseFocals );

				// The cone's end radius is sqrt(focal² - spoke²). With the numbers above that is
				// sqrt(200 - 100) = 10, which the next line enlarges by half a percent to 10.05.
				float conicEllipseSmallAxis =
					(float) Math.Sqrt(
						(distanceBetweenEllipseFocals * distanceBetweenEllipseFocals) -
						(ccDistance * ccDistance) );
				conicEllipseSmallAxis *= 1.005f;

				GeometryParametrizedLine currentNextLine = GeometryParametrizedLine.FromPoints( current, next );
				// The linear gradient runs from the center to the foot of the perpendicular
				// dropped from the center onto the edge's line, so its color bands run parallel to
				// that edge.
				PointF currentNextProjection = currentNextLine.GetPointProjection( center );

				SKShader surroundingToColoredGradient = SKShader.CreateLinearGradient(
					center.ToSkPoint( ),
					currentNextProjection.ToSkPoint( ),
					colors,
					positions,
					SKShaderTileMode.Clamp
				);

				// Both stops are opaque black, so under DstIn this shader acts only as an alpha
				// mask: the linear gradient is kept where the cone covers and removed elsewhere.
				SKShader coloredEllipseGradient = SKShader.CreateTwoPointConicalGradient(
					center.ToSkPoint( ),
					0,
					ellipseFocal2.ToSkPoint( ),
					conicEllipseSmallAxis,
					// We don't cover case, when colored part is outside of surrounding color ellipse, outside
					// color is always black, at least for now
					new SKColor[] {new(0, 0, 0), new(0, 0, 0)},
					new float[] {0, 1},
					SKShaderTileMode.Clamp
				);

				SKShader finalLinesShader = SKShader.CreateCompose(
					surroundingToColoredGradient,
					coloredEllipseGradient,
					SKBlendMode.DstIn
				);

				// Each edge's masked gradient is stacked onto the accumulated shader using the
				// two-argument compose overload.
				finalShader = finalShader == null ? finalLinesShader : SKShader.CreateCompose( finalShader, finalLinesShader );
			}

			return finalShader;
		}

		/// <summary>
		/// Returns the distance from the center to the farthest corner of the path's bounding box.
		/// With bounds (0,0) to (100,50) and center (20,10), the corners are about 22.4, 80.6, 44.7
		/// and 89.4 away, so the radius is about 89.4.
		/// </summary>
		private static float GetRadiusForPathGradientShader( DXGraphicsPathData path, PointF center )
		{
			RectangleF bounds = path.GetBounds( );
			float leftTopDistance = GeometryUtils.GetDistance( bounds.Left, bounds.Top, center.X, center.Y );
			float rightTopDistance = GeometryUtils.GetDistance( bounds.Right, bounds.Top, center.X, center.Y );
			float leftBottomDistance = GeometryUtils.GetDistance( bounds.Left, bounds.Bottom, center.X, center.Y );
			float rightBottomDistance = GeometryUtils.GetDistance( bounds.Right, bounds.Bottom, center.X, center.Y );
			return Math.Max( leftTopDistance,
				Math.Max( rightTopDistance, Math.Max( leftBottomDistance, rightBottomDistance ) ) );
		}

		/// <summary>
		/// Makes a sweep gradient with one stop per path point, placed at that point's angle around
		/// the center. A radial alpha mask then fades the sweep out toward the center, and the
		/// result is composed with a solid shader of the center color. Nearer the center, less of
		/// the surrounding colors remains and more of the center color shows.
		/// </summary>
		private static SKShader CreatePathGradientSurroundingShader( DXPathGradientBrush brush )
		{
			PointF center = brush.GetActualCenterPoint( );
			float maxRadius = GetRadiusForPathGradientShader( brush.PathData, center );

			int pathPointsCount = brush.PathData.PathPoints.Count;
			SKColor[] colors = new SKColor[pathPointsCount + 1];
			float[] positions = new float[pathPointsCount + 1];
			// All angles are measured from the first path point, so its position is always 0. The
			// sweep is then rotated back by this angle, in radians, about the center, so stop 0
			// lines up with that point.
			double starAngle = GetRadialAngle( brush.PathData.PathPoints[0], center );
			for ( int i = 0; i < pathPointsCount; i++ )
			{
				colors[i] = brush.GetSurroundingColor( i ).ToSkColor( );
				double radialAngle = GetRadialAngle( brush.PathData.PathPoints[i], center );
				// A point a quarter turn past the first point gets position 0.25.
				positions[i] = GetSkiaRadialPosition( GeometryUtils.NormalizeAngleRadians( radialAngle - starAngle ) );
			}

			// Add first surrounding color one more time how an end item, because angular gradient preserves
			// this color on 1.0 position
			colors[pathPointsCount] = colors[0];
			positions[pathPointsCount] = 1.0f;

			SKMatrix imageMatrix = brush.Transform.ToSkMatrix( );

			// The rotation is applied first and the brush transform after it, matching the order
			// the center mask uses through the same imageMatrix.
			SKMatrix rotationMatrix = SKMatrix.CreateRotation( (float) starAngle, center.X, center.Y );
			SKShader sweepGradient = SKShader.CreateSweepGradient( ConvertPoint( center ), colors, positions,
				rotationMatrix.PostConcat( imageMatrix ) );

			// Alpha runs from fully transparent at the center to opaque at the farthest bounding
			// corner. DstIn with this mask scales the sweep's alpha by the distance from the
			// center.
			SKShader centerGradient = SKShader.CreateRadialGradient(
				ConvertPoint( center ),
				maxRadius,
				new[] {new SKColor( 0, 0, 0, 0 ), new SKColor( 0, 0, 0 )},
				new[] {0.0f, 1.0f},
				SKShaderTileMode.Clamp,
				imageMatrix
			);

			SKShader centerColor = SKShader.CreateColor( brush.CenterColor.ToSkColor( ) );


			SKShader colorWithBorders = SKShader.CreateCompose( sweepGradient, centerGradient, SKBlendMode.DstIn );
			colorWithBorders = SKShader.CreateCompose( centerColor, colorWithBorders );
			return colorWithBorders;
		}

		private static double GetRadialAngle( PointF point, PointF center )
		{
			return GeometryUtils.NormalizeAngleRadians( Math.Atan2( point.Y - center.Y, point.X - center.X ) );
		}

		/// <summary>
		/// Turns an angle in radians into a 0-1 sweep position by dividing by 2π, so π gives 0.5.
		/// </summary>
		private static float GetSkiaRadialPosition( double radialAngle )
		{
			return (float) ((radialAngle / 2) / Math.PI);
		}

		/// <summary>
		/// Converts the wrap mode for linear gradients, which use one tile mode for both axes.
		/// Clamp clamps, Tile and TileFlipY repeat, and every other value mirrors.
		/// </summary>
		private static SKShaderTileMode ConvertWrapMode( DXWrapMode wrapMode )
		{
			switch ( wrapMode )
			{
				case DXWrapMode.Clamp:
					return SKShaderTileMode.Clamp;
				case DXWrapMode.Tile:
				case DXWrapMode.TileFlipY:
					return SKShaderTileMode.Repeat;
				default:
					return SKShaderTileMode.Mirror;
			}
		}

		private static SKPoint ConvertPoint( PointF point )
		{
			return new( point.X, point.Y );
		}

		/// <summary>
		/// Keeps each color's alpha as well as its red, green and blue values; SetValue stores into
		/// the same index as the loop counter.
		/// </summary>
		private static SKColor[] ConvertColors( Color[] colors )
		{
			SKColor[] skColors = new SKColor[colors.Length];
			for ( int i = 0; i < colors.Length; i++ )
			{
				skColors.SetValue( new SKColor( colors[i].R, colors[i].G, colors[i].B, colors[i].A ), i );
			}
			return skColors;
		}

		/// <summary>
		/// Produces one color per blend factor. A factor of 0 gives the first linear color and a
		/// factor of 1 gives the second.
		/// </summary>
		private static SKColor[] BlendColors( Color color, Color backColor, float[] factors )
		{
			SKColor[] resultColors = new SKColor[factors.Length];
			for ( int i = 0; i < factors.Length; i++ )
			{
				resultColors.SetValue( Blend( color, backColor, factors[i] ), i );
			}
			return resultColors;
		}

		private static SKColor Blend( Color firstColor, Color secondColor, float amount )
		{
			byte red = BlendColorChannel( firstColor.R, secondColor.R, amount );
			byte green = BlendColorChannel( firstColor.G, secondColor.G, amount );
			byte blue = BlendColorChannel( firstColor.B, secondColor.B, amount );
			byte alpha = BlendColorChannel( firstColor.A, secondColor.A, amount );

			return new( red, green, blue, alpha );
		}

		private static byte BlendColorChannel( byte firstColor, byte secondColor, float amount )
		{
			// Linear mix with truncation: blending 100 and 201 at 0.5 gives 50 + 100.5 = 150.5,
			// stored as 150.
			return (byte) ((firstColor * (1 - amount)) + (secondColor * amount));
		}

		/// <summary>
		/// Only AntiAlias and HighQuality turn antialiasing on. Every other mode leaves the paint's
		/// current value, which for a new SKPaint is off.
		/// </summary>
		private static void ApplyAntialias( SKPaint paint, DXSmoothingMode mode )
		{
			switch ( mode )
			{
				case DXSmoothingMode.AntiAlias:
				case DXSmoothingMode.HighQuality:
					paint.IsAntialias = true;
					break;
			}
		}

		/// <summary>
		/// SourceOver maps to normal alpha blending. Any other compositing mode maps to Src, which
		/// replaces destination pixels, alpha included.
		/// </summary>
		private static SKPaint ApplyCompositionMode( SKPaint paint, DXCompositingMode compositionMode )
		{
			paint.BlendMode = compositionMode == DXCompositingMode.SourceOver
				? SKBlendMode.SrcOver
				: SKBlendMode.Src;

			return paint;
		}

		/// <summary>
		/// Starts from the pen's brush paint, so fill colors and shaders work for strokes too, and
		/// then switches it to stroking. A null pen throws, and so does a null pen brush, through
		/// the guard in ConvertBrush.
		/// </summary>
		public static SKPaint ConvertPen( DXPen pen, DXMatrix matrix, DXSmoothingMode mode,
			DXCompositingMode compositionMode )
		{
			Guard.ArgumentNotNull( pen, nameof(pen) );

			SKPaint paint = ConvertBrush( pen.Brush, matrix, mode, compositionMode );
			paint.Style = SKPaintStyle.Stroke;
			paint.StrokeWidth = pen.Width;
			paint.StrokeMiter = pen.MiterLimit;
			// MiterClipped has no Skia counterpart and is drawn as a plain miter join.
			paint.StrokeJoin = ConvertLineJoin( pen.LineJoin );
			// Skia uses one cap for both ends of a stroke. When the pen's start and end caps
			// differ, or the cap has no Skia counterpart, the stroke gets butt caps.
			paint.StrokeCap = ConvertLineCap( pen );
			paint.PathEffect = CreateDashEffect( pen );

			return paint;
		}

		/// <summary>
		/// Dash lengths and the offset are given in multiples of the pen width and converted to
		/// absolute lengths here. A pattern of [3,1] with width 2 becomes [6,2], and an offset of
		/// 0.5 becomes 1. A solid pen gets no path effect at all.
		/// </summary>
		private static SKPathEffect CreateDashEffect( DXPen pen )
		{
			if ( pen.DashStyle == DXDashStyle.Solid )
				return null;

			float[] pattern = GetDashPattern( pen );
			pattern = ScaleDashPattern( pattern, pen.Width );

			return SKPathEffect.CreateDash( pattern, (pen.DashOffset * pen.Width) );
		}

		private static float[] GetDashPattern( DXPen pen )
		{
			switch ( pen.DashStyle )
			{
				case DXDashStyle.Solid:
					return EmptyArray<float>.Instance;
				case DXDashStyle.Dash:
				case DXDashStyle.Dot:
				case DXDashStyle.DashDot:
				case DXDashStyle.DashDotDot:
					// The preset patterns come from the shared DXPen.DashPatterns table. A Custom
					// pen uses its own array.
					return DXPen.DashPatterns[pen.DashStyle];
				case DXDashStyle.Custom:
					return pen.DashPattern;
			}
			return EmptyArray<float>.Instance;
		}

		/// <summary>
		/// Writes into a new array, so the shared preset patterns in DXPen.DashPatterns are never
		/// scaled in place.
		/// </summary>
		private static float[] ScaleDashPattern( float[] pattern, float penWidth )
		{
			float[] result = new float[pattern.Length];
			for ( int i = 0; i < result.Length; i++ )
				result[i] = pattern[i] * penWidth;
			return result;
		}

		private static SKStrokeJoin ConvertLineJoin( DXLineJoin join )
		{
			switch ( join )
			{
				case DXLineJoin.Round:
					return SKStrokeJoin.Round;
				case DXLineJoin.Bevel:
					return SKStrokeJoin.Bevel;
				case DXLineJoin.MiterClipped:
				case DXLineJoin.Miter:
					return SKStrokeJoin.Miter;
			}
			return SKStrokeJoin.Miter;
		}

		private static SKStrokeCap ConvertLineCap( DXPen pen )
		{
			if ( !IsLineCapsSupported( pen ) )
				return SKStrokeCap.Butt;

			switch ( pen.StartCap )
			{
				case DXLineCap.Flat:
				case DXLineCap.NoAnchor:
					return SKStrokeCap.Butt;
				case DXLineCap.Round:
					return SKStrokeCap.Round;
				case DXLineCap.Square:
					return SKStrokeCap.Square;
			}
			return SKStrokeCap.Butt;
		}

		/// <summary>
		/// True only when both caps are the same and that cap is Flat, Square, Round or NoAnchor.
		/// ConvertLineCap uses this to decide whether it can honor the pen's cap.
		/// </summary>
		internal static bool IsLineCapsSupported( DXPen pen )
		{
			if ( pen.StartCap != pen.EndCap )
				return false;

			switch ( pen.StartCap )
			{
				case DXLineCap.Flat:
				case DXLineCap.Square:
				case DXLineCap.Round:
				case DXLineCap.NoAnchor:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null, not an empty path, for null or empty input. Otherwise each point is
		/// converted and added as one polyline, closed when closePath is true.
		/// </summary>
		private static SKPath CreateSKPath<T>( T[] points, Converter<T, SKPoint> convert, bool closePath )
		{
			if ( points == null || points.Length < 1 )
				return null;

			SKPath path = new( );
			path.AddPoly( Array.ConvertAll( points, convert ), closePath );
			return path;
		}

		public static SKPath CreateSKPath( Point[] points, bool closePath )
		{
			return CreateSKPath( points, p => p.ToSkPoint( ), closePath );
		}

		public static SKPath CreateSKPath( PointF[] points, bool closePath )
		{
			return CreateSKPath( points, p => p.ToSkPoint( ), closePath );
		}

		/// <summary>
		/// Writes the four control points of the cubic that traces the same curve as the quadratic
		/// at points[offset..offset+2]. For Q0 (0,0), Q1 (3,3) and Q2 (6,0), the cubic control
		/// points are (2,2) and (4,2). Callers pass only target[1..3] on, because target[0] equals
		/// the current pen position.
		/// </summary>
		static void CreateCubicFromQuadraticBezier( SKPoint[] points, int offset, PointF[] target )
		{
			//https://stackoverflow.com/questions/3162645/convert-a-quadratic-bezier-to-a-cubic
			//CP0 = QP0
			//CP1 = QP0 + 2 / 3 * (QP1 - QP0)
			//CP2 = QP2 + 2 / 3 * (QP1 - QP2)
			//CP3 = QP2

			SKPoint skP0 = points[offset];
			SKPoint skP1 = points[offset + 1];
			SKPoint skP2 = points[offset + 2];
			PointF p0 = skP0.ToPointF( );
			PointF p3 = skP2.ToPointF( );
			const float multiplier = 2.0f / 3.0f;

			SKPoint v = skP1 - skP0;
			v = new(multiplier * v.X, multiplier * v.Y);
			PointF p1 = (skP0 + v).ToPointF( );
			SKPoint q = skP1 - skP2;
			q = new(multiplier * q.X, multiplier * q.Y);
			PointF p2 = (skP2 + q).ToPointF( );

			target[0] = p0;
			target[1] = p1;
			target[2] = p2;
			target[3] = p3;
		}

		/// <summary>
		/// Replays the Skia path verb by verb into a low-level path and returns its points and
		/// types together with a fill mode. Quadratic and conic segments become cubics, since the
		/// target path has only cubic curves. Any fill type other than Winding, such as EvenOdd,
		/// becomes Alternate.
		/// </summary>
		public static DXGraphicsPathData CreatePathData( SKPath path )
		{
			DXLowLevelGraphicsPath lowLevelPath = new( );
			// Four entries cover the most points any verb returns, which is a cubic's start point
			// plus three more.
			SKPoint[] skPoints = new SKPoint[4];
			PointF[] points = new PointF[4];

			using SKPath.RawIterator iter = path.CreateRawIterator( );
			while ( true )
			{
				SKPathVerb verb = iter.Next( skPoints );
				switch ( verb )
				{
					case SKPathVerb.Move:
						lowLevelPath.MoveTo( skPoints[0].ToPointF( ) );
						break;
					case SKPathVerb.Line:
						// The raw iterator puts the segment's start point in slot 0, so the line's
						// end point is in slot 1.
						lowLevelPath.LineTo( skPoints[1].ToPointF( ) );
						break;
					case SKPathVerb.Quad:
						CreateCubicFromQuadraticBezier( skPoints, 0, points );
						lowLevelPath.CubicTo( points[1], points[2], points[3] );
						break;
					case SKPathVerb.Conic:
						// With a power-of-two argument of 1, the conic is split into 2 quadratics
						// that share a middle point: 5 points in all. The loop therefore starts at
						// 0 and then 2, and each step reads three points.
						SKPoint[] pts = SKPath.ConvertConicToQuads( skPoints[0], skPoints[1], skPoints[2], iter.ConicWeight( ), 1 );
						for ( int i = 0; i < pts.Length - 1; i += 2 )
						{
							CreateCubicFromQuadraticBezier( pts, i, points );
							lowLevelPath.CubicTo( points[1], points[2], points[3] );
						}
						break;
					case SKPathVerb.Cubic:
						lowLevelPath.CubicTo( skPoints[1].ToPointF( ), skPoints[2].ToPointF( ),
							skPoints[3].ToPointF( ) );
						break;
					case SKPathVerb.Close:
						lowLevelPath.CloseFigure( );
						break;
					// The default branch is reached when the iterator reports no further segments;
					// it is the loop's only exit.
					default:
						return new( lowLevelPath.PathPoints,
							lowLevelPath.PathTypes,
							path.FillType != SKPathFillType.Winding ? DXFillMode.Alternate : DXFillMode.Winding
						);
				}
			}
		}
	}
}
