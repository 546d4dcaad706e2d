/*
 * Drives a stretch-tile Direct2D custom effect through CustomEffectBase. CreateOptions builds a
 * StretchTileEffectConsts from the start and end sizes, margins and source rectangle. Process
 * sends an image and those values to the effect instance, and the two bounds overrides give
 * Direct2D the output and input extents.
 */
using CYMENEX.Skins;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
	[Guid("00000000-0000-0000-0000-000000000000")]
	[CLSCompliant(false)]
	public class StretchTileEffect : CustomEffectBase
	{
		/// <summary>
		/// A new random id each time the type loads, distinct from the id of the stretch effect.
		/// </summary>
		private static readonly Guid GUID_StretchTileEffect = Guid.NewGuid();

		private StretchTileEffectConsts consts;

		/// <summary>
		/// Output right and bottom come from endSize cast to int, dropping the fraction; left and
		/// top are kept.
		/// </summary>
		protected override RECT CalcDestBounds(RECT bounds)
		{
			bounds.Right = (int)consts.endSize.x;
			bounds.Bottom = (int)consts.endSize.y;
			return bounds;
		}

		/// <summary>
		/// Asks for the whole input from (0,0) to startSize, regardless of the bounds passed in.
		/// </summary>
		protected override RECT MapToTextureBounds(RECT bounds)
		{
			return new RECT(0, 0, (int)consts.startSize.x, (int)consts.startSize.y);
		}

		public static ICustomEffectOptions CreateOptions(SizeF startSize, SizeF endSize, SkinPaddingEdges margins, RectangleF srcRect)
		{
			return new StretchTileEffectConsts()
			{
				endSize = new D2D1_VECTOR_2F(endSize),
				margins = new D2D1_VECTOR_4F(margins),
				srcRect = new D2D1_VECTOR_4F(srcRect),
				startSize = new D2D1_VECTOR_2F(startSize)
			};
		}

		/// <summary>
		/// The image goes to input 0. Each of startSize, endSize, margins and srcRect (property
		/// indexes 0 to 3) is sent only when it differs from the stored consts. An options object
		/// of any other type makes the cast throw InvalidCastException.
		/// </summary>
		public ID2D1Image Process(ID2D1Image image, ICustomEffectOptions options)
		{
			StretchTileEffectConsts effectOptions = (StretchTileEffectConsts)options;
			this.EffectInstance.SetInput(0, image, true);
			if (!D2D1_VECTOR_2F.AreEqual(consts.startSize, effectOptions.startSize))
			{
				this.SetEffectValue(0, effectOptions.startSize, D2D1_PROPERTY_TYPE.VECTOR2);
			}
			if (!D2D1_VECTOR_2F.AreEqual(consts.endSize, effectOptions.endSize))
			{
				this.SetEffectValue(1, effectOptions.endSize, D2D1_PROPERTY_TYPE.VECTOR2);
			}
			if (!D2D1_VECTOR_4F.AreEqual(consts.margins, effectOptions.margins))
			{
				this.SetEffectValue(2, effectOptions.margins, D2D1_PROPERTY_TYPE.VECTOR4);
			}
			if (!D2D1_VECTOR_4F.AreEqual(consts.srcRect, effectOptions.srcRect))
			{
				this.SetEffectValue(3, effectOptions.srcRect, D2D1_PROPERTY_TYPE.VECTOR4);
			}
			ID2D1Image output;
			this.EffectInstance.GetOutput(out output);
			return output;
		}

		protected override Guid ShaderGuid
		{
			get
			{
				return GUID_StretchTileEffect;
			}
		}

		protected override object Consts
		{
			get
			{
				return consts;
			}
			set
			{
				consts = (StretchTileEffectConsts)value;
			}
		}

		public StretchTileEffect(ID2D1DeviceContext context, ID2D1Factory1 factory)
			: base(context, factory)
		{
			// Zeroed consts mean the first Process sends every option that is not zero.
			consts = default(StretchTileEffectConsts);
		}
	}
}
