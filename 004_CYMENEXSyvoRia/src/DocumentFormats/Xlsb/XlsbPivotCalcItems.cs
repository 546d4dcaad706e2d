/*
 * Handles pivot cache calculated items: a container record carrying a count, and one record per
 * item whose formula is parsed as it is read. Each item is added to the current pivot cache and
 * made current together with its pivot area.
 */
#region Using Directives

using System.IO;
using CYMENEX.SyvoRia.Import.Formulas;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPCDCalcItemsCommand
	public class XlsbBeginPCDCalcItemsCommand : XlsbBeginCommand {

		#region Properties

		public int CalcItemsCount { get; set; }
		#endregion

		/// <summary>
		/// Number 245 opens one calculated item, and 244 closes the list.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(245, typeof(XlsbBeginPCDCalcItemCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(244, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			CalcItemsCount = reader.ReadInt32();
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(CalcItemsCount);
		}

		protected override int GetSize() {
			const int headerSize = 4;
			return headerSize;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion

	#region XlsbBeginPCDCalcItemCommand
	public class XlsbBeginPCDCalcItemCommand : XlsbBeginCommand {

		#region Properties
		public byte[] Formula { get; set; }

		ParsedExpression Expression { get; set; }
		#endregion

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(247, typeof(XlsbBeginPivotRuleCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(246, typeof(XlsbEndCommand)));
			return factory;
		}
		/// <summary>
		/// Skips 4 bytes, then the builder's RPN context parses the formula that follows into
		/// Expression; the raw bytes are not kept in Formula.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			Expression = contentBuilder.RPNContext.ReadFormula(reader);
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotCacheCalculatedItem item = new PivotCacheCalculatedItem(contentBuilder.DocumentModel);
			contentBuilder.CurrentPivotCacheInfo.CalculatedItems.Add(item);
			contentBuilder.CurrentPivotCacheCalculatedItem = item;
			// Records read after this point inside the item find the item's own area as the
			// current pivot area.
			contentBuilder.CurrentPivotArea = item.PivotArea;
			item.Expression = Expression;
		}

		/// <summary>
		/// Writes -1 into the 4-byte slot ReadCore skips, then the raw Formula bytes, which must be
		/// assigned beforehand because ReadCore fills only Expression; GetSize counts 4 +
		/// Formula.Length to match.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(-1);
			writer.Write(Formula);
		}

		protected override int GetSize() {
			const int headerSize = 4;
			return headerSize + Formula.Length;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
