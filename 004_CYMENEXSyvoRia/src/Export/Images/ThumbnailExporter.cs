/*
 * Converts a drawing-library bitmap to a System.Drawing.Bitmap and defines the option set that
 * image exporters read when rendering a sheet.
 */
using System;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

using Bitmap = System.Drawing.Bitmap;
using Color = System.Drawing.Color;
using DXBitmap = CYMENEX.Drawing.DXBitmap;
using ImageHelper = CYMENEX.XtraPrinting.Native.ImageHelper;

namespace CYMENEX.SyvoRia.Export.Images {
	public class DXBitmapHelper {
		public static Bitmap ConvertDXBitmapToBitmap(DXBitmap dxBitmap) {
			// The second argument passed to ToImage is false; if ToImage returns any image type
			// other than Bitmap, the cast yields null and an ArgumentException is thrown.
			Bitmap result = ImageHelper.ToImage(dxBitmap, false) as Bitmap; 
			if (result == null)
				throw new System.ArgumentException("Supported only System.Drawing.Bitmap");
			return result;
		}
	}
	public struct ImageExporterOptions {
		/// <summary>
		/// Scale is a percentage: the chartsheet exporter divides it by 100, so 100 renders at
		/// factor 1.0.
		/// </summary>
		public int Scale { get; set; }
		public float Resolution { get; set; }
		public bool BlackAndWhite { get; set; }
		public bool ExportDrawingObjects { get; set; }
		public bool ExportHeadings { get; set; }
		public bool ExportGridlines { get; set; }
		public Color GridlineColor { get; set; }
		public Color BackgroundColor { get; set; }
	}
}
