/*
 * Maps the section's line-numbering restart mode between a byte code and the LineNumberingRestart
 * enum, then applies it to the section's line numbering on Execute.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandNumberingRestartType
	public class DocCommandNumberingRestartType : DocCommandBytePropertyValueBase {
		const short opcode = 0x3013;
		/// <summary>
		/// Used only when the enum property is set; reads go through CalcLineNumberingRestart
		/// instead.
		/// </summary>
		static readonly Dictionary<LineNumberingRestart, byte> lineNumberingRestartTypes;
		static DocCommandNumberingRestartType() {
			lineNumberingRestartTypes = new Dictionary<LineNumberingRestart, byte>(3);
			lineNumberingRestartTypes.Add(LineNumberingRestart.NewPage, 0);
			lineNumberingRestartTypes.Add(LineNumberingRestart.NewSection, 1);
			lineNumberingRestartTypes.Add(LineNumberingRestart.Continuous, 2);
		}
		public LineNumberingRestart NumberingRestartType {
			get { return CalcLineNumberingRestart(); }
			// An enum value not present in the table makes this setter throw KeyNotFoundException.
			set { Value = lineNumberingRestartTypes[value]; }
		}
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionLineNumbering.NumberingRestartType = NumberingRestartType;
		}
		/// <summary>
		/// Any code other than 0 or 1 reads as Continuous, so a code of 7 becomes Continuous rather
		/// than failing.
		/// </summary>
		LineNumberingRestart CalcLineNumberingRestart() {
			if (Value == 0)
				return LineNumberingRestart.NewPage;
			if (Value == 1)
				return LineNumberingRestart.NewSection;
			return LineNumberingRestart.Continuous;
		}
	}
	#endregion
}
