/*
 * Reads the three Int32 fields of a pivot conditional format record (scope, format type, priority)
 * and writes them back in that order. Initialize converts the stored scope and type to model enum
 * values, adds a new PivotConditionalFormat to the current pivot table and sets the builder's
 * current pivot areas to its PivotAreas. The nested rules block (record 641) is read after that,
 * and record 559 ends the block. SetScope and SetFormatType work in the other direction, turning
 * model enums into the numbers that are written.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotCondFormatCommand: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(641, typeof(XlsbBeginPivotRulesCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(559, typeof(XlsbEndCommand)));
			return factory;
		}
		public int Scope { get; private set; }
		public int FormatType { get; protected set; }
		public int Priority { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Scope = reader.ReadInt32();
			this.FormatType = reader.ReadInt32();
			this.Priority = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Scope);
			writer.Write(FormatType);
			writer.Write(Priority);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotConditionalFormat conditionalFormat = new PivotConditionalFormat(contentBuilder.DocumentModel);
			contentBuilder.CurrentPivotTable.ConditionalFormats.AddCore(conditionalFormat);
			// Scope and type numbers outside the known ranges reach the model as -1 instead of
			// raising an error.
			conditionalFormat.SetScopeCore(GetModelScopeType(Scope));
			conditionalFormat.SetTypeCore(GetModelFormatType(FormatType));
			conditionalFormat.SetPriorityCore(Priority);
			contentBuilder.CurrentPivotAreas = conditionalFormat.PivotAreas;
		}
		/// <summary>
		/// A scope that matches none of the three cases leaves Scope at its previous value. For
		/// example, Data stores 1.
		/// </summary>
		public void SetScope(ConditionalFormatScope scope) {
			switch(scope) {
				case ConditionalFormatScope.Selection:
					this.Scope = 0;
					break;
				case ConditionalFormatScope.Data:
					this.Scope = 1;
					break;
				case ConditionalFormatScope.Field:
					this.Scope = 2;
					break;
			}
		}
		/// <summary>
		/// Row is written as 2 and Column as 3; reading maps them back the same way.
		/// </summary>
		public void SetFormatType(ConditionalFormatType format) {
			switch(format) {
				case ConditionalFormatType.None:
					this.FormatType = 0;
					break;
				case ConditionalFormatType.All:
					this.FormatType = 1;
					break;
				case ConditionalFormatType.Row:
					this.FormatType = 2;
					break;
				case ConditionalFormatType.Column:
					this.FormatType = 3;
					break;
			}
		}
		/// <summary>
		/// Three Int32 fields of 4 bytes each.
		/// </summary>
		protected override int GetSize() => 12;
		/// <summary>
		/// Any stored number outside 0 to 3, such as 4, gives -1 instead of an enum value.
		/// </summary>
		private int GetModelFormatType(int xlsbIndex) {
			switch(xlsbIndex) {
				case 0:
					return (int)ConditionalFormatType.None;
				case 1:
					return (int)ConditionalFormatType.All;
				case 2:
					return (int)ConditionalFormatType.Row;
				case 3:
					return (int)ConditionalFormatType.Column;
				default:
					return -1;
			}
		}
		private int GetModelScopeType(int xlsbIndex) {
			switch(xlsbIndex) {
				case 0:
					return (int)ConditionalFormatScope.Selection;
				case 1:
					return (int)ConditionalFormatScope.Data;
				case 2:
					return (int)ConditionalFormatScope.Field;
				default:
					return -1;
			}
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
