/*
 * Reads and writes a pivot filter record and turns it into a PivotFilter in the document model.
 * ReadCore fills seven 32-bit integers and then up to four optional strings chosen by a bit mask.
 * WriteCore and GetSize follow that same layout, so the reported size matches the bytes written.
 * Initialize builds the PivotFilter, adds it to the builder's current pivot table and stores it as
 * the builder's current pivot filter, which Execute and later records read. GetInstance clears the
 * previous values so a reused instance does not carry strings over from an earlier record.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotFilterCommand
	public class XlsbBeginPivotFilterCommand : XlsbBeginCommand {
		XLWideString name;
		XLWideString description;
		XLWideString val1;
		XLWideString val2;
		/// <summary>
		/// Lists the nested records accepted inside a filter block: the autofilter block, a
		/// future-record block, and the end-of-filter record that closes the block.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtBeginAutofilters, typeof(XlsbBeginAutofiltersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtFRTBegin, typeof(XlsbFRTBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.brtEndFilter, typeof(XlsbEndCommand)));
			return factory;
		}
		public int FieldIndex { get; set; }
		public int MemberPropertyFieldId { get; set; }
		public int Type { get; set; }
		public int Id { get; set; }
		public int MeasureFieldIndex { get; set; }
		public int MeasureIndex { get; set; }
		public int EvalOrder { get; set; }
		/// <summary>
		/// The first assignment wraps the string in an XLWideString, and later ones update that
		/// same object. A null value is stored rather than skipped; WriteCore and GetSize treat
		/// null and empty alike as absent.
		/// </summary>
		public string? Name { get { return name?.Value; } set { if (name == null) name = new XLWideString(value); else name.Value = value; } }
		public string? Description { get { return description?.Value; } set { if (description == null) description = new XLWideString(value); else description.Value = value; } }
		public string? Val1 { get { return val1?.Value; } set { if (val1 == null) val1 = new XLWideString(value); else val1.Value = value; } }
		public string? Val2 { get { return val2?.Value; } set { if (val2 == null) val2 = new XLWideString(value); else val2.Value = value; } }
		/// <summary>
		/// Returns this same instance after Clear, so one object serves every filter record. The
		/// reset matters because ReadCore only assigns the strings whose mask bit is set.
		/// </summary>
		public override IXlsbCommand GetInstance() {
			Clear();
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			FieldIndex = reader.ReadInt32();
			MemberPropertyFieldId = reader.ReadInt32();
			Type = reader.ReadInt32();
			EvalOrder = reader.ReadInt32();
			Id = reader.ReadInt32();
			MeasureFieldIndex = reader.ReadInt32();
			MeasureIndex = reader.ReadInt32();
			// Bits 0x01, 0x02, 0x04 and 0x08 flag whether the name, description, first value and
			// second value follow, in that order. For example, a mask of 0x05 reads a name and a
			// first value only.
			short mask = reader.ReadInt16();
			if ((mask & 0x01) > 0)
				name = XLWideString.FromStream(reader);
			if ((mask & 0x02) > 0)
				description = XLWideString.FromStream(reader);
			if ((mask & 0x04) > 0)
				val1 = XLWideString.FromStream(reader);
			if ((mask & 0x08) > 0)
				val2 = XLWideString.FromStream(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotFilter filter = new PivotFilter(contentBuilder.DocumentModel);
			filter.SetFieldIndexCore(FieldIndex);
			// A negative value, including the -1 left by Clear, means the optional setting is
			// absent, so its setter is skipped.
			if (MemberPropertyFieldId >= 0)
				filter.SetMemberPropertyFieldIdCore(MemberPropertyFieldId);
			filter.SetFilterTypeCore(Type);
			filter.SetPivotFilterIdCore(Id);
			filter.SetEvalOrderCore(EvalOrder);
			if (MeasureIndex >= 0)
				filter.SetMeasureIndexCore(MeasureIndex);
			if (MeasureFieldIndex >= 0)
				filter.SetMeasureFieldIndexCore(MeasureFieldIndex);
			if(!string.IsNullOrEmpty(Name))
				filter.SetNameCore(Name);
			if(!string.IsNullOrEmpty(Description))
				filter.SetDescriptionCore(Description);
			if(!string.IsNullOrEmpty(Val1))
				filter.SetLabelPivotCore(Val1);
			if(!string.IsNullOrEmpty(Val2))
				filter.SetLabelPivotFilterCore(Val2);
			// Registers the filter on the current pivot table and publishes it as the current
			// filter for the records that follow.
			contentBuilder.CurrentPivotTable.Filters.AddCore(filter);
			contentBuilder.CurrentPivotFilter = filter;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotFilter filter = contentBuilder.CurrentPivotFilter;
			// For a Sum filter, every column of the filter's autofilter is switched to the Sum
			// top-ten type.
			if (filter.FilterType == PivotFilterType.Sum) {
				foreach (AutoFilterColumn column in filter.AutoFilter.FilterColumns)
					column.Top10FilterType = Top10FilterType.Sum;
			}
			return XlsbCommandReturnCode.None;
		}
		public void Clear() {
			FieldIndex = -1;
			MemberPropertyFieldId = -1;
			Type = -1;
			Id = -1;
			MeasureFieldIndex = -1;
			MeasureIndex = -1;
			name = null;
			description = null;
			val1 = null;
			val2 = null;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(FieldIndex);
			writer.Write(MemberPropertyFieldId);
			writer.Write(Type);
			writer.Write(EvalOrder);
			writer.Write(Id);
			writer.Write(MeasureFieldIndex);
			writer.Write(MeasureIndex);
			// The mask is rebuilt from the current strings rather than kept from reading, so a
			// null or empty string is neither flagged nor written.
			bool nameIsExist = !string.IsNullOrEmpty(Name);
			bool descriptionIsExist = !string.IsNullOrEmpty(Description);
			bool val1IsExist = !string.IsNullOrEmpty(Val1);
			bool val2IsExist = !string.IsNullOrEmpty(Val2);
			short mask = 0;
			if (nameIsExist) mask |= 0x01;
			if (descriptionIsExist) mask |= 0x02;
			if (val1IsExist) mask |= 0x04;
			if (val2IsExist) mask |= 0x08;
			writer.Write(mask);
			if (nameIsExist)
				name.Write(writer);
			if (descriptionIsExist)
				description.Write(writer);
			if (val1IsExist)
				val1.Write(writer);
			if (val2IsExist)
				val2.Write(writer);
		}
		protected override int GetSize() {
			int size = 0;
			if (!string.IsNullOrEmpty(Name)) size += name.Size;
			if (!string.IsNullOrEmpty(Description)) size += description.Size;
			if (!string.IsNullOrEmpty(Val1)) size += val1.Size;
			if (!string.IsNullOrEmpty(Val2)) size += val2.Size;
			// The fixed part is 30 bytes: seven 4-byte integers (28) plus the 2-byte mask. A name
			// whose Size is 10, with no other strings, gives 40.
			return 30 + size;
		}
	}
	#endregion
}
