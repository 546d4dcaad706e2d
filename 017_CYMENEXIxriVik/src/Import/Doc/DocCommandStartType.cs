/*
 * Maps the section start type between a byte code and SectionStartType, and applies it to the
 * section's general settings on Execute.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandStartType : DocCommandBytePropertyValueBase {
		const short opcode = 0x3009;
		/// <summary>
		/// Codes 0 to 4 in the order Continuous, Column, NextPage, EvenPage, OddPage. The table is
		/// used only when the enum property is set, and an enum value absent from it throws
		/// KeyNotFoundException.
		/// </summary>
		static readonly Dictionary<SectionStartType, byte> startTypes;
		static DocCommandStartType() {
			startTypes = new Dictionary<SectionStartType, byte>(5);
			startTypes.Add(SectionStartType.Continuous, 0);
			startTypes.Add(SectionStartType.Column, 1);
			startTypes.Add(SectionStartType.NextPage, 2);
			startTypes.Add(SectionStartType.EvenPage, 3);
			startTypes.Add(SectionStartType.OddPage, 4);
		}
		public SectionStartType StartType {
			get { return CalcSectionStartType(); }
			set { Value = startTypes[value]; }
		}
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionGeneralSettings.StartType = StartType;
		}
		/// <summary>
		/// Mirrors the table for reads; any code above 3, such as 9, reads as OddPage rather than
		/// failing.
		/// </summary>
		SectionStartType CalcSectionStartType() {
			if (Value == 0)
				return SectionStartType.Continuous;
			if (Value == 1)
				return SectionStartType.Column;
			if (Value == 2)
				return SectionStartType.NextPage;
			if (Value == 3)
				return SectionStartType.EvenPage;
			return SectionStartType.OddPage;
		}
	}
}
