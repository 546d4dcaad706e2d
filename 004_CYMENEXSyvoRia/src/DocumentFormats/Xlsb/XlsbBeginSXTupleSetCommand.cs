// ReSharper disable once CheckNamespace

#region Using Directives

using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.Commands;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	/// <summary>
	/// Begin record of a tuple set, 12 bytes long: a skipped int, a row count and a header item
	/// count. Header and data blocks nest inside it.
	/// </summary>
	public class XlsbBeginSXTupleSetCommand : XlsbBeginCommand {
		int rowsCount;
		int headerItemsCount;
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleSetData, typeof(XlsbBeginSXTupleSetDataCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleSetHeader, typeof(XlsbBeginSXTupleSetHeaderCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndSxTupleSet, typeof(XlsbEndCommand)));
			return factory;
		}

		/// <summary>
		/// Both counts are only read and written back. They do not limit how many header items or
		/// rows are accepted.
		/// </summary>
		public int RowsCount { get { return rowsCount; } set { rowsCount = value; } }
		public int HeaderItemsCount { get { return headerItemsCount; } set { headerItemsCount = value; } }

		public override IXlsbCommand GetInstance() {
			return this;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(sizeof(int), SeekOrigin.Current); // unused;
			RowsCount = reader.ReadInt32();
			HeaderItemsCount = reader.ReadInt32();
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0); // unused;
			writer.Write(RowsCount);
			writer.Write(HeaderItemsCount);
		}

		protected override int GetSize() {
			return 12;
		}
	}

	/// <summary>
	/// Header block of a tuple set. It accepts header item records and its end record.
	/// </summary>
	public class XlsbBeginSXTupleSetHeaderCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtSXTupleSetHeaderItem, typeof(XlsbSXTupleSetHeaderItemCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndSxTupleSetHeader, typeof(XlsbEndCommand)));
			return factory;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	/// <summary>
	/// GetInstance returns a new object for each header item, unlike most other commands here. This
	/// gives each item its own pair of string holders.
	/// </summary>
	public class XlsbSXTupleSetHeaderItemCommand : XlsbXTupleSetRowItemCommandBase {
		public override IXlsbCommand GetInstance() {
			return new XlsbSXTupleSetHeaderItemCommand();
		}
		/// <summary>
		/// Adds to the extended properties of CurrentCalculatedMember. Those properties must
		/// already have been set by the calculated member 14 record's Initialize.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			var calculatedMember = contentBuilder.CurrentCalculatedMember;
			var extProp = calculatedMember.PivotCacheCalculatedMemberExtendProperties;
			extProp.SXTupleSetHeader.Add(new SxTupleSetItem { Name = Name, Unique = Unique });
		}
	}

	/// <summary>
	/// Data block of a tuple set. It accepts row blocks and its end record.
	/// </summary>
	public class XlsbBeginSXTupleSetDataCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleSetRow, typeof(XlsbBeginSXTupleSetRowCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndSxTupleSetData, typeof(XlsbEndCommand)));
			return factory;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	public class XlsbBeginSXTupleSetRowCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtSXTupleSetRowItem, typeof(XlsbSXTupleSetRowItemCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndSxTupleSetRow, typeof(XlsbEndCommand)));
			return factory;
		}
		/// <summary>
		/// Each row block creates a new row, makes it current and appends it to the extended
		/// properties. The row item records that follow add to this row.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentSxTupleSetRow = new SxTupleSetRow();
			var calculatedMember = contentBuilder.CurrentCalculatedMember;
			var extProp = calculatedMember.PivotCacheCalculatedMemberExtendProperties;
			extProp.SXTupleSetRows.Add(contentBuilder.CurrentSxTupleSetRow);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	public class XlsbSXTupleSetRowItemCommand : XlsbXTupleSetRowItemCommandBase {
		public override IXlsbCommand GetInstance() {
			return new XlsbSXTupleSetRowItemCommand();
		}
		/// <summary>
		/// Requires CurrentSxTupleSetRow, which the enclosing row block's Initialize sets.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentSxTupleSetRow.Items.Add(new SxTupleSetItem {  Name = Name, Unique = Unique});
		}
	}
}
