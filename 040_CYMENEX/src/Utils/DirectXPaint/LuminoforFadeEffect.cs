/*
 * Runs its shader resource on one input image and reuses LightingEffectConsts as its property
 * layout. Process writes the given float to property 0 on every call, without the change check the
 * other effects use, and returns the effect output.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
	[CLSCompliant(false)]
	[Guid("5CB11DC8-CB42-4EDD-80E7-0E26A45303B4")]
	public class LuminoforFadeEffect : CustomEffectBase
	{
		//Unique guid
		static readonly Guid GUID_LuminoforFadeEffect = Guid.NewGuid();
		LightingEffectConsts consts;

		public LuminoforFadeEffect(ID2D1DeviceContext context, ID2D1Factory1 factory)
			:base(context, factory)
		{
			consts = new LightingEffectConsts();
		}

		protected override Guid ShaderGuid
		{
			get { return GUID_LuminoforFadeEffect; }
		}
		protected override object Consts
		{
			get { return consts; }
			set { consts = (LightingEffectConsts)value; }
		}

		public ID2D1Image Process(ID2D1Image image, float radius)
		{
			this.EffectInstance.SetInput(0, image, true);
			this.SetEffectValue(0, radius, D2D1_PROPERTY_TYPE.FLOAT);
			ID2D1Image output;
			this.EffectInstance.GetOutput(out output);
			return output;
		}
	}
}
