/*
 * Reads the range-based source of a pivot cache: three header bytes (IsName, BuiltIn, flags)
 * followed by optional parts chosen by those bytes. Flag 0x02 adds a sheet name and flag 0x01 a
 * relationship id. IsName picks either a named-range string or a cell range in UncheckedRfx form.
 * Execute copies the parts that are present into an ImportPivotCacheWorksheetReference, which
 * becomes the current source's WorksheetInfo. WriteCore and GetOptionalSize follow the same flags,
 * so the written body matches GetSize.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System;
	using System.IO;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.OpenXml;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.Office.Utils;

	public class XlsbBeginPivotCacheDefinitionSourceRangeCommand : XlsbBeginCommand {
		XLWideString sheetName = new XLWideString();
		XLNullableWideString relId = new XLNullableWideString();
		XLWideString namedRange = new XLWideString();

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(188, typeof(XlsbEndCommand)));
			return factory;
		}

		public bool IsName { get; set; }
		public bool BuiltIn { get; set; }
		public UncheckedRfx Range { get; set; } = new UncheckedRfx();
		public bool LoadRelId { get; set; }
		public bool LoadSheet { get; set; }
		/// <summary>
		/// Each setter creates a new holder only when the value differs, so assigning an equal
		/// string keeps the existing object.
		/// </summary>
		public string SheetName {
			get { return this.sheetName.Value; }
			set {
				if(this.sheetName.Value != value)
					this.sheetName = new XLWideString(value);
			}
		}
		public string RelId {
			get { return this.relId.Value; }
			set {
				if(this.relId.Value != value)
					this.relId = new XLNullableWideString(value);
			}
		}
		public string NamedRange {
			get { return this.namedRange.Value; }
			set {
				if(this.namedRange.Value != value)
					this.namedRange = new XLWideString(value);
			}
		}

		/// <summary>
		/// Returns this same object after replacing every string holder and the range. Fields that
		/// ReadCore skips because their flag is clear therefore hold fresh defaults, not values set
		/// earlier on the object.
		/// </summary>
		public override IXlsbCommand GetInstance() {
			this.sheetName = new XLWideString();
			this.relId = new XLNullableWideString();
			this.namedRange = new XLWideString();
			this.Range = new UncheckedRfx();
			return this;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only the exact byte 0x01 counts as true; any other value, including 0x02, reads as
			// false.
			this.IsName = reader.ReadByte() == 0x01;
			this.BuiltIn = reader.ReadByte() == 0x01;
			byte flags = reader.ReadByte();
			this.LoadRelId = (flags & 0x01) > 0;
			this.LoadSheet = (flags & 0x02) > 0;
			// The sheet name comes before the relationship id in the stream even though the
			// relationship flag is the lower bit; WriteCore keeps the same order.
			if(this.LoadSheet)
				this.sheetName = XLWideString.FromStream(reader);
			if(this.LoadRelId)
				this.relId = XLNullableWideString.FromStream(reader);

			if(this.IsName)
				this.namedRange = XLWideString.FromStream(reader);
			else
				this.Range = UncheckedRfx.FromStream(reader);
		}

		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			ImportPivotCacheWorksheetReference wsInfo = new ImportPivotCacheWorksheetReference();
			if(this.LoadRelId)
				wsInfo.RelationId = this.RelId;
			if(this.IsName)
				wsInfo.NamedRange = this.NamedRange;
			else
				wsInfo.Reference = this.Range.GetStringReference();
			if(this.LoadSheet)
				wsInfo.SheetName = this.SheetName;
			contentBuilder.CurrentPivotCacheInfo.SourceInfo.WorksheetInfo = wsInfo;
			return XlsbCommandReturnCode.None;
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((byte)(this.IsName ? 0x01 : 0x00));
			writer.Write((byte)(this.BuiltIn ? 0x01 : 0x00));
			byte flags = 0;
			if(this.LoadRelId)
				flags |= 0x01;
			if(this.LoadSheet)
				flags |= 0x02;
			writer.Write(flags);
			if(this.LoadSheet)
				this.sheetName.Write(writer);
			if(this.LoadRelId)
				this.relId.Write(writer);

			if(this.IsName)
				this.namedRange.Write(writer);
			else
				this.Range.Write(writer);
		}

		protected override int GetSize() {
			return 3 + GetOptionalSize();
		}

		/// <summary>
		/// Example: with LoadRelId and LoadSheet clear and IsName false, the size is 3 +
		/// UncheckedRfx.GetSize(). Setting LoadSheet adds the sheet name's Size.
		/// </summary>
		protected int GetOptionalSize() {
			int size = 0;
			if(this.LoadRelId)
				size = size + this.relId.Size;
			if(this.LoadSheet)
				size = size + this.sheetName.Size;

			if(this.IsName)
				size = size + this.namedRange.Size;
			else
				size = size + UncheckedRfx.GetSize();

			return size;
		}
	}
}
