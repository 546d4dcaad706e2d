/*
 * Holds marker settings read from an XLS chart and copies them onto a chart Marker model. When
 * Apply is set, the symbol and size are copied. The marker's fill and outline then come either
 * from an attached shape format or from the two colors and the show flags: the background color
 * fills the interior and the foreground color fills the border.
 */
using System.Drawing;

using CYMENEX.Data.Import.Xls;
using CYMENEX.SyvoRia.Model;
using DrawingColor = CYMENEX.Office.Drawing.Color;
using DataColor = System.Drawing.Color;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Drawing.StreamProps;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartMarkerFormat
	public interface IXlsChartMarkerFormat {
		bool Apply { get; }
		DataColor ForegroundColor { get; }
		DataColor BackgroundColor { get; }
		MarkerStyle MarkerSymbol { get; }
		int MarkerSize { get; }
		bool ShowInterior { get; }
		bool ShowBorder { get; }
	}
	#endregion
	#region XlsChartMarkerFormat
	public class XlsChartMarkerFormat : IXlsChartMarkerFormat {
		/// <summary>
		/// Only the symbol gets a non-default start, so Apply is false and SetupMarker does nothing
		/// until a caller sets it.
		/// </summary>
		public XlsChartMarkerFormat() {
			this.MarkerSymbol = MarkerStyle.Auto;
		}
		#region Properties
		public bool Apply { get; set; }
		public DataColor ForegroundColor { get; set; }
		public DataColor BackgroundColor { get; set; }
		public MarkerStyle MarkerSymbol { get; set; }
		public int MarkerSize { get; set; }
		public bool ShowInterior { get; set; }
		public bool ShowBorder { get; set; }
		#endregion
		public void SetupMarker(Marker marker, XlsChartShapeFormat shapeFormat) {
			if (Apply) {
				marker.Symbol = MarkerSymbol;
				marker.Size = MarkerSize;
				ShapeProperties shapeProperties = marker.ShapeProperties;
				// A shape format takes precedence, and the colors and ShowInterior/ShowBorder
				// flags are then ignored.
				if (shapeFormat != null) {
					shapeFormat.SetupShapeProperties(shapeProperties);
				}
				else {
					DocumentModel docModel = marker.DocumentModel;
					if (ShowInterior) {
						DrawingSolidFill fill = new DrawingSolidFill(docModel);
						fill.Color.OriginalColor.Rgb = BackgroundColor;
						shapeProperties.Fill = fill;
					}
					else
						shapeProperties.Fill = DrawingFill.None;
					Outline outline = shapeProperties.Outline;
					if (ShowBorder) {
						DrawingSolidFill fill = new DrawingSolidFill(docModel);
						fill.Color.OriginalColor.Rgb = ForegroundColor;
						outline.Fill = fill;
					}
					else
						outline.Fill = DrawingFill.None;
				}				
			}
		}
	}
	#endregion
}
