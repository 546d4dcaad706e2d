/*
 * Creates and caches one instance of each custom Direct2D effect per device context and sends
 * image-processing requests to them. Each effect is built on first use from the context's device
 * and its factory cast to ID2D1Factory1, through lazy properties that GetEffect and Process share.
 * Process picks the effect for a CustomEffectType, hands it one or two images plus options, and
 * can release the caller's input images afterwards. Dispose disposes whichever effects were built
 * and drops the context and factory.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
	[CLSCompliant(false)]
	public class CustomEffectFactory : IDisposable
	{
		/// <summary>
		/// Static, so a failure recorded by any effect's Initialize makes IsEffectSupported return
		/// false for every factory instance.
		/// </summary>
		internal static bool NotSupported
		{
			get; set;
		}
		Direct2DDeviceContext context;
		ID2D1Factory1 factory;
		public CustomEffectFactory(Direct2DDeviceContext context)
		{
			this.context = context;
			// Null when the context's factory is not an ID2D1Factory1, and IsEffectSupported then
			// reports false.
			factory = context.Factory as ID2D1Factory1;
		}
		Direct2DDeviceContext Context => context;
		ID2D1Factory1 Factory => factory;
		public bool IsEffectSupported(CustomEffectType type)
		{
			// Builds the effect for this type if it does not exist yet, so the first check pays
			// for registration and creation; a null EffectInstance counts as unsupported.
			if (factory == null || NotSupported == true || DirectXPaint.IsWindows7 == true) return false;
			CustomEffectBase effect = GetEffect(type);
			return effect != null && effect.EffectInstance != null;
		}

		LuminoforFadeEffect luminoforFadeEffect;
		public ID2D1Image ProcessLuminoforFadeEffect(ID2D1Image image)
		{
			// Created lazily like the others but not reachable through CustomEffectType; without
			// an ID2D1Factory1 the input image is returned unchanged.
			if (luminoforFadeEffect == null)
			{
				ID2D1Factory1 factory = Context.Factory as ID2D1Factory1;
				if (factory == null)
					return image;
				luminoforFadeEffect = new LuminoforFadeEffect(Context.Instance, factory);
			}
			return luminoforFadeEffect.Process(image, 1.99f);
		}
		/// <summary>
		/// Shares the lazy properties with Process, so a checked effect is the one later used;
		/// values without a case throw NotImplementedException.
		/// </summary>
		CustomEffectBase GetEffect(CustomEffectType type)
		{
			switch (type)
			{
				case CustomEffectType.Clock:
					return ClockEffect;
				case CustomEffectType.Shape:
					return ShapeEffect;
				case CustomEffectType.Zoom:
					return ZoomEffect;
				case CustomEffectType.Comb:
					return CombEffect;
				case CustomEffectType.Lighting:
					return LightingEffect;
				case CustomEffectType.SkinElementLight:
					return SkinElementLightEffect;
				case CustomEffectType.SlideFade:
					return SlideFadeEffect;
				case CustomEffectType.Dissolve:
					return DissolveEffect;
				case CustomEffectType.StretchTile:
					return StretchTileEffect;
				case CustomEffectType.Stretch:
					return StretchEffect;
				case CustomEffectType.ColorMatrix:
					return ColorMatrixEffect;
				case CustomEffectType.Shadow:
					return ShadowEffect;
				case CustomEffectType.ShadowSpread:
					return ShadowSpreadEffect;
				default:
					throw new NotImplementedException();
			}
		}

		ClockEffect clockEffect;
		ShapeEffect shapeEffect;
		ZoomEffect zoomEffect;
		CombEffect combEffect;
		LightingEffect lightingEffect;
		SkinElementLightEffect skinElementLightEffect;
		SlideFadeEffect slideFadeEffect;
		DissolveEffect dissolveEffect;
		StretchTileEffect stretchTileEffect;
		StretchEffect stretchEffect;
		ColorMatrixEffect colorMatrixEffect;
		ShadowEffect shadowEffect;
		ShadowSpreadEffect shadowSpreadEffect;
		[System.Security.SecuritySafeCritical]
		public ID2D1Image Process(CustomEffectType type, ID2D1Image image1, ID2D1Image image2, ICustomEffectOptions options, bool release)
		{
			try
			{
				// Clock, Shape, Zoom, Comb, SlideFade and Dissolve take both images; the other
				// types read image1 only and ignore image2.
				switch (type)
				{
					case CustomEffectType.Clock:
						return ClockEffect.Process(image1, image2, options);
					case CustomEffectType.Shape:
						return ShapeEffect.Process(image1, image2, options);
					case CustomEffectType.Zoom:
						return ZoomEffect.Process(image1, image2, options);
					case CustomEffectType.Comb:
						return CombEffect.Process(image1, image2, options);
					case CustomEffectType.Lighting:
						return LightingEffect.Process(image1, options);
					case CustomEffectType.SkinElementLight:
						return SkinElementLightEffect.Process(image1, options);
					case CustomEffectType.SlideFade:
						return SlideFadeEffect.Process(image1, image2, options);
					case CustomEffectType.Dissolve:
						return DissolveEffect.Process(image1, image2, options);
					case CustomEffectType.StretchTile:
						return StretchTileEffect.Process(image1, options);
					case CustomEffectType.Stretch:
						return StretchEffect.Process(image1, options);
					case CustomEffectType.ColorMatrix:
						return ColorMatrixEffect.Process(image1, options);
					case CustomEffectType.Shadow:
						return ShadowEffect.Process(image1, options);
					case CustomEffectType.ShadowSpread:
						return ShadowSpreadEffect.Process(image1, options);
					default:
						throw new NotImplementedException();
				}
			}
			finally
			{
				// Runs even when the effect throws, so with release set the caller must not touch
				// image1 or image2 afterwards.
				if (release)
				{
					if (image1 != null) Marshal.ReleaseComObject(image1);
					if (image2 != null) Marshal.ReleaseComObject(image2);
				}
			}
		}
		/// <summary>
		/// Each property below builds its effect on first access with the current context and
		/// factory, then returns that same instance.
		/// </summary>
		ClockEffect ClockEffect
		{
			get
			{
				if (clockEffect == null)
				{
					clockEffect = new ClockEffect(Context.Instance, Factory);
				}
				return clockEffect;
			}
		}
		ShapeEffect ShapeEffect
		{
			get
			{
				if (shapeEffect == null)
				{
					shapeEffect = new ShapeEffect(Context.Instance, Factory);
				}
				return shapeEffect;
			}
		}
		ZoomEffect ZoomEffect
		{
			get
			{
				if (zoomEffect == null)
				{
					zoomEffect = new ZoomEffect(Context.Instance, Factory);
				}
				return zoomEffect;
			}
		}
		CombEffect CombEffect
		{
			get
			{
				if (combEffect == null)
				{
					combEffect = new CombEffect(Context.Instance, Factory);
				}
				return combEffect;
			}
		}
		LightingEffect LightingEffect
		{
			get
			{
				if (lightingEffect == null)
				{
					lightingEffect = new LightingEffect(Context.Instance, Factory);
				}
				return lightingEffect;
			}
		}
		SkinElementLightEffect SkinElementLightEffect
		{
			get
			{
				if (skinElementLightEffect == null)
				{
					skinElementLightEffect = new SkinElementLightEffect(Context.Instance, Factory);
				}
				return skinElementLightEffect;
			}
		}
		SlideFadeEffect SlideFadeEffect
		{
			get
			{
				if (slideFadeEffect == null)
				{
					slideFadeEffect = new SlideFadeEffect(Context.Instance, Factory);
				}
				return slideFadeEffect;
			}
		}
		DissolveEffect DissolveEffect
		{
			get
			{
				if (dissolveEffect == null)
				{
					dissolveEffect = new DissolveEffect(Context.Instance, Factory);
				}
				return dissolveEffect;
			}
		}
		StretchTileEffect StretchTileEffect
		{
			get
			{
				if (stretchTileEffect == null)
				{
					stretchTileEffect = new StretchTileEffect(Context.Instance, Factory);
				}
				return stretchTileEffect;
			}
		}
		StretchEffect StretchEffect
		{
			get
			{
				if (stretchEffect == null)
				{
					stretchEffect = new StretchEffect(Context.Instance, Factory);
				}
				return stretchEffect;
			}
		}
		ColorMatrixEffect ColorMatrixEffect
		{
			get
			{
				if (colorMatrixEffect == null)
				{
					colorMatrixEffect = new ColorMatrixEffect(Context.Instance, Factory);
				}
				return colorMatrixEffect;
			}
		}
		ShadowEffect ShadowEffect
		{
			get
			{
				if (shadowEffect == null)
				{
					shadowEffect = new ShadowEffect(Context.Instance, Factory);
				}
				return shadowEffect;
			}
		}
		ShadowSpreadEffect ShadowSpreadEffect
		{
			get
			{
				if (shadowSpreadEffect == null)
				{
					shadowSpreadEffect = new ShadowSpreadEffect(Context.Instance, Factory);
				}
				return shadowSpreadEffect;
			}
		}

		public void Dispose()
		{
			// Only effects that were created are disposed, and each reference is cleared, so a
			// second Dispose skips them.
			if (stretchTileEffect != null)
			{
				stretchTileEffect.Dispose();
				stretchTileEffect = null;
			}
			if (stretchEffect != null)
			{
				stretchEffect.Dispose();
				stretchEffect = null;
			}
			if (colorMatrixEffect != null)
			{
				colorMatrixEffect.Dispose();
				colorMatrixEffect = null;
			}
			if (shadowEffect != null)
			{
				shadowEffect.Dispose();
				shadowEffect = null;
			}
			if (shadowSpreadEffect != null)
			{
				shadowSpreadEffect.Dispose();
				shadowSpreadEffect = null;
			}
			if(skinElementLightEffect != null)
			{
				skinElementLightEffect.Dispose();
				skinElementLightEffect = null;
			}
			if (lightingEffect != null)
			{
				lightingEffect.Dispose();
				lightingEffect = null;
			}
			if (luminoforFadeEffect != null)
			{
				luminoforFadeEffect.Dispose();
				luminoforFadeEffect = null;
			}
			if (clockEffect != null)
			{
				clockEffect.Dispose();
				clockEffect = null;
			}
			if (dissolveEffect != null)
			{
				dissolveEffect.Dispose();
				dissolveEffect = null;
			}
			if (shapeEffect != null)
			{
				shapeEffect.Dispose();
				shapeEffect = null;
			}
			if (slideFadeEffect != null)
			{
				slideFadeEffect.Dispose();
				slideFadeEffect = null;
			}
			if (combEffect != null)
			{
				combEffect.Dispose();
				combEffect = null;
			}
			if (zoomEffect != null)
			{
				zoomEffect.Dispose();
				zoomEffect = null;
			}
			// The context and factory are only dropped here, not released.
			context = null;
			factory = null;
		}
	}
}
