/*
 * Lets a metafile draw into a destination rectangle and then gives the caller's graphics state
 * back. StartMetafileDrawing saves the state, maps the source rectangle onto the destination, and
 * records the resulting transform and clip in device space; ApplyTransform and ApplyClip then
 * combine the metafile's own transforms and clips with those recorded values. It must run before
 * them, because they read the fields it sets. EndMetafileDrawing or Dispose restores the saved
 * state.
 */
namespace CYMENEX.Emf.GraphicsPlayer
{
	using System;
	using System.Drawing;

	using CYMENEX.Drawing;
	using CYMENEX.Drawing.Internal;

	public class EmfIsolatedGraphicsStateHandler : IDisposable
	{
		private readonly IDXGraphics graphics;

		private object initialGraphicsState;
		private RectangleF srcRect;
		private DXMatrix externalWorldToDeviceTransform = null;
		private DXRegion externalClipDevice = null;

		public EmfIsolatedGraphicsStateHandler(IDXGraphics graphics)
		{
			this.graphics = graphics;
		}

		public void StartMetafileDrawing(RectangleF srcRect, RectangleF dstRect)
		{
			this.srcRect = srcRect;

			initialGraphicsState = graphics.Save();

			var mirrorEnergyTransform = DXMatrix.CreateWarpMatrix(srcRect, dstRect);
			// Prepending makes metafile coordinates pass through the source-to-destination mapping
			// before the caller's existing transform.
			graphics.MultiplyTransform(mirrorEnergyTransform, DXMatrixOrder.Prepend);
			graphics.SetClip(srcRect, DXClipCombineMode.Intersect);

			var transformEmulation = GdiPlusTransformEmulation.FromGraphics(graphics);
			externalWorldToDeviceTransform = transformEmulation.GetWorldToDeviceTransform();

			// set the external clip in device coordinates
			externalClipDevice = graphics.GetClip();
			externalClipDevice.Transform(externalWorldToDeviceTransform);

			graphics.ResetTransform();
			graphics.PageScale = 1;
			graphics.PageUnit = DXGraphicsUnit.Pixel;
			// The transform is the identity at this point, so the region is taken in device
			// coordinates; that is why it is set before the transform.
			graphics.SetClip(externalClipDevice, DXClipCombineMode.Replace);  // the clip could have been changed by the page scaling...
			graphics.Transform = externalWorldToDeviceTransform;
		}

		public void EndMetafileDrawing()
		{
			// Clearing the saved state makes a second call do nothing, so Dispose after
			// EndMetafileDrawing is harmless.
			if (initialGraphicsState != null)
			{
				graphics.Restore(initialGraphicsState);
				initialGraphicsState = null;
			}
		}

		public void ApplyTransform(DXMatrix currentToMetafileTransform)
		{
			var worldToDevice = externalWorldToDeviceTransform.Clone();
			// Prepend applies the metafile's transform first, then the recorded external mapping.
			worldToDevice.Multiply(currentToMetafileTransform, DXMatrixOrder.Prepend);
			graphics.Transform = worldToDevice;
		}

		public void ApplyClip(DXRegion clipInMetafile)
		{
			using (var clipInDevice = clipInMetafile.Clone())
			{
				clipInDevice.Transform(externalWorldToDeviceTransform);
				clipInDevice.Intersect(externalClipDevice);

				var deviceToWorldMatrix = graphics.Transform;
				deviceToWorldMatrix.Invert();

				// SetClip reads regions in current world coordinates, so the device-space clip is
				// mapped back through the inverse of the current transform.
				clipInDevice.Transform(deviceToWorldMatrix);

				graphics.SetClip(clipInDevice, DXClipCombineMode.Replace);
			}
		}

		public void Dispose()
		{
			EndMetafileDrawing();
			externalClipDevice?.Dispose();
		}
	}
}
