using System;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;

namespace CYMENEX.Utils.DirectXPaint
{
#if ZoomEffect
   [Guid("00000000-0000-0000-0000-000000000000")]
   [CLSCompliant(false)]
	public partial class ZoomEffect : TransitionEffectBase
	{
		private static readonly Guid GUID_ZoomEffect = Guid.NewGuid();
		public ZoomEffect(ID2D1DeviceContext context, ID2D1Factory1 factory) : base(context, factory)
		{
		}

		protected override Guid ShaderGuid
		{
			get
			{
				return GUID_ZoomEffect;
			}
		}
		private ZoomEffectConsts consts;
		protected override Object Consts
		{
			get
			{
				return consts;
			}
			set
			{
				consts = (ZoomEffectConsts)value;
			}
		}
		public static ICustomEffectOptions CreateOptions(float progress, RectangleF targetBounds, RectangleF bounds,Size textureSize, float opacityProgress,CYMENEX.Utils.Animation.ZoomTransitionDirection direction)
		{
			ZoomEffectConsts consts = new ZoomEffectConsts();
			consts.progress = progress;
			consts.opacityProgress = opacityProgress;
			consts.bounds = new D2D1_VECTOR_4F(bounds);
			consts.targetBounds = new D2D1_VECTOR_4F(targetBounds);
			consts.textureSize = new D2D1_VECTOR_2F(textureSize);
			consts.mode = direction == CYMENEX.Utils.Animation.ZoomTransitionDirection.Backward ? 1 : 0;
			return (ICustomEffectOptions)consts;
		}
		public ID2D1Image Process(ID2D1Image image1, ID2D1Image image2, ICustomEffectOptions options)
		{
			ZoomEffectConsts cur = (ZoomEffectConsts)options;

			EffectInstance.SetInput(0, image1, true);
			EffectInstance.SetInput(1, image2, true);

			if (!D2D1_VECTOR_4F.AreEqual(cur.targetBounds, consts.targetBounds))
			{
				SetEffectValue((int)EffectPropertiesPS.TargetBounds, cur.targetBounds, D2D1_PROPERTY_TYPE.VECTOR4);
			}
			if (!D2D1_VECTOR_4F.AreEqual(cur.bounds, consts.bounds))
			{
				SetEffectValue((int)EffectPropertiesPS.Bounds, cur.bounds, D2D1_PROPERTY_TYPE.VECTOR4);
			}
			if (!D2D1_VECTOR_2F.AreEqual(consts.textureSize, cur.textureSize))
			{
				SetEffectValue((int)EffectPropertiesPS.TextureSize, cur.textureSize, D2D1_PROPERTY_TYPE.VECTOR2);
			}
			if (consts.progress != cur.progress)
			{
				SetEffectValue((int)EffectPropertiesPS.Progress, cur.progress, D2D1_PROPERTY_TYPE.FLOAT);
			}
			if (consts.opacityProgress != cur.opacityProgress)
			{
				SetEffectValue((int)EffectPropertiesPS.OpacityProgress, cur.opacityProgress, D2D1_PROPERTY_TYPE.FLOAT);
			}
			if (consts.mode != cur.mode)
			{
				SetEffectValue((int)EffectPropertiesPS.Mode, cur.mode, D2D1_PROPERTY_TYPE.INT32);
			}
			ID2D1Image Output;
			EffectInstance.GetOutput(out Output);
			return Output;
		}
	}
#endif
}
