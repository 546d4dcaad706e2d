/*
 * Finds the picture for an XLS drawing shape by trying three sources in order: an index into the
 * drawing group's blip store, a linked external file, then image bytes embedded in the shape's
 * client data. Subclasses supply the drawing group, which both blip lookup and property merging
 * read. Errors while loading external or embedded images are caught and yield null.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	#region Using Directives
	
	using System;
	using System.Collections.Generic;
	using System.IO;

	using CYMENEX.Office.Utils;
	#endregion
	#region XlsDrawingObjectsBuilderBase
	public abstract class XlsDrawingObjectsBuilderBase
	{
		protected abstract OfficeArtDrawingGroupContainer GetDrawingGroup(XlsContentBuilder contentBuilder);
		/// <summary>
		/// Adds the group-level art properties into the shape's own; a shape without properties is
		/// left as is.
		/// </summary>
		protected void MergeDrawingGroupProperties(XlsContentBuilder contentBuilder, OfficeArtShapeContainer shape)
		{
			OfficeArtProperties shapeArtProperties = shape.ArtProperties;
			if (shapeArtProperties != null)
				shapeArtProperties.Merge(GetDrawingGroup(contentBuilder).ArtProperties);
		}
		protected OfficeImage GetImage(XlsContentBuilder contentBuilder, OfficeArtShapeContainer shape)
		{
			int blipIndex = shape.BlipIndex;
			// A nonzero index decides the result even when it is out of range; with 3 blips, index
			// 5 returns null without trying the link or embedded data.
			if (blipIndex != 0)
				return GetBlipImage(contentBuilder, blipIndex);
			string uri = GetImageUri(shape);
			if (!string.IsNullOrEmpty(uri))
				return GetExternalImage(contentBuilder, uri);
			OfficeArtClientData clientData = shape.ClientData;
			if (clientData != null)
			{
				XlsObjImageData imageData = clientData.Data.EmbeddedImageData;
				if (imageData.HasData)
					return GetEmbeddedImage(imageData.Data);
			}
			return null;
		}
		OfficeImage GetBlipImage(XlsContentBuilder contentBuilder, int blipIndex)
		{
			OfficeImage result = null;
			List<BlipBase> blips = GetDrawingGroup(contentBuilder).BlipContainer.Blips;
			// Blip indices are one-based, so index 1 reads blips[0].
			if (blipIndex > 0 && blipIndex <= blips.Count)
				result = blips[blipIndex - 1].Image;
			return result;
		}
		OfficeImage GetExternalImage(XlsContentBuilder contentBuilder, string uri)
		{
			try
			{
				UriBasedOfficeImage image;
				// Each URI is loaded once per content builder; later shapes with the same URI get
				// a reference image wrapping the cached one.
				if (contentBuilder.UniqueUriBasedImages.TryGetValue(uri, out image))
					return new UriBasedOfficeReferenceImage(image, 0, 0);
				UriBasedOfficeImage result = new UriBasedOfficeImage(uri, 0, 0, contentBuilder.DocumentModel, false, false);
				contentBuilder.UniqueUriBasedImages.Add(uri, result);
				return result;
			}
			catch
			{
			}
			return null;
		}
		OfficeImage GetEmbeddedImage(byte[] data)
		{
			OfficeImage result = null;
			try
			{
				using (MemoryStream stream = new MemoryStream(data, false))
				{
					result = OfficeImage.CreateImage(stream);
				}
			}
			catch
			{
			}
			return result;
		}
		protected string GetImageUri(OfficeArtShapeContainer shape)
		{
			OfficeArtProperties shapeArtProperties = shape.ArtProperties;
			if (shapeArtProperties != null)
			{
				DrawingBlipFlags blipFlags = shapeArtProperties.GetBlipFlagsProperties();
				if (blipFlags != null && blipFlags.LinkToFile)
					return shapeArtProperties.BlipName;
			}
			// An empty string means no file link, so GetImage moves on to client data.
			return String.Empty;
		}
	}
	#endregion
}
