/*
 * Holds one conditional formatting entry read during import: an operator, a style string and two
 * value strings. It only stores them and does not parse or check the values.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Formulas;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Utils;
using Sparklines = CYMENEX.Sparkline.Core.Sparkline;
using SparklineGroup = CYMENEX.Sparkline.Core.SparklineGroup;
using CYMENEX.OXml;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Charts;
using CYMENEX.Export.Xl;
using CYMENEX.DataVisualization.Model;
using CYMENEX.SyvoRia.CalculationEngine;
using CYMENEX.SyvoRia.FormulaParsing;
using CYMENEX.SyvoRia.Services.Implementation;
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	internal class ConditionalFormattingContent {
		internal ConditionalFormattingOperator Operator { get; set; }
		internal string Style { get; set; }
		internal string Value1 { get; set; }
		internal string Value2 { get; set; }
	}
}
