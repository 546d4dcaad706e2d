/*
 * Writes a drawing's text-wrap settings as a WordprocessingML wrap element by visiting the
 * concrete wrap type. The element name and the wrap-side value come from the base exporter's
 * lookup tables. Square, tight and through wraps write a wrapText side, and tight and through also
 * write their polygon; top-and-bottom and none write an empty element. Every element opened here
 * is closed through the exporter.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Drawing;
using System.Diagnostics;

namespace CYMENEX.IxriVik.Export.OpenXml {
	#region OpenXmlTextWrapExportHelper
	class OpenXmlTextWrapExportHelper : ITextWrapVisitor {
		readonly OpenXmlExporter exporter;
		public OpenXmlTextWrapExportHelper(OpenXmlExporter exporter) {
			this.exporter = exporter;
		}
		public void Export(TextWrap textWrap) {
			textWrap.Accept(this);
		}
		#region ITextWrapVisitor Members
		/// <summary>
		/// Start and end calls are paired in try/finally, so the wrap element is closed even if
		/// writing the side fails.
		/// </summary>
		void ITextWrapVisitor.Visit(WrapSquare wrapSquare) {
			WriteTextWrapStartElement(DrawingObjectTextWrapType.Square);
			try {
				WriteWpWrapTextAttribute(wrapSquare.WrapSide);
			}
			finally {
				WriteTextWrapEndElement();
			}
		}
		void ITextWrapVisitor.Visit(WrapTight wrapTight) {
			WriteTextWrapStartElement(DrawingObjectTextWrapType.Tight);
			try {
				WriteWpWrapTextAttribute(wrapTight.WrapSide);
				WriteWpWrapPolygonElement(wrapTight.WrapPolygon);
			}
			finally {
				WriteTextWrapEndElement();
			}
		}
		void ITextWrapVisitor.Visit(WrapThrough wrapThrough) {
			WriteTextWrapStartElement(DrawingObjectTextWrapType.Through);
			try {
				WriteWpWrapTextAttribute(wrapThrough.WrapSide);
				WriteWpWrapPolygonElement(wrapThrough.WrapPolygon);
			}
			finally {
				WriteTextWrapEndElement();
			}
		}
		/// <summary>
		/// No attributes or children, so no try block is needed between start and end.
		/// </summary>
		void ITextWrapVisitor.Visit(WrapTopBottom wrapTopBottom) {
			WriteTextWrapStartElement(DrawingObjectTextWrapType.TopAndBottom);
			WriteTextWrapEndElement();
		}
		void ITextWrapVisitor.Visit(WrapNone wrapNone) {
			WriteTextWrapStartElement(DrawingObjectTextWrapType.None);
			WriteTextWrapEndElement();
		}
		#endregion
		void WriteTextWrapStartElement(DrawingObjectTextWrapType type) {
			// The table lookup throws for a wrap type that has no entry.
			WordProcessingMLValue actual = WordProcessingMLBaseExporter.drawingObjectTextWrapTypeTable.Value[type];
			this.exporter.WriteWpDrawingStartElement(actual.OpenXmlValue);
		}
		void WriteTextWrapEndElement() {
			this.exporter.WriteWpDrawingEndElement();
		}
		void WriteWpWrapTextAttribute(DrawingObjectTextWrapSide wrapSide) {
			WordProcessingMLValue actual = WordProcessingMLBaseExporter.drawingObjectTextWrapSideTable.Value[wrapSide];
			this.exporter.WriteStringValue("wrapText", actual.OpenXmlValue);
		}
		/// <summary>
		/// The polygon is written as a start point followed by a lineTo for each remaining point,
		/// in stored order.
		/// </summary>
		void WriteWpWrapPolygonElement(WrapPolygon wrapPolygon) {
			Debug.Assert(wrapPolygon != null);
			int pointCount = wrapPolygon.Count;
			// At least three points are expected; with fewer, index 0 below would not exist for an
			// empty polygon.
			Debug.Assert(pointCount >= 3);
			this.exporter.WriteWpDrawingStartElement("wrapPolygon");
			// The edited flag is written right after the start element, before any child, since it
			// is an attribute of wrapPolygon.
			this.exporter.WriteBoolValue("edited", wrapPolygon.Edited);
			try {
				Point point = wrapPolygon[0];
				WriteWpDrawingStart(point.X, point.Y);
				// For a four-point polygon this loop writes three lineTo elements after the single
				// start element.
				for (int i = 1; i < pointCount; i++) {
					point = wrapPolygon[i];
					WriteWpLineToDrawingElement(point.X, point.Y);
				}
			}
			finally {
				this.exporter.WriteWpDrawingEndElement();
			}
		}
		void WriteWpDrawingStart(int x, int y) {
			this.exporter.WriteWpDrawingStartElement("start");
			try {
				this.exporter.WriteIntValue("x", x);
				this.exporter.WriteIntValue("y", y);
			}
			finally {
				this.exporter.WriteWpDrawingEndElement();
			}
		}
		void WriteWpLineToDrawingElement(int x, int y) {
			this.exporter.WriteWpDrawingStartElement("lineTo");
			try {
				this.exporter.WriteIntValue("x", x);
				this.exporter.WriteIntValue("y", y);
			}
			finally {
				this.exporter.WriteWpDrawingEndElement();
			}
		}
	}
	#endregion
}
