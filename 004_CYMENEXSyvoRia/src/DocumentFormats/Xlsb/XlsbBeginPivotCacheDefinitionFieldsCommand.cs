/*
 * Reads, writes and applies the XLSB records that describe pivot cache fields: the fields
 * container, each field, a field's group, its numeric or date range, and its group items. Each
 * command reads its record body in ReadCore and writes it back in WriteCore, with GetSize giving
 * the body length. CreateFactory lists the nested record types each command accepts, ending with
 * its End record. Initialize and Execute share builder state: the fields command creates
 * CurrentPivotCacheInfo.Fields, the field command creates CurrentPivotCacheField and later adds it
 * there, and the group commands fill that field's FieldGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.Xlsb;
using System.Diagnostics;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotCacheDefinitionFieldsCommand
	/// <summary>
	/// Container record for all fields of a pivot cache definition; its body is just the Int32
	/// field count.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionFieldsCommand : XlsbBeginCommand {
		public int Count { get; set; }

		/// <summary>
		/// Gives the current pivot cache a new, empty fields collection, which each nested field's
		/// Execute appends to.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.Fields = new PivotCacheFieldsCollection(contentBuilder.DocumentModel);
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		/// <summary>
		/// Only individual field records and the closing End record are accepted inside this
		/// container.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordTypes.BeginPivotCacheDefinitionField, typeof(XlsbBeginPivotCacheDefinitionFieldCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordTypes.EndPivotCacheDefinitionFields, typeof(XlsbEndCommand)));
			return factory;
		}
		/// <summary>
		/// The body is the single Int32 Count, so it is always 4 bytes.
		/// </summary>
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotCacheDefinitionFieldCommand (0xB7) = 183
	/// <summary>
	/// One pivot cache field: a flags word, fixed numeric members and the field name, then an
	/// optional caption, formula, member-property map and member-property name, each present only
	/// when its flag or count says so.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionFieldCommand : XlsbBeginCommand {
		/// <summary>
		/// Member-property index list; Execute copies it into the model field and then clears it,
		/// and ClearInstance clears it as well.
		/// </summary>
		public List<int> Rgisxtmp { get; set; } = new List<int>();

		public bool ServerField { get; set; }
		public bool UniqueList { get; set; }
		public bool SrcField { get; set; }
		/// <summary>
		/// Set from flag 0x08 on read and recomputed by CombineFlags on write; it decides whether
		/// Caption is read or written.
		/// </summary>
		bool CaptionFieldExist { get; set; }
		public bool MemberPropertyField { get; set; }
		public bool FormulaFieldExist { get; set; }
		bool MemberPropertyNameFieldExist { get; set; }
		public int FormatId { get; set; }
		public SqlDataType SqlType { get; set; }
		public int Hierarchy { get; set; }
		public int HierarchyLevel { get; set; }
		int RgisxtmpSize { get; set; }
		XLWideString FieldName { get; set; }
		XLWideString Caption { get; set; }
		public byte[] FormulaData { get; set; }
		public ParsedExpression Expression { get; set; }
		XLWideString MemberPropertyName { get; set; }

		public string GetFieldName() {
			return FieldName?.Value;
		}
		/// <summary>
		/// Creates the wide string on first use and afterwards updates its value in place; the
		/// caption and member-property setters below work the same way.
		/// </summary>
		public void SetFieldName(string value) {
			if (FieldName is null)
				FieldName = new XLWideString(value);
			else
				FieldName.Value = value;
		}
		public string GetCaption() {
			return Caption?.Value;
		}
		public void SetCaption(string value) {
			if (Caption is null)
				Caption = new XLWideString(value);
			else
				Caption.Value = value;
		}
		public string GetMemberPropertyName() {
			return MemberPropertyName?.Value;
		}
		public void SetMemberPropertyName(string value) {
			if (MemberPropertyName is null)
				MemberPropertyName = new XLWideString(value);
			else
				MemberPropertyName.Value = value;
		}
		/// <summary>
		/// Hands out this same instance for reuse, so the previous field's optional parts are
		/// cleared first; the flags are not reset here, but ParseFlags overwrites all of them on
		/// the next read.
		/// </summary>
		public override IXlsbCommand GetInstance() {
			ClearInstance();
			return this;
		}
		/// <summary>
		/// Body order: Int16 flags, Int32 format id, Int16 SQL type, Int32 hierarchy, Int32 level,
		/// Int32 map count and then the name, followed by the optional parts in the order below.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ParseFlags(reader.ReadInt16());
			FormatId = reader.ReadInt32();
			SqlType = (SqlDataType)reader.ReadInt16();
			Hierarchy = reader.ReadInt32();
			HierarchyLevel = reader.ReadInt32();
			RgisxtmpSize = reader.ReadInt32();
			FieldName = XLWideString.FromStream(reader);
			if (CaptionFieldExist)
				Caption = XLWideString.FromStream(reader);
			if (FormulaFieldExist)
				FormulaData = XlsbFormulaUtils.ReadFormula(reader);
			// When the map has entries, an Int32 prefix precedes them; WriteCore writes it as the
			// map's byte length and reading discards it. For example, a count of 3 gives a prefix
			// of 12 followed by three Int32 values.
			if (RgisxtmpSize > 0)
				reader.ReadInt32();
			for (int i = 0; i < RgisxtmpSize; i++)
				Rgisxtmp.Add(reader.ReadInt32());
			if (MemberPropertyNameFieldExist)
				MemberPropertyName = XLWideString.FromStream(reader);
		}
		/// <summary>
		/// Starts a new model field so that nested group and item commands can reach it through
		/// CurrentPivotCacheField. It uses SrcField and FormulaData, so ReadCore must have run
		/// first.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheField = new PivotCacheField(contentBuilder.DocumentModel);
			contentBuilder.CurrentPivotFieldIsOLAP = SrcField;
			// Formula bytes are turned into a parsed expression through the builder's RPN context;
			// an empty or absent formula leaves Expression unset.
			if (FormulaData != null && FormulaData.Length != 0)
				contentBuilder.CurrentPivotCacheField.Expression = contentBuilder.RPNContext.BinaryToExpression(FormulaData);
		}
		/// <summary>
		/// Bits 0x20 to 0x80 are not read; bit 0x100 marks a formula and bit 0x200 a
		/// member-property name.
		/// </summary>
		void ParseFlags(short flags) {
			ServerField = (flags & 0x01) != 0;
			UniqueList = (flags & 0x02) != 0;
			SrcField = (flags & 0x04) != 0;
			CaptionFieldExist = (flags & 0x08) != 0;
			MemberPropertyField = (flags & 0x10) != 0;
			FormulaFieldExist = (flags & 0x100) != 0;
			MemberPropertyNameFieldExist = (flags & 0x200) != 0;
		}
		protected override void WriteCore(BinaryWriter writer) {
			// CombineFlags must run before the optional parts below, because it recomputes
			// CaptionFieldExist and MemberPropertyNameFieldExist, which decide whether Caption and
			// MemberPropertyName are written.
			writer.Write(CombineFlags());
			writer.Write(FormatId);
			writer.Write((short)SqlType);
			writer.Write(Hierarchy);
			writer.Write(HierarchyLevel);
			// The stored count comes from the list itself, not from the value that was read.
			writer.Write(Rgisxtmp.Count);
			FieldName.Write(writer);
			if (CaptionFieldExist)
				Caption.Write(writer);
			// Formula bytes are written exactly as stored, with no extra length prefix added by
			// this method.
			if (FormulaData != null && FormulaData.Length != 0)
				writer.Write(FormulaData);
			if (Rgisxtmp.Count != 0)
				writer.Write(Rgisxtmp.Count * 4);
			foreach (int t in Rgisxtmp)
				writer.Write(t);

			if (MemberPropertyNameFieldExist)
				MemberPropertyName.Write(writer);
		}
		/// <summary>
		/// Copies the record into the current model field and adds that field to the pivot cache's
		/// fields.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// In debug builds, checks that a set formula flag comes with non-empty formula bytes.
			Debug.Assert((FormulaFieldExist && (FormulaData.Length > 0)) == FormulaFieldExist);
			PivotCacheField cacheField = contentBuilder.CurrentPivotCacheField;
			cacheField.Name = FieldName.Value;
			cacheField.Caption = Caption?.Value;
			cacheField.PropertyName = MemberPropertyName?.Value;
			cacheField.ServerField = ServerField;
			cacheField.DatabaseField = SrcField;
			// Bit 0x02 as read holds the inverse of the model's UniqueList, so the value is
			// negated here.
			cacheField.UniqueList = !UniqueList;
			// A negative format id means no number format is applied; otherwise the id is mapped
			// to the style sheet's number format index.
			if (FormatId >= 0)
				cacheField.SetNumberFormatIndexCore(contentBuilder.StyleSheet.GetNumberFormatIndex(FormatId));
			cacheField.SqlType = SqlType;
			cacheField.Hierarchy = Hierarchy;
			cacheField.HierarchyLevel = HierarchyLevel;
			cacheField.MemberPropertiesMap.AddRange(Rgisxtmp);
			cacheField.MemberPropertyField = MemberPropertyField;
			contentBuilder.CurrentPivotCacheInfo.Fields.Add(cacheField);
			// The map has already been copied into the model, so the list is emptied for the
			// reused instance.
			Rgisxtmp.Clear();
			return XlsbCommandReturnCode.None;
		}
		/// <summary>
		/// Builds the flags word from current state and sets 0x02 when UniqueList is false. The
		/// caption and member-property-name bits require non-empty text, so an empty string is
		/// written as an absent part.
		/// </summary>
		short CombineFlags() {
			short flags = 0;
			if (ServerField)
				flags |= 0x01;
			if (!UniqueList)
				flags |= 0x02;
			if (SrcField)
				flags |= 0x04;
			if (!String.IsNullOrEmpty(Caption?.Value)) {
				CaptionFieldExist = true;
				flags |= 0x8;
			} else
				CaptionFieldExist = false;
			if (MemberPropertyField)
				flags |= 0x10;
			if (FormulaData != null && FormulaData.Length != 0)
				flags |= 0x100;
			if (!String.IsNullOrEmpty(MemberPropertyName?.Value)) {
				MemberPropertyNameFieldExist = true;
				flags |= 0x200;
			} else
				MemberPropertyNameFieldExist = false;
			return flags;
		}
		/// <summary>
		/// Nested records allowed within one field: its group, shared items, future-record blocks,
		/// private member names and the field's End record.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.BeginPivotCacheDefinitionFieldGroup,
					typeof(XlsbBeginPivotCacheDefinitionFieldGroupCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.BeginPivotCacheDefinitionFieldSharedItems,
					typeof(XlsbBeginPivotCacheDefinitionFieldSharedItemsCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.FutureRecordType,
					typeof(XlsbFRTBeginCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.PivotCacheDefinitionPrivateMemberNames,
					typeof(XlsbPCDPNamesCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.EndPivotCacheDefinitionField,
					typeof(XlsbEndCommand)
				)
			);
			return factory;
		}

		/// <summary>
		/// Resets the optional parts to absent so that a reused instance carries no name, caption,
		/// formula or map from the last field.
		/// </summary>
		public void ClearInstance() {
			FormulaFieldExist = false;
			Rgisxtmp.Clear();
			FieldName = null;
			Caption = null;
			MemberPropertyName = null;
			FormulaData = null;
		}
		/// <summary>
		/// The fixed part is 20 bytes: 2 flags + 4 format id + 2 SQL type + 4 hierarchy + 4 level +
		/// 4 map count. The map adds its 4-byte prefix plus 4 bytes per entry, so 3 entries add 16.
		/// </summary>
		protected override int GetSize() {
			int size = 20;
			size += FieldName.Size;
			size += String.IsNullOrEmpty(Caption?.Value) ? 0 : Caption.Size;
			size += FormulaFieldExist ? FormulaData.Length : 0;
			size += Rgisxtmp.Count == 0 ? 0 : (sizeof(int) + Rgisxtmp.Count * sizeof(int));
			size += String.IsNullOrEmpty(MemberPropertyName?.Value) ? 0 : MemberPropertyName.Size;
			return size;
		}
	}
	#endregion
	#region XlsbBeginPivotCacheDefinitionFieldGroupCommand 0xDB = 219
	/// <summary>
	/// Field group header whose body is two Int32 values, Parent and Base, which Execute applies to
	/// the current field's FieldGroup.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionFieldGroupCommand : XlsbBeginCommand {
		/// <summary>
		/// Accepts range grouping, discrete properties, group items and the closing End record.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.BeginPivotCacheDefinitionGroupRange,
					typeof(XlsbBeginPCDGroupRangeCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.BeginPivotCacheDefinitionFieldGroupDiscretePr,
					typeof(XlsbBgeinPCDFGDiscreteCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.BeginPivotCacheDefinitionFieldGroupItems,
					typeof(XlsbBeginPCDFGItemsCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.EndPivotCacheDefinitionFieldGroup,
					typeof(XlsbEndCommand)
				)
			);
			return factory;
		}
		#region Properties
		public int Parent { get; set; }
		public int Base { get; set; }
		#endregion
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Parent = reader.ReadInt32();
			Base = reader.ReadInt32();
		}
		/// <summary>
		/// Relies on the field command's Initialize having created CurrentPivotCacheField.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotCacheFieldGroup group = contentBuilder.CurrentPivotCacheField.FieldGroup;
			group.SetParentCore(Parent);
			group.SetFieldBaseCore(Base);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Parent);
			writer.Write(Base);
		}
		protected override int GetSize() {
			return sizeof(int) * 2;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPCDGroupRangeCommand 0xDF = 223
	/// <summary>
	/// Range grouping for the current field: a group-by byte, a flags byte, then start, end and
	/// interval values as doubles.
	/// </summary>
	public class XlsbBeginPCDGroupRangeCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.EndPivotCacheDefinitionGroupRange,
					typeof(XlsbEndCommand)
				)
			);
			return factory;
		}

		#region Properties
		public PivotCacheGroupValuesBy GroupBy { get; set; }
		public bool AutoStart { get; set; }
		public bool AutoEnd { get; set; }
		public bool IsDates { get; set; }
		public double DateStart { get; set; }
		public double DateEnd { get; set; }
		public double GroupInterval { get; set; }
		#endregion
		/// <summary>
		/// Byte 0 means numeric ranges, and any other n becomes the enum value 1 &lt;&lt; (n - 1),
		/// so 5 gives 16. WriteCore maps the value back through the switch in GetGroupByValue.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			byte groupBy = reader.ReadByte();
			if (groupBy != 0)
				GroupBy = (PivotCacheGroupValuesBy)((int)1 << (groupBy - 1));
			else
				GroupBy = PivotCacheGroupValuesBy.NumericRanges;
			ParseFlags(reader.ReadByte());
			DateStart = reader.ReadDouble();
			DateEnd = reader.ReadDouble();
			GroupInterval = reader.ReadDouble();
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotCacheRangeGroupingProperties range = contentBuilder.CurrentPivotCacheField.FieldGroup.RangeGroupingProperties;
			range.AutoStart = AutoStart;
			range.AutoEnd = AutoEnd;
			range.GroupBy = GroupBy;
			range.StartValue = DateStart;
			range.EndValue = DateEnd;
			range.GroupInterval = GroupInterval;
			return XlsbCommandReturnCode.None;
		}
		/// <summary>
		/// Loads the command from model properties before writing; IsDates is not set here because
		/// CombineFlags derives bit 0x04 from GroupBy.
		/// </summary>
		public void ImportFromPivotCacheRangeGroupingProperties(PivotCacheRangeGroupingProperties properties) {
			AutoStart = properties.AutoStart;
			AutoEnd = properties.AutoEnd;
			GroupBy = properties.GroupBy;
			DateStart = properties.StartValue;
			DateEnd = properties.EndValue;
			GroupInterval = properties.GroupInterval;
		}
		void ParseFlags(byte flags) {
			AutoStart = (flags & 0x1) != 0;
			AutoEnd = (flags & 0x2) != 0;
			IsDates = (flags & 0x4) != 0;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(GetGroupByValue());
			writer.Write(CombineFlags());
			writer.Write(DateStart);
			writer.Write(DateEnd);
			writer.Write(GroupInterval);
		}
		/// <summary>
		/// Maps the enum to the stored byte 0 to 7; any other value throws.
		/// </summary>
		byte GetGroupByValue() {
			switch (GroupBy) {
				case PivotCacheGroupValuesBy.NumericRanges:
					return 0;
				case PivotCacheGroupValuesBy.Seconds:
					return 1;
				case PivotCacheGroupValuesBy.Minutes:
					return 2;
				case PivotCacheGroupValuesBy.Hours:
					return 3;
				case PivotCacheGroupValuesBy.Days:
					return 4;
				case PivotCacheGroupValuesBy.Months:
					return 5;
				case PivotCacheGroupValuesBy.Quarters:
					return 6;
				case PivotCacheGroupValuesBy.Years:
					return 7;
				default:
					throw new Exception("illegal enum value");
			}
		}
		byte CombineFlags() {
			byte flags = 0;
			if (AutoStart)
				flags |= 0x1;
			if (AutoEnd)
				flags |= 0x2;
			// The 0x04 bit is derived rather than stored: it is set whenever GroupBy is anything
			// other than numeric ranges.
			if (GroupBy != PivotCacheGroupValuesBy.NumericRanges)
				flags |= 0x04;
			return flags;
		}
		/// <summary>
		/// Two bytes plus three doubles: 2 + 24 = 26.
		/// </summary>
		protected override int GetSize() {
			return 2 * sizeof(byte) + 3 * sizeof(double);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPCDFGItemsCommand Field group items 0xDD - 221
	/// <summary>
	/// Header of a field group's item list; its body is an Int32 item count, and the nested records
	/// are the typed item values.
	/// </summary>
	public class XlsbBeginPCDFGItemsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.PivotCacheDefinitionItemRun,
					typeof(XlsbPivotCacheDefinitionItemRunCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.PivotCacheDefinitionSharedItemMissing,
					typeof(XlsbPivotCacheDefinitionSharedItemMissingCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.PivotCacheDefinitionSharedItemNumber,
					typeof(XlsbPivotCacheDefinitionSharedItemNumberCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.PivotCacheDefinitionSharedItemBoolean,
					typeof(XlsbPivotCacheDefinitionSharedItemBooleanCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.PivotCacheDefinitionSharedItemError,
					typeof(XlsbPivotCacheDefinitionSharedItemErrorCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.PivotCacheDefinitionSharedItemString,
					typeof(XlsbPivotCacheDefinitionSharedItemStringCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.PivotCacheDefinitionSharedItemDateTime,
					typeof(XlsbPivotCacheDefinitionSharedItemDateTimeCommand)
				)
			);
			factory.AddCommandInfo(
				new XlsCommandInfo(
					XlsbRecordTypes.EndPivotCacheDefinitionFieldGroupItems,
					typeof(XlsbEndCommand)
				)
			);
			return factory;
		}

		#region Properties
		public int Count { get; set; }
		#endregion
		#region ReadWrite
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
		}
		/// <summary>
		/// Points the builder's current shared-items collection at this field group's GroupItems.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.SetCurrentSharedItemsCollection(contentBuilder.CurrentPivotCacheField.FieldGroup.GroupItems);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		protected override int GetSize() {
			return sizeof(int);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		#endregion
	}
	#endregion
}
