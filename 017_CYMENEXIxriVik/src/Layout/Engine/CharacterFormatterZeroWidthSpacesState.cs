namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterZeroWidthSpacesState
	/// <summary>
	/// Collects only zero-width spaces and measures them as such. AppendBox skips the paragraph
	/// bidi step that ordinary spaces take.
	/// </summary>
	public class CharacterFormatterZeroWidthSpacesState : CharacterFormatterSpacesState {
		public CharacterFormatterZeroWidthSpacesState(ParagraphCharacterFormatter formatter)
			: base(formatter) {
		}
		public override CharacterFormatterState Type { get { return CharacterFormatterState.ZeroWidthSpaces; } }
		/// <summary>
		/// Any other character, ordinary spaces included, ends the box.
		/// </summary>
		protected override bool IsTerminatorChar(char ch) {
			return !(ch == '\u200B');
		}
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			Measurer.MeasureZeroWidthSpaces(boxInfo);
		}
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			AppendBoxCore(zeroWidthSpaceBox, boxInfo);
			return FormatResult.Success;
		}
	}
	#endregion
}
