/*
 * Maps the section's vertical text alignment between a byte code and VerticalAlignment, and
 * applies the converted value to the section's general settings on Execute.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandVerticalTextAlignment : DocCommandBytePropertyValueBase {
		const short opcode = unchecked((short)0x301A);
		/// <summary>
		/// Codes 0 to 3 stand for Top, Center, Both and Bottom. The table is consulted only when
		/// the enum property is set, which throws for any enum value missing here.
		/// </summary>
		static readonly Dictionary<VerticalAlignment, byte> verticalAlignmentTypes;
		static DocCommandVerticalTextAlignment() {
			verticalAlignmentTypes = new Dictionary<VerticalAlignment, byte>(4);
			verticalAlignmentTypes.Add(VerticalAlignment.Top, 0);
			verticalAlignmentTypes.Add(VerticalAlignment.Center, 1);
			verticalAlignmentTypes.Add(VerticalAlignment.Both, 2);
			verticalAlignmentTypes.Add(VerticalAlignment.Bottom, 3);
		}
		public VerticalAlignment VerticalTextAlignment {
			get { return CalcVerticalAlignment(); }
			set { Value = verticalAlignmentTypes[value]; }
		}
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionGeneralSettings.VerticalTextAlignment = VerticalTextAlignment;
		}
		/// <summary>
		/// Inverse of the table for reads; codes above 2, for example 3 or 200, all read as Bottom.
		/// </summary>
		VerticalAlignment CalcVerticalAlignment() {
			if (Value == 0)
				return VerticalAlignment.Top;
			if (Value == 1)
				return VerticalAlignment.Center;
			if (Value == 2)
				return VerticalAlignment.Both;
			return VerticalAlignment.Bottom;
		}
	}
}
