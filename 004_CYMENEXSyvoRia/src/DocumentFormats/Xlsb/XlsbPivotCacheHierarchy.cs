/*
 * Reads, writes and sizes the binary records for one pivot cache hierarchy and the records nested
 * under it: the fields it uses, its grouping levels, the groups in each level and the members of
 * each group. Each command's CreateFactory lists which record numbers may appear inside it, so
 * reading goes down from hierarchy to levels to groups to members. On import, Initialize attaches
 * each piece to the model through the content builder. The hierarchy command makes its hierarchy
 * current, and the nested commands append to that hierarchy, to its last grouping level and to
 * that level's last group, so records must arrive in that nesting order. For export, SetProperties
 * copies a model hierarchy into the hierarchy command before WriteCore, and GetSize must match the
 * bytes WriteCore emits.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotCacheHierarchyCommand
	/// <summary>
	/// Holds one hierarchy record: a 16-bit flag block, three 32-bit integers, a byte saying which
	/// optional strings follow, a 16-bit member value type, then the unique name, the caption and
	/// up to six optional strings in a fixed order.
	/// </summary>
	public class XlsbBeginPivotCacheHierarchyCommand : XlsbBeginCommand {

		#region Fields
		/// <summary>
		/// Backing strings for the properties below; ReadCore and SetProperties fill them through
		/// the property setters, and GetSize sums their Size.
		/// </summary>
		readonly XLWideString uniqueName = new XLWideString(null);
		readonly XLWideString caption = new XLWideString(null);
		readonly XLNullableWideString dimensionUniqueName = new XLNullableWideString();
		readonly XLNullableWideString defaultMemberUniqueName = new XLNullableWideString();
		readonly XLNullableWideString allUniqueName = new XLNullableWideString();
		readonly XLNullableWideString allDisplayName = new XLNullableWideString();
		readonly XLNullableWideString displayFolder = new XLNullableWideString();
		readonly XLNullableWideString measureGroupName = new XLNullableWideString();
		/// <summary>
		/// Presence flags for the six optional strings, taken from the mask byte by ReadCore or
		/// from non-null values by SetProperties; Initialize, WriteCore and GetSize all consult
		/// them, so the mask and the string list stay in step.
		/// </summary>
		bool loadDimUnique;
		bool loadDefaultUnq;
		bool loadAllUnq;
		bool loadAllDisp;
		bool loadDispFld;
		bool loadMeasGrp;
		/// <summary>
		/// Set by ApplyFlags from bit 7 or by SetProperties; ReadCore does not set it, so
		/// Initialize has to run ApplyFlags before testing it.
		/// </summary>
		bool attributeMemberValueTypeKnown;
		#endregion
		/// <summary>
		/// Record numbers 35, 199 and 435 may appear inside this record and are handled by the
		/// listed commands; 198 closes it.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(35, typeof(XlsbFRTBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(199, typeof(XlsbBeginPivotCacheFieldsUsageCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(435, typeof(XlsbBeginPivotCacheGroupingLevelsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(198, typeof(XlsbEndCommand)));
			return factory;
		}

		#region Properties

		public BitwiseContainer Flags { get; set; }

		public int ParentSet { get; set; }

		public int LevelsCount { get; set; }

		public int KpiIconSet { get; set; }

		public short MemberValueDataType { get; set; }

		public string UniqueName {
			get { return uniqueName?.Value; }
			set { uniqueName.Value = value; }
		}

		public string Caption {
			get { return caption?.Value; }
			set { caption.Value = value; }
		}

		public string DimensionUniqueName {
			get { return dimensionUniqueName?.Value; }
			set { dimensionUniqueName.Value = value; }
		}

		public string DefaultMemberUniqueName {
			get { return defaultMemberUniqueName?.Value; }
			set { defaultMemberUniqueName.Value = value; }
		}

		public string AllUniqueName {
			get { return allUniqueName?.Value; }
			set { allUniqueName.Value = value; }
		}

		public string AllDisplayName {
			get { return allDisplayName?.Value; }
			set { allDisplayName.Value = value; }
		}

		public string DisplayFolder {
			get { return displayFolder?.Value; }
			set { displayFolder.Value = value; }
		}

		public string MeasureGroupName {
			get { return measureGroupName?.Value; }
			set { measureGroupName.Value = value; }
		}
		#endregion

		/// <summary>
		/// Fixed part read here: 2 flag bytes + 4 levels count + 4 parent set + 4 KPI icon set + 1
		/// mask byte + 2 member value type = 17 bytes, the header length GetSize uses; the strings
		/// follow.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			const int flagsBitCount = 16;
			const int flagsByteCount = 2;
			// The 2 raw bytes back a 16-bit container whose bits ApplyFlags reads later during
			// Initialize.
			Flags = new BitwiseContainer(flagsBitCount) { Container = reader.ReadBytes(flagsByteCount) };
			LevelsCount = reader.ReadInt32();
			ParentSet = reader.ReadInt32();
			KpiIconSet = reader.ReadInt32();

			const byte loadDimensionUniqueNameMask = 0x01;
			const byte loadDefaultMemberUniqueNameMask = 0x02;
			const byte loadAllUniqueNameMask = 0x04;
			const byte loadAllDisplayNameMask = 0x08;
			const byte loadDisplayFolderUniqueNameMask = 0x10;
			const byte loadMeasureGroupNameMask = 0x20;

			// Each of the low six bits tells whether one optional string follows; higher bits are
			// ignored. Example: 0x05 means the dimension unique name and then the all unique name
			// are present, and nothing else.
			byte mask = reader.ReadByte();
			loadDimUnique = (mask & loadDimensionUniqueNameMask) > 0;
			loadDefaultUnq = (mask & loadDefaultMemberUniqueNameMask) > 0;
			loadAllUnq = (mask & loadAllUniqueNameMask) > 0;
			loadAllDisp = (mask & loadAllDisplayNameMask) > 0;
			loadDispFld = (mask & loadDisplayFolderUniqueNameMask) > 0;
			loadMeasGrp = (mask & loadMeasureGroupNameMask) > 0;

			MemberValueDataType = reader.ReadInt16();

			// One scratch string is reused for every read, and each property setter assigns its
			// current Value to that property's own field.
			XLWideString value = new XLWideString();

			// The unique name and caption are always present; each optional string follows only
			// when its mask bit is set, in the same order as the mask bits.
			value.Read(reader);
			UniqueName = value.Value;

			value.Read(reader);
			Caption = value.Value;

			if (loadDimUnique) {
				value.Read(reader);
				DimensionUniqueName = value.Value;
			}

			if (loadDefaultUnq) {
				value.Read(reader);
				DefaultMemberUniqueName = value.Value;
			}

			if (loadAllUnq) {
				value.Read(reader);
				AllUniqueName = value.Value;
			}

			if (loadAllDisp) {
				value.Read(reader);
				AllDisplayName = value.Value;
			}

			if (loadDispFld) {
				value.Read(reader);
				DisplayFolder = value.Value;
			}

			if (loadMeasGrp) {
				value.Read(reader);
				MeasureGroupName = value.Value;
			}
		}

		/// <summary>
		/// Creates the model hierarchy, adds it to the current pivot cache and makes it the current
		/// hierarchy, so fields-usage, grouping-level, group and member records that follow attach
		/// to it.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotCacheHierarchy hierarchy = new PivotCacheHierarchy();
			contentBuilder.CurrentPivotCacheInfo.CacheHierarchies.Add(hierarchy);
			contentBuilder.CurrentPivotCacheHierarchy = hierarchy;

			// Must run first: it sets hierarchy.IsSet, tested for ParentSet below, and
			// attributeMemberValueTypeKnown, tested for the member value type.
			ApplyFlags(hierarchy);

			hierarchy.Count = LevelsCount;
			// ParentSet is applied only to set hierarchies; otherwise the model's value is left
			// untouched.
			if (hierarchy.IsSet)
				hierarchy.ParentSet = ParentSet;
			hierarchy.KpiIconSet = KpiIconSet;

			if (attributeMemberValueTypeKnown)
				hierarchy.MemberValueDataType = MemberValueDataType;

			hierarchy.UniqueName = UniqueName;
			// A null or empty unique name makes the importer reject the file.
			if (string.IsNullOrEmpty(hierarchy.UniqueName))
				contentBuilder.Importer.ThrowInvalidFile("PivotCacheHierarchy has no uniqueName.");

			hierarchy.Caption = Caption;

			// Optional strings are assigned only when present in the record, so absent ones leave
			// the model's values untouched instead of overwriting them with null.
			if (loadDimUnique)
				hierarchy.DimensionUniqueName = DimensionUniqueName;
			if (loadDefaultUnq)
				hierarchy.DefaultMemberUniqueName = DefaultMemberUniqueName;
			if (loadAllUnq)
				hierarchy.AllUniqueName = AllUniqueName;
			if (loadAllDisp)
				hierarchy.AllCaption = AllDisplayName;
			if (loadDispFld)
				hierarchy.DisplayFolder = DisplayFolder;
			if (loadMeasGrp)
				hierarchy.MeasureGroupName = MeasureGroupName;
		}

		/// <summary>
		/// Maps bits 0 to 12 of the flag block onto the hierarchy. Bits 8 and 10 are presence bits:
		/// only when one is set is the neighbouring value bit (9 or 11) copied, so with bit 8 clear
		/// Unbalanced is not assigned at all. Bits 13 to 15 are not read.
		/// </summary>
		void ApplyFlags(PivotCacheHierarchy hierarchy) {
			const int isMeasure = 0;
			hierarchy.IsMeasure = Flags.GetBoolValue(isMeasure);

			const int isSet = 1;
			hierarchy.IsSet = Flags.GetBoolValue(isSet);

			const int attribute = 2;
			hierarchy.Attribute = Flags.GetBoolValue(attribute);

			const int measures = 3;
			hierarchy.Measures = Flags.GetBoolValue(measures);

			const int oneField = 4;
			hierarchy.OneField = Flags.GetBoolValue(oneField);

			const int time = 5;
			hierarchy.Time = Flags.GetBoolValue(time);

			const int keyAttribute = 6;
			hierarchy.IsKeyAttribute = Flags.GetBoolValue(keyAttribute);

			const int attributeMemberValueTypeKnownFlag = 7;
			attributeMemberValueTypeKnown = Flags.GetBoolValue(attributeMemberValueTypeKnownFlag);

			const int unbalanced = 8;
			if (Flags.GetBoolValue(unbalanced)) {
				const int unbalancedValue = 9;
				hierarchy.Unbalanced = Flags.GetBoolValue(unbalancedValue);
			}

			const int unbalancedGroup = 10;
			if (Flags.GetBoolValue(unbalancedGroup)) {
				const int unbalancedGroupValue = 11;
				hierarchy.UnbalancedGroup = Flags.GetBoolValue(unbalancedGroupValue);
			}

			const int hidden = 12;
			hierarchy.Hidden = Flags.GetBoolValue(hidden);
		}

		/// <summary>
		/// Writes the same layout ReadCore reads; the mask byte is rebuilt from the load flags, so
		/// it always matches the strings written after it.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			const int flagsByteCount = 2;
			// Flags must hold two bytes, as ReadCore and SetProperties produce; any other length
			// would shift every later field.
			Debug.Assert(Flags.Container.Length == flagsByteCount);
			writer.Write(Flags.Container);
			writer.Write(LevelsCount);
			writer.Write(ParentSet);
			writer.Write(KpiIconSet);
			const byte loadDimensionUniqueNameMask = 0x01;
			const byte loadDefaultMemberUniqueNameMask = 0x02;
			const byte loadAllUniqueNameMask = 0x04;
			const byte loadAllDisplayNameMask = 0x08;
			const byte loadDisplayFolderUniqueNameMask = 0x10;
			const byte loadMeasureGroupNameMask = 0x20;
			byte mask = 0;
			if (loadDimUnique)
				mask |= loadDimensionUniqueNameMask;
			if (loadDefaultUnq)
				mask |= loadDefaultMemberUniqueNameMask;
			if (loadAllUnq)
				mask |= loadAllUniqueNameMask;
			if (loadAllDisp)
				mask |= loadAllDisplayNameMask;
			if (loadDispFld)
				mask |= loadDisplayFolderUniqueNameMask;
			if (loadMeasGrp)
				mask |= loadMeasureGroupNameMask;
			writer.Write(mask);

			// When the type is unknown a zero fills its slot, so the fixed part stays 17 bytes.
			if (attributeMemberValueTypeKnown)
				writer.Write(MemberValueDataType);
			else
				writer.Write((short)0);

			// A single scratch string carries each value to the writer in turn.
			XLWideString clone = new XLWideString();

			clone.Value = UniqueName;
			clone.Write(writer);

			clone.Value = Caption;
			clone.Write(writer);

			if (loadDimUnique) {
				clone.Value = DimensionUniqueName;
				clone.Write(writer);
			}

			if (loadDefaultUnq) {
				clone.Value = DefaultMemberUniqueName;
				clone.Write(writer);
			}

			if (loadAllUnq) {
				clone.Value = AllUniqueName;
				clone.Write(writer);
			}

			if (loadAllDisp) {
				clone.Value = AllDisplayName;
				clone.Write(writer);
			}

			if (loadDispFld) {
				clone.Value = DisplayFolder;
				clone.Write(writer);
			}

			if (loadMeasGrp) {
				clone.Value = MeasureGroupName;
				clone.Write(writer);
			}
		}

		/// <summary>
		/// Fills the command from a model hierarchy before writing. The flags are set bit by bit to
		/// mirror ApplyFlags, and each nullable boolean becomes a presence bit plus a value bit.
		/// Example: Unbalanced null clears bits 8 and 9, while Unbalanced false sets bit 8 and
		/// clears bit 9.
		/// </summary>
		public void SetProperties(PivotCacheHierarchy hierarchy) {
			const int flagsBitCount = 16;
			Flags = new BitwiseContainer(flagsBitCount);

			const int isMeasureFlag = 0;
			Flags.SetBoolValue(isMeasureFlag, hierarchy.IsMeasure);

			const int isSetFlag = 1;
			Flags.SetBoolValue(isSetFlag, hierarchy.IsSet);

			const int attributeFlag = 2;
			Flags.SetBoolValue(attributeFlag, hierarchy.Attribute);

			const int measuresFlag = 3;
			Flags.SetBoolValue(measuresFlag, hierarchy.Measures);

			const int oneFieldFlag = 4;
			Flags.SetBoolValue(oneFieldFlag, hierarchy.OneField);

			const int timeFlag = 5;
			Flags.SetBoolValue(timeFlag, hierarchy.Time);

			const int keyAttributeFlag = 6;
			Flags.SetBoolValue(keyAttributeFlag, hierarchy.IsKeyAttribute);

			// A model member value data type of -1 means unknown: bit 7 stays clear and WriteCore
			// writes 0 in place of the value.
			attributeMemberValueTypeKnown = hierarchy.MemberValueDataType != -1;
			const int attributeMemberValueTypeIsKnownFlag = 7;
			Flags.SetBoolValue(attributeMemberValueTypeIsKnownFlag, attributeMemberValueTypeKnown);

			const int unbalancedFlag = 8;
			Flags.SetBoolValue(unbalancedFlag, hierarchy.Unbalanced.HasValue);

			const int unbalancedValueFlag = 9;
			Flags.SetBoolValue(unbalancedValueFlag, hierarchy.Unbalanced.GetValueOrDefault());

			const int unbalancedGroupFlag = 10;
			Flags.SetBoolValue(unbalancedGroupFlag, hierarchy.UnbalancedGroup.HasValue);

			const int unbalancedGroupValueFlag = 11;
			Flags.SetBoolValue(unbalancedGroupValueFlag, hierarchy.UnbalancedGroup.GetValueOrDefault());

			const int hiddenFlag = 12;
			Flags.SetBoolValue(hiddenFlag, hierarchy.Hidden);

			UniqueName = hierarchy.UniqueName;
			Caption = hierarchy.Caption;
			DefaultMemberUniqueName = hierarchy.DefaultMemberUniqueName;
			AllUniqueName = hierarchy.AllUniqueName;
			AllDisplayName = hierarchy.AllCaption;
			DimensionUniqueName = hierarchy.DimensionUniqueName;
			DisplayFolder = hierarchy.DisplayFolder;
			MeasureGroupName = hierarchy.MeasureGroupName;

			LevelsCount = hierarchy.Count;
			MemberValueDataType = (short)hierarchy.MemberValueDataType;
			KpiIconSet = hierarchy.KpiIconSet;
			ParentSet = hierarchy.ParentSet;


			// Presence is decided by null alone, so an empty string is still written and counted
			// by GetSize.
			loadDimUnique = DimensionUniqueName != null;
			loadDefaultUnq = DefaultMemberUniqueName != null;
			loadAllUnq = AllUniqueName != null;
			loadAllDisp = AllDisplayName != null;
			loadDispFld = DisplayFolder != null;
			loadMeasGrp = MeasureGroupName != null;
		}

		/// <summary>
		/// 17 bytes of fixed part (see ReadCore) plus the two required strings and each optional
		/// string whose load flag is set, which is exactly what WriteCore writes.
		/// </summary>
		protected override int GetSize() {
			const int headerLength = 17;
			int result = headerLength + caption.Size + uniqueName.Size;
			if (loadDimUnique)
				result += dimensionUniqueName.Size;
			if (loadDefaultUnq)
				result += defaultMemberUniqueName.Size;
			if (loadAllUnq)
				result += allUniqueName.Size;
			if (loadAllDisp)
				result += allDisplayName.Size;
			if (loadDispFld)
				result += displayFolder.Size;
			if (loadMeasGrp)
				result += measureGroupName.Size;
			return result;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}

	}
	#endregion

	#region XlsbBeginPivotCacheFieldsUsageCommand
	/// <summary>
	/// Lists the cache field indexes used by the current hierarchy: a 32-bit count followed by that
	/// many 32-bit integers.
	/// </summary>
	public class XlsbBeginPivotCacheFieldsUsageCommand : XlsbBeginCommand {

		#region Properties
		public List<int> CacheFields { get; set; } = new List<int>();
		#endregion

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(200, typeof(XlsbEndCommand)));
			return factory;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Cleared first because GetInstance returns this same object, so indexes from an
			// earlier record would otherwise pile up.
			CacheFields.Clear();
			// A zero or negative count reads no indexes.
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				CacheFields.Add(reader.ReadInt32());
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// Appends to the hierarchy made current by the enclosing hierarchy record, after any
			// entries it already has.
			contentBuilder.CurrentPivotCacheHierarchy.FieldsUsage.AddRange(CacheFields);
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(CacheFields.Count);
			foreach (int cacheField in CacheFields)
				writer.Write(cacheField);
		}

		/// <summary>
		/// Example: three fields give 4 + 3 × 4 = 16 bytes, matching WriteCore.
		/// </summary>
		protected override int GetSize() {
			const int headerLength = 4;
			const int arrayElementLength = 4;
			return headerLength + (arrayElementLength * CacheFields.Count);
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion


	#region XlsbBeginPivotCacheGroupingLevelsCommand
	/// <summary>
	/// Opens the list of grouping levels; it carries only a 32-bit count, and each level is read
	/// through record number 437 inside it.
	/// </summary>
	public class XlsbBeginPivotCacheGroupingLevelsCommand : XlsbBeginCommand {

		#region Properties

		public int Count { get; set; }
		#endregion

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(437, typeof(XlsbBeginPivotCacheGroupingLevelCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(436, typeof(XlsbEndCommand)));
			return factory;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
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

	#region XlsbBeginPivotCacheGroupingLevelCommand
	/// <summary>
	/// One grouping level: a user byte, then its unique name and caption.
	/// </summary>
	public class XlsbBeginPivotCacheGroupingLevelCommand : XlsbBeginCommand {

		#region Fields
		readonly XLWideString uniqueName = new XLWideString();
		readonly XLWideString caption = new XLWideString();
		#endregion
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(439, typeof(XlsbBeginPivotCacheGroupsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(438, typeof(XlsbEndCommand)));
			return factory;
		}

		#region Properties

		public bool User { get; set; }

		public string UniqueName {
			get { return uniqueName?.Value; }
			set { uniqueName.Value = value; }
		}

		public string Caption {
			get { return caption?.Value; }
			set { caption.Value = value; }
		}
		#endregion

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Any non-zero byte counts as true; WriteCore writes back 1 or 0.
			User = reader.ReadByte() > 0;
			uniqueName.Read(reader);
			caption.Read(reader);
		}

		/// <summary>
		/// Builds the level and appends it to the current hierarchy, where it becomes the last
		/// level that later group records attach to. Both the unique name and the caption must be
		/// non-empty, or the importer rejects the file.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotCacheGroupingLevel groupingLevel = new PivotCacheGroupingLevel {
				UniqueName = UniqueName,
				Caption = Caption,
				User = User
			};
			if (string.IsNullOrEmpty(groupingLevel.UniqueName) || string.IsNullOrEmpty(groupingLevel.Caption))
				contentBuilder.Importer.ThrowInvalidFile("PivotCacheGroupingLevel has no uniqueName or caption.");

			PivotCacheGroupingLevelCollection levels = contentBuilder.CurrentPivotCacheHierarchy.GroupingLevels;
			levels.Add(groupingLevel);
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(User ? (byte)0x01 : (byte)0x00);
			uniqueName.Write(writer);
			caption.Write(writer);
		}

		protected override int GetSize() {
			const int headerSize = 1;
			return uniqueName.Size + caption.Size + headerSize;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion


	#region XlsbBeginPivotCacheGroupsCommand
	/// <summary>
	/// Opens the groups of the current grouping level; it carries only a 32-bit count, and each
	/// group is read through record number 441 inside it.
	/// </summary>
	public class XlsbBeginPivotCacheGroupsCommand : XlsbBeginCommand {

		#region Properties

		public int Count { get; set; }
		#endregion

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(441, typeof(XlsbBeginPivotCacheGroupCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(440, typeof(XlsbEndCommand)));
			return factory;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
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


	#region XlsbBeginPivotCacheGroupCommand
	/// <summary>
	/// One group: a 32-bit id, a byte saying whether a unique parent follows, then the name, unique
	/// name and caption, and last the optional parent.
	/// </summary>
	public class XlsbBeginPivotCacheGroupCommand : XlsbBeginCommand {

		#region Fields
		readonly XLWideString uniqueName = new XLWideString();
		/// <summary>
		/// Not readonly because GetInstance swaps in a fresh string.
		/// </summary>
		XLWideString uniqueParent = new XLWideString();
		readonly XLWideString name = new XLWideString();
		readonly XLWideString caption = new XLWideString();
		#endregion

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(443, typeof(XlsbBeginPivotCacheGroupMembersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(442, typeof(XlsbEndCommand)));
			return factory;
		}

		#region Properties

		public int Id { get; set; }
		public string UniqueName {
			get { return uniqueName?.Value; }
			set { uniqueName.Value = value; }
		}

		public string UniqueParent {
			get { return uniqueParent?.Value; }
			set { uniqueParent.Value = value; }
		}

		public string Name {
			get { return name?.Value; }
			set { name.Value = value; }
		}

		public string Caption {
			get { return caption?.Value; }
			set { caption.Value = value; }
		}
		#endregion

		/// <summary>
		/// ReadCore reads the parent only when its flag byte is set, so a fresh string here keeps a
		/// parent read for an earlier group out of a group that has none.
		/// </summary>
		public override IXlsbCommand GetInstance() {
			uniqueParent = new XLWideString();
			return this;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Id = reader.ReadInt32();

			bool uniqueParentIsSet = reader.ReadByte() > 0;

			// On disk the order is name, unique name and caption, with the parent after them even
			// though its flag comes first.
			name.Read(reader);
			uniqueName.Read(reader);
			caption.Read(reader);
			if (uniqueParentIsSet)
				uniqueParent.Read(reader);
		}

		/// <summary>
		/// Name, unique name and caption must all be non-empty; the parent is optional and is
		/// assigned after the check.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotCacheGroup group = new PivotCacheGroup {
				Id = Id,
				Name = Name,
				UniqueName = UniqueName,
				Caption = Caption
			};
			if (string.IsNullOrEmpty(group.Name) || string.IsNullOrEmpty(group.UniqueName) || string.IsNullOrEmpty(group.Caption))
				contentBuilder.Importer.ThrowInvalidFile("PivotCacheGroup has no name, uniqueName or caption.");

			group.UniqueParent = UniqueParent;

			// Attaches to the most recently added level, so at least one grouping-level record
			// must come before any group record.
			PivotCacheGroupingLevelCollection levels = contentBuilder.CurrentPivotCacheHierarchy.GroupingLevels;
			PivotCacheGroupingLevel lastLevel = levels[levels.Count - 1];
			lastLevel.Groups.Add(group);
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Id);
			// A null or empty parent is written as flag 0 with no string after it, and GetSize
			// counts it the same way.
			bool uniqueParentIsSet = !string.IsNullOrEmpty(UniqueParent);
			writer.Write(uniqueParentIsSet ? (byte)0x01 : (byte)0x00);

			name.Write(writer);
			uniqueName.Write(writer);
			caption.Write(writer);
			if (uniqueParentIsSet)
				uniqueParent.Write(writer);
		}

		protected override int GetSize() {
			// 5 = 4-byte Id + 1 flag byte. The parent's size is added only when WriteCore writes
			// the parent.
			const int headerSize = 5;
			int parentSize = string.IsNullOrEmpty(UniqueParent) ? 0 : uniqueParent.Size;
			return headerSize + name.Size + parentSize + uniqueName.Size + caption.Size;
		}
	}
	#endregion

	#region XlsbBeginPivotCacheGroupMembersCommand
	/// <summary>
	/// Opens the members of the current group; it carries only a 32-bit count, and each member is
	/// read through record number 445 inside it.
	/// </summary>
	public class XlsbBeginPivotCacheGroupMembersCommand : XlsbBeginCommand {

		#region Properties
		public int Count { get; set; }
		#endregion
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(445, typeof(XlsbBeginPivotCacheGroupMemberCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(444, typeof(XlsbEndCommand)));
			return factory;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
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


	#region XlsbBeginPivotCacheGroupMemberCommand
	/// <summary>
	/// One group member: a 32-bit value whose being non-zero sets Group, then a unique name.
	/// </summary>
	public class XlsbBeginPivotCacheGroupMemberCommand : XlsbBeginCommand {

		#region Fields
		readonly XLWideString uniqueName = new XLWideString();
		#endregion

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(446, typeof(XlsbEndCommand)));
			return factory;
		}

		#region Properties

		public bool Group { get; set; }
		public string UniqueName {
			get { return uniqueName?.Value; }
			set { uniqueName.Value = value; }
		}
		#endregion
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Group = reader.ReadInt32() > 0;
			uniqueName.Read(reader);
		}

		/// <summary>
		/// Attaches to the last group of the last grouping level of the current hierarchy, so a
		/// level record and a group record must come first. An empty unique name makes the importer
		/// reject the file.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotCacheGroupMember member = new PivotCacheGroupMember();
			member.UniqueName = UniqueName;
			member.Group = Group;
			if (string.IsNullOrEmpty(member.UniqueName))
				contentBuilder.Importer.ThrowInvalidFile("PivotCacheGroupMember has no uniqueName.");

			PivotCacheGroupingLevelCollection levels = contentBuilder.CurrentPivotCacheHierarchy.GroupingLevels;
			PivotCacheGroupingLevel lastLevel = levels[levels.Count - 1];

			PivotCacheGroupCollection groups = lastLevel.Groups;
			PivotCacheGroup lastGroup = groups[groups.Count - 1];

			lastGroup.Members.Add(member);
		}

		protected override void WriteCore(BinaryWriter writer) {
			// The conditional yields an int, so four bytes are written, matching ReadInt32 and the
			// 4-byte header in GetSize.
			writer.Write(Group ? 0x01 : 0x00);
			uniqueName.Write(writer);
		}

		protected override int GetSize() {
			const int headerSize = 4;
			return headerSize + uniqueName.Size;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
