using CYMENEX.XtraPrinting;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Localization;
#region Commands
namespace CYMENEX.IxriVik.Commands {
	#region IncrementParagraphFirstLineIndentCommand
	public class IncrementParagraphFirstLineIndentCommand : ChangeParagraphIndentCommandBase<int> {
		public IncrementParagraphFirstLineIndentCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal CaretPosition CaretPosition { get { return ActiveView.CaretPosition; } }
		protected internal override void ModifyDocumentModel(ICommandUIState state) {
			CaretPosition.Update(DocumentLayoutDetailsLevel.Column);
			base.ModifyDocumentModel(state);
		}
		protected internal override ParagraphPropertyModifier<int> CreateModifier(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
#if DEBUG
			System.Diagnostics.Debug.Assert(start.PieceTable != null);
			System.Diagnostics.Debug.Assert(end.PieceTable != null);
#endif
#if DEBUG
			System.Diagnostics.Debug.Assert(start.PieceTable == end.PieceTable);
#endif
			int parentWidth = int.MaxValue / 4;
			if (CaretPosition != null && CaretPosition.LayoutPosition.IsValid(DocumentLayoutDetailsLevel.Column))
				parentWidth = DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(CaretPosition.LayoutPosition.Column.Bounds.Width);
			DocumentModel documentModel = DocumentModel;
			Paragraph paragraph = start.PieceTable.Paragraphs[start.ParagraphIndex];
			this.FillTabsList(start, end);
			int nearRightTab = this.GetNearRightTab(paragraph.FirstLineIndent);
			int defaultWidth = documentModel.DocumentSettings.DefaultTabWidth;
			if (defaultWidth < nearRightTab || nearRightTab == paragraph.FirstLineIndent)
				return new ParagraphFirstLineIndentModifier(defaultWidth, parentWidth);
			else
				return new ParagraphFirstLineIndentModifier(nearRightTab, parentWidth);
		}
	}
	#endregion
	#region IncrementParagraphLeftIndentCommand
	public class IncrementParagraphLeftIndentCommand : ChangeParagraphIndentCommandBase<int> {
		public IncrementParagraphLeftIndentCommand(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id { get { return RichEditCommandId.IncreaseParagraphLeftIndent; } }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_IncrementParagraphLeftIndent; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_IncrementParagraphLeftIndentDescription; } }
		protected internal CaretPosition CaretPosition { get { return ActiveView.CaretPosition; } }
		protected internal override void ModifyDocumentModel(ICommandUIState state) {
			CaretPosition.Update(DocumentLayoutDetailsLevel.Column);
			base.ModifyDocumentModel(state);
		}
		protected internal override ParagraphPropertyModifier<int> CreateModifier(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
#if DEBUG
			System.Diagnostics.Debug.Assert(start.PieceTable != null);
			System.Diagnostics.Debug.Assert(end.PieceTable != null);
#endif
#if DEBUG
			System.Diagnostics.Debug.Assert(start.PieceTable == end.PieceTable);
#endif
			int parentWidth = int.MaxValue;
			if (CaretPosition != null && CaretPosition.LayoutPosition.IsValid(DocumentLayoutDetailsLevel.Column))
				parentWidth = DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(CaretPosition.LayoutPosition.Column.Bounds.Width);
			this.FillTabsList(start, end);
			Paragraph paragraph = start.PieceTable.Paragraphs[start.ParagraphIndex];
			int defaultIndent = this.GetNearRightDefaultTab(paragraph.LeftIndent);
			int nearRightTab = this.GetNearRightTab(paragraph.LeftIndent);
			if (defaultIndent < nearRightTab || nearRightTab == paragraph.LeftIndent)
				return new AssignParagraphLeftIndentModifier(defaultIndent - paragraph.LeftIndent, parentWidth);
			else
				return new AssignParagraphLeftIndentModifier(nearRightTab - paragraph.LeftIndent, parentWidth);
		}
	}
	#endregion
}
#endregion
