using System;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;

namespace CYMENEX.Utils.DirectXPaint
{
#if ShapeEffect
	[Guid("00000000-0000-0000-0000-000000000000")]
	[CLSCompliant(false)]
	public partial class ShapeEffect : TransitionEffectBase
	{
		private static readonly Guid GUID_ShapeEffect = Guid.NewGuid();
		public ShapeEffect(ID2D1DeviceContext context, ID2D1Factory1 factory) : base(context, factory)
		{
		}
		protected override Guid ShaderGuid
		{
			get
			{
				return GUID_ShapeEffect;
			}
		}
		private ShapeEffectConsts consts;
		protected override Object Consts
		{
			get
			{
				return consts;
			}
			set
			{
				consts = (ShapeEffectConsts)value;
			}
		}
		public static ICustomEffectOptions CreateOptions(Size size, float progress, int mode)
		{
			ShapeEffectConsts consts = new ShapeEffectConsts();
			consts.size = new D2D1_VECTOR_2F(size);
			consts.mode = mode;
			consts.progress = progress;
			return (ICustomEffectOptions)consts;
		}
		public ID2D1Image Process(ID2D1Image image1, ID2D1Image image2, ICustomEffectOptions options)
		{
			ShapeEffectConsts cur = (ShapeEffectConsts)options;

			EffectInstance.SetInput(0, image1, true);
			EffectInstance.SetInput(1, image2, true);

			if (!D2D1_VECTOR_2F.AreEqual(consts.size, cur.size))
			{
				SetEffectValue((int)EffectPropertiesPS.Size, cur.size, D2D1_PROPERTY_TYPE.VECTOR2);
			}
			if (consts.progress != cur.progress)
			{
				SetEffectValue((int)EffectPropertiesPS.Progress, cur.progress, D2D1_PROPERTY_TYPE.FLOAT);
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
