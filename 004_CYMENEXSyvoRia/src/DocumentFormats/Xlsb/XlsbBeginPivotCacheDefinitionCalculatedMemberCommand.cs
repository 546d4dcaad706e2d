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
	/// Handles the begin record of one pivot cache calculated member. The record holds an options
	/// int, a solve order, a set flag, two wide strings, and up to three more wide strings that are
	/// present only if their option bit is set.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionCalculatedMemberCommand : XlsbBeginCommand {
		#region Fields

		int solveOrder;
		bool isSet;

		bool memberNameExist;
		bool hierarchyExist;
		bool parentExist;

		XLWideString name = new XLWideString();
		XLWideString mdx = new XLWideString();
		XLWideString memberName = new XLWideString();
		XLWideString hierarchy = new XLWideString();
		XLWideString parent = new XLWideString();

		#endregion

		#region Properties

		/// <summary>
		/// Records that may nest inside: a BrtFRTBegin block or the matching end record.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtFRTBegin, typeof(XlsbFRTBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndPCDCalcMem, typeof(XlsbEndCommand)));
			return factory;
		}

		public int SolveOrder { get { return solveOrder; } set { solveOrder = value; } }
		public bool IsSet { get { return isSet; } set { isSet = value; } }

		public bool MemberNameExist { get { return memberNameExist; } set { memberNameExist = value; } }
		public bool HierarchyExist { get { return hierarchyExist; } set { hierarchyExist = value; } }
		public bool ParentExist { get { return parentExist; } set { parentExist = value; } }

		public string Name { get { return name.Value; } set { name.Value = value; } }
		public string Mdx { get { return mdx.Value; } set { mdx.Value = value; } }
		public string MemberName { get { return memberName.Value; } set { memberName.Value = value; } }
		public string Hierarchy { get { return hierarchy.Value; } set { hierarchy.Value = value; } }
		public string Parent { get { return parent.Value; } set { parent.Value = value; } }
		#endregion

		/// <summary>
		/// The five string holders are replaced so that a reused instance starts with empty
		/// strings. The optional strings are read only conditionally. The bools and ints need no
		/// reset because ReadCore assigns every one of them.
		/// </summary>
		public override IXlsbCommand GetInstance() {
			name = new XLWideString();
			mdx = new XLWideString();
			memberName = new XLWideString();
			hierarchy = new XLWideString();
			parent = new XLWideString();
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Bit 0x01 marks the member name, 0x02 the hierarchy and 0x04 the parent. Other bits
			// are ignored.
			int options = reader.ReadInt32();
			memberNameExist = (options & 0x01) != 0;
			hierarchyExist = (options & 0x02) != 0;
			parentExist = (options & 0x04) != 0;

			this.SolveOrder = reader.ReadInt32();
			// Only the exact value 1 means true. Any other value, including 2, reads as false.
			this.IsSet = reader.ReadInt32() == 1;

			// The strings must be read in this order: name, mdx, then the optional strings in bit
			// order.
			name.Read(reader);
			mdx.Read(reader);
			if (memberNameExist)
				memberName.Read(reader);
			if (hierarchyExist)
				hierarchy.Read(reader);
			if (parentExist)
				parent.Read(reader);
		}

		/// <summary>
		/// An optional string is copied only when its flag is set. Otherwise the model property
		/// keeps whatever PivotCacheCalculatedMember starts with.
		/// </summary>
		protected PivotCacheCalculatedMember PrepareCalculatedMember() {
			PivotCacheCalculatedMember calculatedMember = new PivotCacheCalculatedMember();
			calculatedMember.Name = Name;
			calculatedMember.Mdx = Mdx;
			calculatedMember.SolveOrder = SolveOrder;
			calculatedMember.Set = IsSet;
			if (MemberNameExist)
				calculatedMember.MemberName = MemberName;
			if (HierarchyExist)
				calculatedMember.Hierarchy = Hierarchy;
			if (ParentExist)
				calculatedMember.Parent = Parent;
			return calculatedMember;
		}

		/// <summary>
		/// The new member becomes CurrentCalculatedMember. The tuple set header and row commands
		/// add to its extended properties through that reference. The extended record instead looks
		/// up the last member of the collection.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotCacheCalculatedMember calculatedMember = PrepareCalculatedMember();
			contentBuilder.CurrentPivotCacheInfo.CalculatedMembers.Add(calculatedMember);
			contentBuilder.CurrentCalculatedMember = calculatedMember;
		}
		protected override void WriteCore(BinaryWriter writer) {
			// The option bits come from the stored flags, not from whether the strings are empty.
			// Setting MemberName alone does not make it written.
			int options = 0;
			if (memberNameExist)
				options |= 0x01;
			if (hierarchyExist)
				options |= 0x02;
			if (parentExist)
				options |= 0x04;
			writer.Write(options);

			writer.Write(SolveOrder);
			writer.Write(isSet ? 1 : 0);
			name.Write(writer);
			mdx.Write(writer);
			if (MemberNameExist)
				memberName.Write(writer);
			if (HierarchyExist)
				hierarchy.Write(writer);
			if (ParentExist)
				parent.Write(writer);
		}
		protected override int GetSize() {
			// The fixed 12 bytes are three ints: options, solve order and the set flag. For
			// example, with only the member name flag set, the size is 12 + name.Size + mdx.Size +
			// memberName.Size.
			int result = 4 * 3;
			result += name.Size;
			result += mdx.Size;
			if (MemberNameExist)
				result += memberName.Size;
			if (HierarchyExist)
				result += hierarchy.Size;
			if (ParentExist)
				result += parent.Size;
			return result;
		}
	}
}
