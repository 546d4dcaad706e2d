using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Chart;
#if !DXPORTABLE
#endif
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ChartTextParagraphDestination
	public class ChartTextParagraphDestination : DrawingTextParagraphDestination {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			AddCommonHandlers(table);
			table.Add("fld", OnTextField);
			return table;
		}
		public ChartTextParagraphDestination(SpreadsheetMLBaseImporter importer, DrawingTextParagraph paragraph) : base(importer, paragraph) {
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnTextField(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ChartTextField field = new ChartTextField(importer.ActualDocumentModel);
			AddRun(importer, field);
			return new ChartTextFieldDestination(importer, field);
		}
	}
	#endregion
	#region ChartTextFieldDestination
	public class ChartTextFieldDestination : DrawingTextFieldDestination {
		public ChartTextFieldDestination(SpreadsheetMLBaseImporter importer, ChartTextField textField) : base(importer, textField) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			((ChartTextField)TextField).SetChartFieldType(ChartTextFieldTypeConverter.ConvertToChartTextFieldType(TextField.FieldType));
		}
	}
	#endregion
}
