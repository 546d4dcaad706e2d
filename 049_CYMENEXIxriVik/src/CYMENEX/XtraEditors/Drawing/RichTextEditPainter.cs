/*
 * Paints a rich-text editor's content by drawing its viewer's document model inside the view info
 * bounds. DrawRTF narrows the clip to the intersection of the current clip and the editor bounds,
 * restores it afterwards, and then picks a rendering path. GDI+ is used when the item asks for it
 * or when the cache's paint mode calls for it; otherwise GDI draws straight onto the cache at
 * DocumentRect. The GDI+ path renders into a transparent bitmap the size of Bounds with
 * antialiased text, offset by the item's indents, and then copies that bitmap to Bounds.Location.
 * Both paths share DrawRTFCore, which builds a layout exporter and lets the viewer's printer
 * export into it.
 */
using System;
using System.Drawing;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.Paint;

using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.XtraEditors.Controls.Rtf;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Office.Model;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Drawing;
using CYMENEX.DirectWrite;
using CYMENEX.Office.Utils;

namespace CYMENEX.XtraEditors.Drawing
{
	public class RichTextEditPainter : BaseEditPainter
	{
		#region DrawContent
		protected override void DrawContent(ControlGraphicsInfoArgs info)
		{
			base.DrawContent(info);
			DrawRTF(info.ViewInfo as RichTextEditViewInfo, info.Cache);
		}
		#endregion
		#region DrawRTF
		public static void DrawRTF(RichTextEditViewInfo vi, GraphicsCache cache)
		{
			if (vi == null) return;
			using (GraphicsClipState clip = cache.ClipInfo.SaveClip())
			{
				try
				{
					RectangleF clipBoundRect = cache.Graphics.ClipBounds;
					clipBoundRect.Intersect(vi.Bounds);
					// Rectangle.Ceiling rounds every field up, so a clip edge at 10.4 becomes 11.
					cache.ClipInfo.SetClip(Rectangle.Ceiling(clipBoundRect));
					if (vi.Item.UseGdiPlus || ShouldUseGdiPlus(cache))
						DrawUsingGdiPlus(vi, cache);
					else
						DrawUsingGdi(vi, cache);
				}
				finally
				{
					cache.ClipInfo.RestoreClip(clip);
				}
			}
		}
		static void DrawUsingGdi(RichTextEditViewInfo vi, GraphicsCache cache)
		{
			RtfViewer viewer = vi.GetViewer();
			viewer.DocumentModel.ResetParagraphs();
			using (MeasurementAndDrawingStrategy strategy = new DWriteMeasurementAndDrawingStrategy(viewer.DocumentModel, new GdiMeasurementAndDrawingDependencies()))
			{
				Point docLocation = vi.DocumentRect.Location;
				DrawRTFCore(docLocation.X, docLocation.Y, vi, cache, strategy);
			}
		}
		static void DrawUsingGdiPlus(RichTextEditViewInfo vi, GraphicsCache cache)
		{
			RtfViewer viewer = vi.GetViewer();
			// The bitmap has its own coordinates starting at 0,0, so drawing into it uses the
			// item's indents instead of DocumentRect's location.
			Bitmap bitmap = new Bitmap(vi.Bounds.Width, vi.Bounds.Height);
			try
			{
				using (Graphics gpGraphics = Graphics.FromImage(bitmap))
				{
					gpGraphics.Clear(Color.Transparent);
					gpGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					using (MeasurementAndDrawingStrategy strategy = new DWriteMeasurementAndDrawingStrategy(viewer.DocumentModel, new GdiPlusMeasurementAndDrawingDependencies()))
					{
						DrawRTFCore(vi.Item.HorizontalIndent, vi.Item.VerticalIndent, vi, new GraphicsCache(gpGraphics), strategy);
						if (cache != null)
							DrawImageCore(vi, cache, bitmap);
					}
				}
			}
			finally
			{
				if (bitmap != null) ((IDisposable)bitmap).Dispose();
			}
		}
		static void DrawImageCore(RichTextEditViewInfo vi, GraphicsCache cache, Bitmap bitmap)
		{
			if (cache.UseDirectXPaint)
			{
				DirectXPaint dxPaint = cache.Paint as DirectXPaint;
				if (dxPaint != null)
				{
					// DirectX image hashing is switched to normal only for this bitmap, then set
					// to VirtualImageHashFunction whatever its earlier value was.
					dxPaint.ImageHashFunctionType = ImageHashFunctionType.NormalImageHashFunction;
					cache.DrawImage(bitmap, vi.Bounds.Location);
					dxPaint.ImageHashFunctionType = ImageHashFunctionType.VirtualImageHashFunction;
				}
			}
			else
				cache.DrawImage(bitmap, vi.Bounds.Location);
		}
		static void DrawRTFCore(int x, int y, RichTextEditViewInfo vi, GraphicsCache cache, MeasurementAndDrawingStrategy strategy)
		{
			Graphics g = cache.Graphics;
			RtfViewer viewer = vi.GetViewer();
			using (GraphicsToLayoutUnitsModifier unitModifier = new GraphicsToLayoutUnitsModifier(g, viewer.DocumentModel.LayoutUnitConverter))
			{
				using (CYMENEX.Office.Drawing.Painter documentPainter = strategy.CreateDocumentPainter(new GraphicsCacheDrawingSurface(cache)))
				{
					GraphicsDocumentLayoutExporterAdapter adapter = new WinFormsGraphicsDocumentLayoutExporterAdapter(1.0f);
					Size documentSize = vi.GetDocumentSize(g);
					DocumentLayoutUnitConverter lc = vi.Viewer.DocumentModel.LayoutUnitConverter;
					// The pixel origin is converted to layout units using the graphics DPI on each
					// axis; the document size from GetDocumentSize is used unchanged.
					Rectangle pageRectangle = new Rectangle(lc.PixelsToLayoutUnits(x, g.DpiX), lc.PixelsToLayoutUnits(y, g.DpiY), documentSize.Width, documentSize.Height);
					using (GraphicsDocumentLayoutExporter exporter = new GraphicsDocumentLayoutExporter(viewer.DocumentModel, documentPainter, adapter, pageRectangle, true, TextColors.Defaults))
					{
						// The back color is filled over the whole page rectangle before the
						// document content is exported on top.
						exporter.SetBackColor(vi.PaintAppearance.BackColor, pageRectangle);
						viewer.Printer.Export2(g, exporter, documentSize, strategy.Measurer);
					}
				}
			}
		}
		#endregion
		#region Helpers
		/// <summary>
		/// DirectX paint always selects GDI+. Otherwise GDI+ is used unless the paint is
		/// XPaintMixed or XPaintTextRender, and a null cache is judged by XPaint.Graphics.
		/// </summary>
		internal static bool ShouldUseGdiPlus(GraphicsCache cache)
		{
			if (cache != null && cache.UseDirectXPaint)
				return true;
			XPaint paint = cache == null ? XPaint.Graphics : cache.Paint;
			return !(paint is XPaintMixed) && !(paint is XPaintTextRender);
		}
		#endregion
	}
}
