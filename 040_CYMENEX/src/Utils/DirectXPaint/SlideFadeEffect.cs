using System;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;

namespace CYMENEX.Utils.DirectXPaint
{
#if SlideFadeEffect
	[Guid("00000000-0000-0000-0000-000000000000")]
	[CLSCompliant(false)]
	public partial class SlideFadeEffect : TransitionEffectBase
	{
		private static readonly Guid GUID_SlideFadeEffect = Guid.NewGuid();
		public SlideFadeEffect(ID2D1DeviceContext context, ID2D1Factory1 factory) : base(context, factory)
		{
		}
		protected override Guid ShaderGuid
		{
			get
			{
				return GUID_SlideFadeEffect;
			}
		}
		private SlideFadeEffectConsts consts;
		protected override Object Consts
		{
			get
			{
				return consts;
			}
			set
			{
				consts = (SlideFadeEffectConsts)value;
			}
		}

		public static ICustomEffectOptions CreateOptions(RectangleF bounds1, RectangleF bounds2, float opacity1, float opacity2)
		{
			SlideFadeEffectConsts consts = new SlideFadeEffectConsts();
			consts.bounds1 = new D2D1_VECTOR_4F(bounds1);
			consts.bounds2 = new D2D1_VECTOR_4F(bounds2);
			consts.opacity1 = opacity1;
			consts.opacity2 = opacity2;
			return (ICustomEffectOptions)consts;
		}
		public ID2D1Image Process(ID2D1Image image1, ID2D1Image image2, ICustomEffectOptions options)
		{
			SlideFadeEffectConsts cur = (SlideFadeEffectConsts)options;

			EffectInstance.SetInput(0, image1, true);
			EffectInstance.SetInput(1, image2, true);

			if (!D2D1_VECTOR_4F.AreEqual(consts.bounds1, cur.bounds1))
			{
				SetEffectValue((int)EffectPropertiesPS.Bound1, cur.bounds1, D2D1_PROPERTY_TYPE.VECTOR4);
			}
			if (!D2D1_VECTOR_4F.AreEqual(consts.bounds2, cur.bounds2))
			{
				SetEffectValue((int)EffectPropertiesPS.Bound2, cur.bounds2, D2D1_PROPERTY_TYPE.VECTOR4);
			}
			if (consts.opacity1 != cur.opacity1)
			{
				SetEffectValue((int)EffectPropertiesPS.Opacity1, cur.opacity1, D2D1_PROPERTY_TYPE.FLOAT);
			}
			if (consts.opacity2 != cur.opacity2)
			{
				SetEffectValue((int)EffectPropertiesPS.Opacity2, cur.opacity2, D2D1_PROPERTY_TYPE.FLOAT);
			}
			ID2D1Image Output;
			EffectInstance.GetOutput(out Output);
			return Output;
		}
	}
#endif
}
