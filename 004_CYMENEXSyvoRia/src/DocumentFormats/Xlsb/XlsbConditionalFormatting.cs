/*
 * Handles the conditional-formatting section of a worksheet.
 * XlsbBeginConditionalFormattingsCommand opens a container whose children are
 * BeginConditionalFormatting14 blocks. Each block's Initialize sets the builder's
 * CurrentCondFormat from its header ranges, and each block contains rule records.
 * XlsbCFRuleExtCommand ties the builder's current rule to a GUID by taking the last entry off
 * ConditionalFormats and adding the rule to ExtendedCondFormats under that GUID.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Extensions;
using CYMENEX.SyvoRia.Client.Localization;
using CYMENEX.Office.Utils;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbCFRuleExtCommand
	public class XlsbCFRuleExtCommand : XlsbCommandBase {
		public Guid Guid { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The leading 32-bit value is read only to advance the reader; it is followed by a
			// 16-byte GUID, 20 bytes in all.
			long size = reader.ReadInt32();
			byte[] guid = reader.ReadBytes(16);
			Guid = new Guid(guid);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			XlsbCondFormatRule rule = contentBuilder.CurrentCondFormatRule;
			// Relies on the current rule having been appended last to ConditionalFormats, so that
			// entry is dropped and the rule is kept only under its GUID.
			contentBuilder.ConditionalFormats.RemoveAt(contentBuilder.ConditionalFormats.Count - 1);
			contentBuilder.ExtendedCondFormats.Add(Guid, rule);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			// A zero int stands in for the leading 4-byte field, keeping the record at the 20
			// bytes GetSize reports.
			writer.Write(0);
			writer.Write(Guid.ToByteArray());
		}
		protected override int GetSize() {
			return 20;
		}
	}
	#endregion
	#region XlsbBeginConditionalFormattingsCommand
	public class XlsbBeginConditionalFormattingsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.BeginConditionalFormatting14, typeof(XlsbBeginConditionalFormatting14Command)));
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.EndCondFormattings, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginConditionalFormatting14Command
	public class XlsbBeginConditionalFormatting14Command : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.BeginCondCFRule14, typeof(XlsbBeginCFRule14Command)));
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.EndCondFormatting14, typeof(XlsbEndCommand)));
			return factory;
		}
		public FRTHeader Header { get; set; }
		public int Count { get; set; }
		public bool IsOnlyPivot { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Header = FRTHeader.FromStream(reader);
			Count = reader.ReadInt32();
			// Any positive value reads as true; WriteCore writes the flag back as 1 or 0.
			IsOnlyPivot = reader.ReadInt32() > 0;
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// The header's ranges are resolved against the current worksheet, so that worksheet
			// must be set before this block starts.
			contentBuilder.CurrentCondFormat = new XlsbCondFormat(IsOnlyPivot, Header.SquareRanges.GetCellRangeBase(contentBuilder.CurrentWorksheet));
		}
		protected override void WriteCore(BinaryWriter writer) {
			Header.Write(writer);
			writer.Write(Count);
			writer.Write(IsOnlyPivot ? 1 : 0);
		}
		protected override int GetSize() {
			// Header bytes plus 4 for Count and 4 for the pivot flag.
			return Header.GetSize() + 8;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
