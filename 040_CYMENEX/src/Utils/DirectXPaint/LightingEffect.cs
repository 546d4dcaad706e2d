/*
 * Runs a pixel shader as a one-input custom effect with properties size, lightPosition, color and
 * radius taken from LightingEffectConsts. CreateOptions converts drawing values such as SizeF,
 * PointF and Color into that type. Process sets the input image and pushes only the values that
 * differ from the current consts.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
	[CLSCompliant(false)]
	[Guid("00000000-0000-0000-0000-000000000000")]
	public class LightingEffect : CustomEffectBase
	{
		//Unique guid
		static readonly Guid GUID_LightingEffect = Guid.NewGuid();
		LightingEffectConsts consts;

		public LightingEffect(ID2D1DeviceContext context, ID2D1Factory1 factory)
			:base(context, factory)
		{
			consts = new LightingEffectConsts();
		}

		protected override Guid ShaderGuid
		{
			get { return GUID_LightingEffect; }
		}
		protected override object Consts
		{
			get { return consts; }
			set { consts = (LightingEffectConsts)value; }
		}

		public static ICustomEffectOptions CreateOptions(SizeF size, PointF lightPoint, Color color, float radius)
		{
			LightingEffectConsts effect = new LightingEffectConsts();
			effect.size = new D2D1_VECTOR_2F(size);
			effect.lightPosition = new D2D1_VECTOR_2F(lightPoint);
			effect.color = new D2D1_VECTOR_4F(color);
			effect.radius = radius;
			return effect;
		}

		public ID2D1Image Process(ID2D1Image image, ICustomEffectOptions options)
		{
			// Options from another effect's CreateOptions fail this cast.
			LightingEffectConsts realOptions = (LightingEffectConsts)options;
			this.EffectInstance.SetInput(0, image, true);
			// consts changes through the binding setter whenever a value is pushed, so this
			// comparison skips unchanged values; indices 0 to 3 follow the field order used to
			// build the XML.
			if (D2D1_VECTOR_2F.AreEqual(consts.size, realOptions.size) == false)
			{
				this.SetEffectValue(0, realOptions.size, D2D1_PROPERTY_TYPE.VECTOR2);
			}
			if(D2D1_VECTOR_2F.AreEqual(consts.lightPosition, realOptions.lightPosition) == false)
			{
				this.SetEffectValue(1, realOptions.lightPosition, D2D1_PROPERTY_TYPE.VECTOR2);
			}
			if(D2D1_VECTOR_4F.AreEqual(consts.color, realOptions.color) == false)
			{
				this.SetEffectValue(2, realOptions.color, D2D1_PROPERTY_TYPE.VECTOR4);
			}
			if(consts.radius != realOptions.radius)
			{
				this.SetEffectValue(3, realOptions.radius, D2D1_PROPERTY_TYPE.FLOAT);
			}
			ID2D1Image output;
			this.EffectInstance.GetOutput(out output);
			return output;
		}
	}
}
