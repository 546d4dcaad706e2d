/*
 * Emits a zero-length box for a paragraph's section mark, measured at once by MeasureSectionMark,
 * and then moves the formatter to the Final state. If the last box is a SectionMarkBox, it takes
 * the start type of the following section. ContinueFormat builds and adds this box itself.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.NativeWrappers;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterSectionMarkState
	public class CharacterFormatterSectionMarkState : CharacterFormatterStateBase {
		public CharacterFormatterSectionMarkState(ParagraphCharacterFormatter formatter) : base(formatter) {
		}
		public override CharacterFormatterState Type { get { return CharacterFormatterState.SectionMark; } }
		public override bool ContinueFormat() {
			BoxInfo box = CreateSectionMarkBoxInfo();
			AddBox(sectionBox, box, true);
			int boxCount = Paragraph.BoxCollection.Count;
			if (boxCount > 0) {
				PieceTable pieceTable = Paragraph.PieceTable;
				// The +1 picks the section after this paragraph's. For a paragraph in section 2 of
				// 4 the index is 3, which passes the range check. In the last section the index
				// equals Sections.Count, so the break type is left as the box had it.
				SectionIndex index = pieceTable.LookupSectionIndexByParagraphIndex(Paragraph.Index) + 1;
				SectionMarkBox sectionMarkBox = Paragraph.BoxCollection[Paragraph.BoxCollection.Count - 1] as SectionMarkBox;
				if (sectionMarkBox != null && index > SectionIndex.MinValue && index < new SectionIndex(pieceTable.DocumentModel.Sections.Count))
					sectionMarkBox.SectionBreakType = pieceTable.DocumentModel.Sections[index].GeneralSettings.StartType;
			}
			ChangeState(CharacterFormatterState.Final);
			return true;
		}
		BoxInfo CreateSectionMarkBoxInfo() {
			BoxInfo result = new BoxInfo();
			result.StartPos = Iterator.GetCurrentPosition();
			result.EndPos = result.StartPos;
			Measurer.MeasureSectionMark(result);
			return result;
		}
		protected override bool IsTerminatorChar(char ch) {
			return true;
		}
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			Exceptions.ThrowInternalException();
			return FormatResult.Success;
		}
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			Exceptions.ThrowInternalException();
		}
	}
	#endregion
}
