/*
 * Writes one VML shapetype definition through a shared WordprocessingML exporter and returns its
 * id. Export opens a v:shapetype element and writes its attributes. It then runs a callback inside
 * that still-open element to nest the stroke, formulas, path, textpath and o:lock children. Every
 * element goes through ExportElement, which writes the start tag, runs a callback and then closes
 * the element. Inside each callback, attributes come first and child elements after.
 */
using System;
using System.Linq;
using System.Text;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.OpenXml.Export;
using CYMENEX.IxriVik.Export.OpenXml;

namespace CYMENEX.IxriVik.Export.WordML {
	public class VmlShapeTypeExporter {
		public VmlShapeTypeExporter(WordProcessingMLBaseExporter exporter) {
			Exporter = exporter;
		}

		WordProcessingMLBaseExporter Exporter { get; }

		public string Export(VmlShapeType vmlShapeType) {
			// The child exports run as a callback inside ExportShapeType's element, so they end up
			// nested in shapetype rather than written after it.
			return ExportShapeType(vmlShapeType, () => {
				ExportStroke(vmlShapeType.Stroke);
				ExportFormulas(vmlShapeType.Formulas);
				ExportPath(vmlShapeType.ShapePath);
				ExportTextPath(vmlShapeType.TextPath);
				ExportShapeProtection(vmlShapeType.ShapeProtections);
			});
		}

		string ExportShapeType(VmlShapeType vmlShapeType, Action childElementExport) {
			ExportVmlElement("shapetype", () => {
				Exporter.WriteAttributeString("id", vmlShapeType.Id);
				Exporter.WriteAttributeString("coordsize", $"{vmlShapeType.CoordSize.X},{vmlShapeType.CoordSize.Y}");
				Exporter.WriteOfficeAttributeString<float>("spt", vmlShapeType.Spt);
				// The text is empty when every adjust value is null or zero, so in that case no
				// adj attribute is written.
				string adjustValuesText = GetAdjustValues(vmlShapeType.AdjustValues);
				if (!string.IsNullOrEmpty(adjustValuesText))
					Exporter.WriteAttributeString("adj", adjustValuesText);
				if(vmlShapeType.PreferRelative.HasValue)
					Exporter.WriteOfficeAttributeString("preferrelative", vmlShapeType.PreferRelative.Value);
				Exporter.WriteAttributeString("path", vmlShapeType.Path);
				if (vmlShapeType.Filled.HasValue)
					Exporter.WriteAttributeString("filled", vmlShapeType.Filled.Value);
				if (vmlShapeType.Stroked.HasValue)
					Exporter.WriteAttributeString("stroked", vmlShapeType.Stroked.Value);
				// Children are written only after all of shapetype's attributes, because once a
				// child start tag is written, no further attributes can go on the parent.
				childElementExport();
			});
			// The id is returned so the caller can refer to this shapetype.
			return vmlShapeType.Id;
		}

		void ExportStroke(VmlLineStrokeSettings vmlLineStroke) {
			// Casting to object forces a plain reference check that bypasses any overloaded ==
			// operator. A null stroke writes no element at all.
			if ((object)vmlLineStroke == null)
				return;
			ExportVmlElement("stroke", () => {
				Exporter.WriteAttributeString("joinstyle", OpenXmlExporterBase.VmlStrokeJoinStyleTable[vmlLineStroke.JoinStyle]);
			});
		}

		void ExportFormulas(VmlSingleFormulasCollection vmlSingleFormulas) {
			if ((object)vmlSingleFormulas == null)
				return;
			ExportVmlElement("formulas", () => {
				vmlSingleFormulas.ForEach(ExportFormula);
			});
		}

		void ExportFormula(VmlSingleFormula formula) {
			ExportVmlElement("f", () => {
				Exporter.WriteAttributeString("eqn", formula.Equation);
			});
		}

		void ExportPath(VmlShapePath vmlShapePath) {
			// Each flag is written in one direction only: textpathok and gradientshapeok appear
			// only when true, and shadowok, extrusionok, strokeok and fillok only when false.
			// connecttype is always written.
			ExportVmlElement("path", () => {
				if (vmlShapePath.TextPathOk)
					Exporter.WriteAttributeString("textpathok", true);
				if (!vmlShapePath.ShadowOk)
					Exporter.WriteAttributeString("shadowok", false);
				if (!vmlShapePath.ExtrusionOk)
					Exporter.WriteOfficeAttributeString("extrusionok", false);
				if (vmlShapePath.GradientShapeOk)
					Exporter.WriteAttributeString("gradientshapeok", true);
				if (!vmlShapePath.StrokeOk)
					Exporter.WriteAttributeString("strokeok", false);
				if (!vmlShapePath.FillOk)
					Exporter.WriteAttributeString("fillok", false);
				Exporter.WriteOfficeAttributeString<string>("connecttype", OpenXmlExporterBase.VmlConnectTypeTable[vmlShapePath.ConnectType]);
				if (!string.IsNullOrEmpty(vmlShapePath.ConnectionSites))
					Exporter.WriteOfficeAttributeString<string>("connectlocs", vmlShapePath.ConnectionSites);
				if (!string.IsNullOrEmpty(vmlShapePath.ConnectionAngles))
					Exporter.WriteOfficeAttributeString<string>("connectangles", vmlShapePath.ConnectionAngles);
				if (!string.IsNullOrEmpty(vmlShapePath.TextboxRect))
					Exporter.WriteAttributeString("textboxrect", vmlShapePath.TextboxRect);
			});
		}

		void ExportTextPath(VmlTextPath textPath) {
			if ((object)textPath == null)
				return;
			ExportVmlElement("textpath", () => {
				if (textPath.On)
					Exporter.WriteAttributeString("on", true);
				if (textPath.FitShape)
					Exporter.WriteAttributeString("fitshape", true);
			});
		}

		void ExportShapeProtection(VmlShapeProtections vmlShapeProtections) {
			if ((object)vmlShapeProtections == null)
				return;
			// The lock element is in the office namespace, while its ext attribute is written in
			// the VML namespace.
			ExportOfficeElement("lock", () => {
				Exporter.WriteVmlAttributeString<string>("ext", OpenXmlExporterBase.VmlExtensionHandlingBehaviorTable[vmlShapeProtections.Ext]);
				if (vmlShapeProtections.AspectRatio != null)
					Exporter.WriteAttributeString("aspectratio", vmlShapeProtections.AspectRatio.Value);
				if (vmlShapeProtections.Text != null)
					Exporter.WriteAttributeString("text", vmlShapeProtections.Text.Value);
				if (vmlShapeProtections.ShapeType != null)
					Exporter.WriteAttributeString("shapetype", vmlShapeProtections.ShapeType.Value);
			});
		}

		void ExportVmlElement(string keyword, Action childElementExport) {
			ExportElement(() => Exporter.WriteVMLStartElement(keyword), childElementExport);
		}

		void ExportOfficeElement(string keyword, Action childElementExport) {
			ExportElement(() => Exporter.WriteOfficeStartElement(keyword), childElementExport);
		}

		void ExportElement(Action startElementExport, Action childElementExport) {
			startElementExport();
			childElementExport();
			Exporter.WriteEndElement();
		}

		/// <summary>
		/// Joins the adjust values into a comma list that keeps each value's position. Null and
		/// zero count as empty, and trailing empties are dropped. For example, [null, 5, 0, 0, 7,
		/// 0] gives ",5,,,7", so 7 stays the fifth entry. An all-empty array gives "".
		/// </summary>
		string GetAdjustValues(int?[] values) {
			var builder = new StringBuilder();
			int skippedValues = 0;
			for (int i = 0; i < values.Length; i++) {
				var item = values[i];
				if (item != null && item != 0) {
					// This is the separator after the previous written value. Skipped positions
					// then add one extra comma each.
					if (builder.Length > 0)
						builder.Append(',');
					if (skippedValues > 0) {
						// When the builder is still empty, this alone supplies the commas for the
						// leading skipped positions.
						builder.Append(',', skippedValues);
						skippedValues = 0;
					}
					builder.Append(item.Value);
				}
				else skippedValues++;
			}
			return builder.ToString();
		}
	}
}
