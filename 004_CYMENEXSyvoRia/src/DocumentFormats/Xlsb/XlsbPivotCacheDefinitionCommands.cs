/*
 * Reads and writes the binary records of a pivot cache definition and its KPI list, and turns them
 * into an import-side pivot cache description. Each begin command's factory lists the child
 * records allowed after it, ending with its matching end record. The definition command fills an
 * ImportPivotCacheInfo in Initialize, stores it on the content builder, and in Execute asks it to
 * create and register the pivot cache. The KPI container puts a new collection on that shared
 * info, and each KPI record adds one entry to it, so the definition info must already be set when
 * they run. Write and size methods follow the read layout field by field, so the size reported for
 * a record matches the bytes written.
 */
using System;
using System.IO;
using System.Drawing;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbPivotCacheDefinitionInitialCommand
	/// <summary>
	/// Entry command for a pivot cache definition part: its factory accepts only the definition's
	/// begin record, and GetInstance hands back this same object.
	/// </summary>
	public class XlsbPivotCacheDefinitionInitialCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotCacheDef, typeof(XlsbBeginPivotCacheDefCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotCacheDefCommand
	/// <summary>
	/// Holds one pivot cache definition record: a fixed 21-byte head followed by optional strings,
	/// with the refreshed-by text replaced by 4 bytes when absent.
	/// </summary>
	public class XlsbBeginPivotCacheDefCommand : XlsbBeginCommand {
		/// <summary>
		/// Both string holders are reset in GetInstance, because the same object is reused and a
		/// record without these strings must not keep the last record's text.
		/// </summary>
		XLWideString refreshedBy = new XLWideString();
		XLNullableWideString relId = new XLNullableWideString();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.FrtBegin, typeof(XlsbFRTBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginMeasureGroupMaps, typeof(XlsbBeginMeasureGroupMapsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginMeasureGroups, typeof(XlsbBeginMeasureGroupsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotCacheDefTupleCache, typeof(XlsbBeginPivotCacheDefinitionTupleCacheCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotCacheDefDimensions, typeof(XlsbBeginPivotCacheDefinitionDimensionsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotCacheDefCalcMems, typeof(XlsbBeginPivotCacheDefinitionCalculatedMembersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotCacheDefKPIs, typeof(XlsbBeginPivotCacheDefinitionKPIsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotCacheDefSource, typeof(XlsbBeginPivotCacheDefinitionSourceCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotCacheDefFields, typeof(XlsbBeginPivotCacheDefinitionFieldsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPCDCalcItems, typeof(XlsbBeginPCDCalcItemsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotCacheHierarchies, typeof(XlsbBeginPivotCacheHierarchiesCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotCacheDef, typeof(XlsbEndCommand)));
			return factory;
		}
		#region PlainFields
		public byte RefreshedVersion { get; set; }
		public byte MinRefreshableVersion { get; set; }
		public byte CreatedVersion { get; set; }
		public bool SaveData { get; set; }
		public bool Invalid { get; set; }
		public bool RefreshOnLoad { get; set; }
		public bool OptimizeMemory { get; set; }
		public bool EnableRefresh { get; set; }
		public bool BackgroundQuery { get; set; }
		public bool UpgradeOnRefresh { get; set; }
		public bool SheetData { get; set; }
		public int MissingItemsLimit { get; set; }
		public double RefreshedDate { get; set; }
		public int RecordCount { get; set; }
		public bool SupportSubquery { get; set; }
		public bool SupportAdvancedDrill { get; set; }
		/// <summary>
		/// Replaces the holder only when the text changes, so setting the same value keeps the
		/// existing object.
		/// </summary>
		public string RefreshedBy {
			get { return refreshedBy.Value; }
			set {
				if (refreshedBy.Value != value) refreshedBy = new XLWideString(value);
			}
		}
		public string RelId {
			get { return relId.Value; }
			set {
				if (relId.Value != value) relId = new XLNullableWideString(value);
			}
		}
		public bool RefreshedByExist { get; set; }
		public bool RelationExist { get; set; }
		#endregion
		/// <summary>
		/// Reuses this object but clears the two strings, since ReadCore fills them only when their
		/// flags are set.
		/// </summary>
		public override IXlsbCommand GetInstance() {
			refreshedBy = new XLWideString();
			relId = new XLNullableWideString();
			return this;
		}
		/// <summary>
		/// Layout: three version bytes, a flag byte, an int32 missing-items limit, a double date
		/// serial, a second flag byte, an int32 record count, then the optional strings.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			RefreshedVersion = reader.ReadByte();
			MinRefreshableVersion = reader.ReadByte();
			CreatedVersion = reader.ReadByte();
			// Bits 0 to 6 map to the options below; bit 7 of this byte is not read here, while
			// GetFlags writes SheetData into it.
			byte flags = reader.ReadByte();
			SaveData = (flags & (1 << 0)) > 0;
			Invalid = (flags & (1 << 1)) > 0;
			RefreshOnLoad = (flags & (1 << 2)) > 0;
			OptimizeMemory = (flags & (1 << 3)) > 0;
			EnableRefresh = (flags & (1 << 4)) > 0;
			BackgroundQuery = (flags & (1 << 5)) > 0;
			UpgradeOnRefresh = (flags & (1 << 6)) > 0;
			MissingItemsLimit = reader.ReadInt32();
			RefreshedDate = reader.ReadDouble();
			// Second flag byte: bit 0 says a refreshed-by string follows, bit 1 a relation id,
			// bits 2 and 3 are feature options.
			flags = reader.ReadByte();
			RefreshedByExist = (flags & (1 << 0)) > 0;
			RelationExist = (flags & (1 << 1)) > 0;
			SupportSubquery = (flags & (1 << 2)) > 0;
			SupportAdvancedDrill = (flags & (1 << 3)) > 0;
			RecordCount = reader.ReadInt32();
			// The strings come in this order, refreshed-by first, only when their flags are set.
			if (RefreshedByExist) refreshedBy = XLWideString.FromStream(reader);
			if (RelationExist) relId = XLNullableWideString.FromStream(reader);
			// With no refreshed-by string the record still holds 4 bytes in its place; they are
			// skipped after any relation id, matching the order WriteCore uses.
			if (!RefreshedByExist) reader.Seek(4, SeekOrigin.Current);
		}
		/// <summary>
		/// Copies the read values into a new ImportPivotCacheInfo with an empty calculated-items
		/// collection; RecordCount, SheetData and RelId are not copied here.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			ImportPivotCacheInfo info = new ImportPivotCacheInfo();
			info.CalculatedItems = new PivotCacheCalculatedItemCollection(contentBuilder.DocumentModel);
			info.RefreshedVersion = RefreshedVersion;
			info.MinRefreshableVersion = MinRefreshableVersion;
			info.CreatedVersion = CreatedVersion;
			info.SaveData = SaveData;
			info.Invalid = Invalid;
			info.RefreshOnLoad = RefreshOnLoad;
			info.OptimizeMemory = OptimizeMemory;
			info.EnableRefresh = EnableRefresh;
			info.BackgroundQuery = BackgroundQuery;
			info.UpgradeOnRefresh = UpgradeOnRefresh;
			info.MissingItemsLimit = MissingItemsLimit;
			// A serial the date system accepts becomes a real date; an out-of-range serial is
			// clamped to DateTime.MaxValue when positive and DateTime.MinValue otherwise, e.g. a
			// negative invalid serial yields MinValue.
			DateSystem ds = contentBuilder.DocumentModel.DataContext.DateSystem;
			if(!WorkbookDataContext.IsErrorDateTimeSerial(RefreshedDate, ds))
				info.RefreshedDate = contentBuilder.DocumentModel.DataContext.FromDateTimeSerial(RefreshedDate);
			else if(RefreshedDate > 0)
				info.RefreshedDate = DateTime.MaxValue;
			else
				info.RefreshedDate = DateTime.MinValue;
			info.SupportSubquery = SupportSubquery;
			info.SupportAdvancedDrill = SupportAdvancedDrill;
			// RefreshedBy is set on the info only when the record carried it, so the info keeps
			// its default otherwise.
			if(RefreshedByExist)
				info.RefreshedBy = RefreshedBy;
			// Later commands, including the KPI commands here, read and fill this shared info.
			contentBuilder.CurrentPivotCacheInfo = info;
		}
		/// <summary>
		/// Relies on Initialize having set CurrentPivotCacheInfo; the cache is built from whatever
		/// the info holds at this point.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.CreateAndRegisterPivotCache(contentBuilder.Importer);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(RefreshedVersion);
			writer.Write(MinRefreshableVersion);
			writer.Write(CreatedVersion);
			// Writes all eight option bits, SheetData included in bit 7.
			writer.Write(GetFlags());
			writer.Write(MissingItemsLimit);
			writer.Write(RefreshedDate);
			// Rebuilds the second flag byte from the four booleans; e.g. a relation id plus
			// SupportSubquery gives 2 | 4 = 6.
			byte flags = 0;
			if(RefreshedByExist)
				flags |= 1;
			if(RelationExist)
				flags |= 2;
			if(SupportSubquery)
				flags |= 4;
			if(SupportAdvancedDrill)
				flags |= 8;
			writer.Write(flags);
			writer.Write(RecordCount);
			if(RefreshedByExist)
				refreshedBy.Write(writer);
			if(RelationExist)
				relId.Write(writer);
			// Writes an int32 zero as the 4-byte filler in place of the missing refreshed-by
			// string, after any relation id.
			if(!RefreshedByExist)
				writer.Write(0);
		}
		/// <summary>
		/// Packs the options into one byte by bit position; e.g. SaveData and EnableRefresh only
		/// give 1 | 16 = 17.
		/// </summary>
		byte GetFlags() {
			byte flags = 0;
			if(SaveData)
				flags |= 1;
			if(Invalid)
				flags |= (1 << 1);
			if(RefreshOnLoad)
				flags |= (1 << 2);
			if(OptimizeMemory)
				flags |= (1 << 3);
			if(EnableRefresh)
				flags |= (1 << 4);
			if(BackgroundQuery)
				flags |= (1 << 5);
			if(UpgradeOnRefresh)
				flags |= (1 << 6);
			if(SheetData)
				flags |= (1 << 7);
			return flags;
		}
		/// <summary>
		/// Fixed part is 21 bytes (3 versions + 1 flags + 4 limit + 8 date + 1 flags + 4 count);
		/// with no refreshed-by and no relation id the total is 21 + 4 = 25.
		/// </summary>
		protected override int GetSize() {
			int dynamicSize = 0;
			if(RefreshedByExist)
				dynamicSize += refreshedBy.Size;
			else
				dynamicSize += 4;
			if(RelationExist)
				dynamicSize += relId.Size;
			return 21 + dynamicSize;
		}
	}
	#endregion
	#region XlsbBeginPivotCacheDefinitionKPIsCommand
	/// <summary>
	/// Container for the KPI list: its factory allows only KPI records and the closing record.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionKPIsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.BeginPivotCacheDefKPI, typeof(XlsbBeginPivotCacheDefinitionKPICommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotCacheDefKPIs, typeof(XlsbEndCommand)));
			return factory;
		}
		/// <summary>
		/// Count of KPI records as stored; it is written back but not used to size the collection.
		/// </summary>
		public int Count { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
		}
		/// <summary>
		/// Puts a new, empty KPI collection on the current cache info, replacing any earlier one;
		/// CurrentPivotCacheInfo must already be set by the definition command.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.Kpis = new PivotCacheKpiCollection();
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
	#endregion
	#region XlsbBeginPivotCacheDefinitionKPICommand
	/// <summary>
	/// One KPI record: a flag byte, then required name, caption and value name, with eight optional
	/// strings whose presence is given by the flag bits.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionKPICommand : XlsbBeginCommand {
		/// <summary>
		/// These holders are readonly and reused; the properties change their values in place.
		/// </summary>
		readonly XLWideString name = new XLWideString();
		readonly XLWideString caption = new XLWideString();
		readonly XLWideString dispFolder = new XLWideString();
		readonly XLWideString measGroup = new XLWideString();
		readonly XLWideString parent = new XLWideString();
		readonly XLWideString valueUniqueName = new XLWideString();
		readonly XLWideString goal = new XLWideString();
		readonly XLWideString status = new XLWideString();
		readonly XLWideString trend = new XLWideString();
		readonly XLWideString weight = new XLWideString();
		readonly XLWideString timeMemberUniqueName = new XLWideString();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypes.Binary.EndPivotCacheDefKPI, typeof(XlsbEndCommand)));
			return factory;
		}
		#region PlainFields
		public string Name {
			get { return name.Value; }
			set { name.Value = value; }
		}
		public string Caption {
			get { return caption.Value; }
			set { caption.Value = value; }
		}
		public string DispFolder {
			get { return dispFolder.Value; }
			set { dispFolder.Value = value; }
		}
		public string MeasureGroupName {
			get { return measGroup.Value; }
			set { measGroup.Value = value; }
		}
		public string Parent {
			get { return parent.Value; }
			set { parent.Value = value; }
		}
		public string ValueUniqueName {
			get { return valueUniqueName.Value; }
			set { valueUniqueName.Value = value; }
		}
		public string Goal {
			get { return goal.Value; }
			set { goal.Value = value; }
		}
		public string Status {
			get { return status.Value; }
			set { status.Value = value; }
		}
		public string Trend {
			get { return trend.Value; }
			set { trend.Value = value; }
		}
		public string Weight {
			get { return weight.Value; }
			set { weight.Value = value; }
		}
		public string TimeMemberUniqueName {
			get { return timeMemberUniqueName.Value; }
			set { timeMemberUniqueName.Value = value; }
		}
		/// <summary>
		/// Presence is judged by string length, so an empty optional string counts as absent both
		/// when writing and in Execute, even if its flag bit was set when read.
		/// </summary>
		bool DispFolderExist { get { return dispFolder.Length != 0; } }
		bool MeasGroupExist { get { return measGroup.Length != 0; } }
		bool ParentExist { get { return parent.Length != 0; } }
		bool GoalExist { get { return goal.Length != 0; } }
		bool StatusExist { get { return status.Length != 0; } }
		bool TrendExist { get { return trend.Length != 0; } }
		bool WeightExist { get { return weight.Length != 0; } }
		bool TimeMemberUniqueNameExist { get { return timeMemberUniqueName.Length != 0; } }
		#endregion
		public override IXlsbCommand GetInstance() {
			return this;
		}
		/// <summary>
		/// Field order is fixed: name, caption, optional display folder, measure group and parent
		/// (bits 0 to 2), value name, then optional goal, status, trend, weight and time member
		/// (bits 3 to 7).
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The object is reused across records, so every string is cleared first; an optional
			// string missing from this record would otherwise keep the previous KPI's text.
			Reset();
			byte flags = reader.ReadByte();
			name.Read(reader);
			caption.Read(reader);
			if((flags & (1 << 0)) != 0)
				dispFolder.Read(reader);
			if((flags & (1 << 1)) != 0)
				measGroup.Read(reader);
			if((flags & (1 << 2)) != 0)
				parent.Read(reader);
			valueUniqueName.Read(reader);
			if((flags & (1 << 3)) != 0)
				goal.Read(reader);
			if((flags & (1 << 4)) != 0)
				status.Read(reader);
			if((flags & (1 << 5)) != 0)
				trend.Read(reader);
			if((flags & (1 << 6)) != 0)
				weight.Read(reader);
			if((flags & (1 << 7)) != 0)
				timeMemberUniqueName.Read(reader);
		}
		/// <summary>
		/// Builds one PivotCacheKpi and adds it to the collection created by the KPI container's
		/// Initialize; the stored name becomes the KPI's unique name.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotCacheKpi kpi = new PivotCacheKpi();
			kpi.UniqueName = Name;
			kpi.Caption = Caption;
			// Optional members are assigned only when non-empty, so the KPI keeps its own defaults
			// for the rest.
			if(DispFolderExist)
				kpi.DisplayFolder = DispFolder;
			if(MeasGroupExist)
				kpi.MeasureGroupName = MeasureGroupName;
			if(ParentExist)
				kpi.Parent = Parent;
			kpi.ValueUniqueName = ValueUniqueName;
			if(GoalExist)
				kpi.GoalUniqueName = Goal;
			if(StatusExist)
				kpi.StatusUniqueName = Status;
			if(TrendExist)
				kpi.TrendUniqueName = Trend;
			if(WeightExist)
				kpi.WeightUniqueName = Weight;
			if(TimeMemberUniqueNameExist)
				kpi.TimeMemberUniqueName = TimeMemberUniqueName;
			contentBuilder.CurrentPivotCacheInfo.Kpis.Add(kpi);
			return XlsbCommandReturnCode.None;
		}
		/// <summary>
		/// Clears every string so the presence checks all report false until ReadCore reads a
		/// string.
		/// </summary>
		void Reset() {
			Name = "";
			Caption = "";
			DispFolder = "";
			MeasureGroupName = "";
			Parent = "";
			ValueUniqueName = "";
			Goal = "";
			Status = "";
			Trend = "";
			Weight = "";
			TimeMemberUniqueName = "";
		}
		/// <summary>
		/// Flags are computed from the current string lengths, so the flag byte and the strings
		/// written after it always agree.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(GetExistFlags());
			name.Write(writer);
			caption.Write(writer);
			if(DispFolderExist)
				dispFolder.Write(writer);
			if(MeasGroupExist)
				measGroup.Write(writer);
			if(ParentExist)
				parent.Write(writer);
			valueUniqueName.Write(writer);
			if(GoalExist)
				goal.Write(writer);
			if(StatusExist)
				status.Write(writer);
			if(TrendExist)
				trend.Write(writer);
			if(WeightExist)
				weight.Write(writer);
			if(TimeMemberUniqueNameExist)
				timeMemberUniqueName.Write(writer);
		}
		/// <summary>
		/// Sets one bit per non-empty optional string; e.g. only a goal and a weight give 8 | 64 =
		/// 72.
		/// </summary>
		byte GetExistFlags() {
			byte flags = 0;
			if(DispFolderExist)
				flags |= (1 << 0);
			if(MeasGroupExist)
				flags |= (1 << 1);
			if(ParentExist)
				flags |= (1 << 2);
			if(GoalExist)
				flags |= (1 << 3);
			if(StatusExist)
				flags |= (1 << 4);
			if(TrendExist)
				flags |= (1 << 5);
			if(WeightExist)
				flags |= (1 << 6);
			if(TimeMemberUniqueNameExist)
				flags |= (1 << 7);
			return flags;
		}
		/// <summary>
		/// Starts at 1 for the flag byte, then adds each written string's size; with no optional
		/// strings it is 1 plus the sizes of name, caption and value name.
		/// </summary>
		protected override int GetSize() {
			int dynamicSize = 1;
			dynamicSize += name.Size;
			dynamicSize += caption.Size;
			if(DispFolderExist)
				dynamicSize += dispFolder.Size;
			if(MeasGroupExist)
				dynamicSize += measGroup.Size;
			if(ParentExist)
				dynamicSize += parent.Size;
			dynamicSize += valueUniqueName.Size;
			if(GoalExist)
				dynamicSize += goal.Size;
			if(StatusExist)
				dynamicSize += status.Size;
			if(TrendExist)
				dynamicSize += trend.Size;
			if(WeightExist)
				dynamicSize += weight.Size;
			if(TimeMemberUniqueNameExist)
				dynamicSize += timeMemberUniqueName.Size;
			return dynamicSize;
		}
	}
	#endregion
}
