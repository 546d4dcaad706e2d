/*
 * Section-level commands for footnote and endnote settings: position, starting number, numbering
 * restart and numbering format. Three abstract bases keep the raw operand as a byte or short and
 * expose it as a model enum, converting both ways through calculator helpers. Each concrete
 * command fixes its opcode and in Execute writes the converted value into either
 * SectionInfo.FootNote or SectionInfo.EndNote. Each footnote command and its endnote counterpart
 * therefore share one encoding and differ only in opcode and target.
 */
using CYMENEX.Office;
using CYMENEX.Office.NumberConverters;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandFootNotePositionBase
	/// <summary>
	/// No enum is stored here: each read of Position converts the current byte through
	/// FootNotePositionCalculator, and each write replaces the byte with the computed code.
	/// </summary>
	public abstract class DocCommandFootNotePositionBase : DocCommandBytePropertyValueBase {
		public NotePosition Position {
			get { return FootNotePositionCalculator.CalcFootNotePosition(Value); }
			set { Value = FootNotePositionCalculator.CalcFootNotePositionTypeCode(value); }
		}
	}
	#endregion
	#region DocCommandFootNoteNumberingRestartTypeBase
	/// <summary>
	/// Same pattern for the restart type: FootNoteNumberingRestartCalculator does both conversions
	/// on every access, and the endnote restart command reuses this base.
	/// </summary>
	public abstract class DocCommandFootNoteNumberingRestartTypeBase : DocCommandBytePropertyValueBase {
		public NoteNumberingRestartType NumberingRestartType {
			get { return FootNoteNumberingRestartCalculator.CalcFootNoteNumberingRestart(Value); }
			set { Value = FootNoteNumberingRestartCalculator.CalcFootNoteNumberingRestartTypeCode(value); }
		}
	}
	#endregion
	#region DocCommandFootNoteNumberingFormatBase
	/// <summary>
	/// Holds a short operand rather than a byte. Conversion goes through NumberingFormatCalculator,
	/// which the byte-valued page numbering format command also uses.
	/// </summary>
	public abstract class DocCommandFootNoteNumberingFormatBase : DocCommandShortPropertyValueBase {
		public NumberingFormat NumberingFormat {
			get { return NumberingFormatCalculator.CalcNumberingFormat(Value); }
			set { Value = NumberingFormatCalculator.CalcNumberingFormatCode(value); }
		}
	}
	#endregion
	#region DocCommandFootNotePosition
	/// <summary>
	/// Opcode 0x303B; applies the decoded position to the footnote settings, while
	/// DocCommandEndNotePosition applies the same decoding to endnotes under 0x303D.
	/// </summary>
	public class DocCommandFootNotePosition : DocCommandFootNotePositionBase {
		const short opcode = 0x303B;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.FootNote.Position = Position;
		}
	}
	#endregion
	#region DocCommandFootNoteStartNumber
	/// <summary>
	/// The starting number is copied as the raw short with no conversion, so the operand value is
	/// exactly the number stored.
	/// </summary>
	public class DocCommandFootNoteStartingNumber : DocCommandShortPropertyValueBase {
		const short opcode = 0x503F;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.FootNote.StartingNumber = Value;
		}
	}
	#endregion
	#region DocCommandFootNoteNumberingRestartType
	/// <summary>
	/// Opcode 0x303C; decodes through the shared restart base and stores the result in the footnote
	/// settings.
	/// </summary>
	public class DocCommandFootNoteNumberingRestartType : DocCommandFootNoteNumberingRestartTypeBase {
		const short opcode = 0x303C;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.FootNote.NumberingRestartType = NumberingRestartType;
		}
	}
	#endregion
	#region DocCommandFootNoteNumberingFormat
	/// <summary>
	/// Opcode 0x5040; the decoded short format code goes to the footnote settings.
	/// </summary>
	public class DocCommandFootNoteNumberingFormat : DocCommandFootNoteNumberingFormatBase {
		const short opcode = 0x5040;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.FootNote.NumberingFormat = NumberingFormat;
		}
	}
	#endregion
	#region DocCommandEndNotePosition
	/// <summary>
	/// Endnote counterpart of the footnote position command, with the same byte encoding and
	/// SectionInfo.EndNote as the target.
	/// </summary>
	public class DocCommandEndNotePosition : DocCommandFootNotePositionBase {
		const short opcode = unchecked((short)0x303D);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.EndNote.Position = Position;
		}
	}
	#endregion
	#region DocCommandEndNoteStartNumber
	/// <summary>
	/// Opcode 0x5041; the raw short is copied to the endnote starting number, as in the footnote
	/// version.
	/// </summary>
	public class DocCommandEndNoteStartingNumber : DocCommandShortPropertyValueBase {
		const short opcode = unchecked((short)0x5041);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.EndNote.StartingNumber = Value;
		}
	}
	#endregion
	#region DocCommandEndNoteNumberingRestartType
	/// <summary>
	/// Opcode 0x303E; same restart decoding as the footnote command, applied to endnotes.
	/// </summary>
	public class DocCommandEndNoteNumberingRestartType : DocCommandFootNoteNumberingRestartTypeBase {
		const short opcode = unchecked((short)0x303e);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.EndNote.NumberingRestartType = NumberingRestartType;
		}
	}
	#endregion
	#region DocCommandEndNoteNumberingFormat
	/// <summary>
	/// Opcode 0x5042; same format decoding as 0x5040, applied to endnotes.
	/// </summary>
	public class DocCommandEndNoteNumberingFormat : DocCommandFootNoteNumberingFormatBase {
		const short opcode = unchecked((short)0x5042);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.EndNote.NumberingFormat = NumberingFormat;
		}
	}
	#endregion
}
