/*
 * Opens the calculated members block of a pivot cache definition. It reads and writes one
 * four-byte count. Initialize gives the current pivot cache a new calculated member collection,
 * and each nested calculated member record appends to it.
 */
#region Using Directives
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.Commands;
#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotCacheDefinitionCalculatedMembersCommand : XlsbBeginCommand {
		#region Fields
		int count;
		#endregion

		#region Properties
		/// <summary>
		/// The only records accepted inside are calculated member begin records and the matching
		/// end record.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginPCDCalcMem, typeof(XlsbBeginPivotCacheDefinitionCalculatedMemberCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndPCDCalcMems, typeof(XlsbEndCommand)));
			return factory;
		}
		public int Count { get { return count; } set { count = value; } }
		#endregion

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Count = reader.ReadInt32();
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// Any collection already on the pivot cache is replaced. Count is not used to size or
			// check the new collection.
			contentBuilder.CurrentPivotCacheInfo.CalculatedMembers = new Model.PivotCacheCalculatedMemberCollection();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
