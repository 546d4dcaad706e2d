/*
 * Computes the SECTIONPAGES value: the number of pages in the section that holds the field. In a
 * header or footer, directly or through a text box inside one, the result is a layout-dependent
 * run. Its SectionPageFieldResultFormatting recalculates during layout for whatever section is
 * being formatted. Anywhere else the count is worked out once from the document's stored page
 * count, or from a layout computed on demand when that count is not positive. In both paths the
 * section's page indexes are clamped to the document's pages before counting.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Services.Implementation;
namespace CYMENEX.IxriVik.Fields {
	/// <summary>
	/// Formatting for the layout-dependent run; SectionIndex is refreshed from the line formatter
	/// while laying out and otherwise keeps its last value.
	/// </summary>
	public class SectionPageFieldResultFormatting : FieldResultFormatting {
		public SectionIndex SectionIndex {
			get;
			set;
		}
		public SectionPageFieldResultFormatting(string numericFormatting, string[] generalFormatting) : base(numericFormatting, generalFormatting) { }
		protected override GeneralFieldFormatter CreateFieldFormatter() {
			return new SafeFieldFormatter();
		}
		/// <summary>
		/// Returns true, so the value is computed again on secondary formatting, when pages are
		/// known.
		/// </summary>
		public override bool RecalculateOnSecondaryFormatting { get { return true; } }
		/// <summary>
		/// Clamps the section's pages to the document's page count. For example, a section with
		/// start index 3 and end index 7 in a 6-page document gives 5 - 3 + 1 = 3.
		/// </summary>
		protected override int GetValueCore(LineFormatter formatter, DocumentModel documentModel) {
			if (formatter != null)
				SectionIndex = formatter.RowsController.ColumnController.PageAreaController.PageController.CurrentSection.Index;
			Section currentSection = documentModel.Sections[SectionIndex];
			int startPage = Math.Max(0, currentSection.StartPageIndex);
			int endPage = Math.Min(documentModel.ExtendedDocumentProperties.Pages - 1, currentSection.EndPageIndex);
			return endPage - startPage + 1;
		}
	}
	public class SectionPageField : CalculatedFieldBase {
		public static readonly string FieldType = "SECTIONPAGES";
		#region Internals
		static readonly Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		public static CalculatedFieldBase Create() { return new SectionPageField(); }
		#endregion
		#region Properties
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		#endregion
		public override void Initialize(PieceTable pieceTable, InstructionCollection instructions) {
			base.Initialize(pieceTable, instructions);
		}
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			// Each header or footer is shared by the pages of its section, so the value has to be
			// resolved per page during layout rather than once here.
			if(ShouldInsertLayoutDependentRun(sourcePieceTable)) {
				DocumentModel fieldResultModel = sourcePieceTable.DocumentModel.GetFieldResultModel();
				fieldResultModel.BeginUpdate();
				try {
					fieldResultModel.MainPieceTable.InsertLayoutDependentTextRun(new ParagraphIndex(0), new DocumentLogPosition(0), new SectionPageFieldResultFormatting(NumericFormatting, GeneralFormatting));
				} finally {
					fieldResultModel.EndUpdate();
				}
				return new CalculatedFieldValue(fieldResultModel, FieldResultOptions.SuppressTrackChanges);
			} else {
				// The section is found from the log position of the field's first run.
				DocumentLogPosition logPosition = DocumentModelPosition.FromRunStart(sourcePieceTable, documentField.FirstRunIndex).LogPosition;
				int sectionPageCount = GetSectionPageCount(sourcePieceTable, logPosition);
				return new CalculatedFieldValue(sectionPageCount.ToString());
			}
		}
		/// <summary>
		/// Uses the stored Pages property when it is positive; otherwise it asks
		/// IDocumentLayoutService for a full layout. Without that service it returns -1, which is
		/// shown as the field text.
		/// </summary>
		int GetSectionPageCount(PieceTable pieceTable, DocumentLogPosition logPosition) {
			int pageCount = pieceTable.DocumentModel.ExtendedDocumentProperties.Pages;
			Section section = pieceTable.DocumentModel.Sections[pieceTable.DocumentModel.FindSectionIndex(logPosition)];
			if (pageCount > 0) {
				return GetSectionPageCount(section, pageCount);
			} else {
				IDocumentLayoutService service = pieceTable.DocumentModel.GetService<IDocumentLayoutService>();
				if (service != null) {
					DocumentLayout layout = service.CalculateDocumentLayout();
					return GetSectionPageCount(section, layout.Pages.Count);
				}
				else
					return -1;
			}
		}
		/// <summary>
		/// For example, StartPageIndex 2 and EndPageIndex 10 with pageCount 5 gives min(4, 10) - 2
		/// + 1 = 3.
		/// </summary>
		int GetSectionPageCount(Section section, int pageCount) {
			int startPage = Math.Max(0, section.StartPageIndex);
			int endPage = Math.Min(pageCount - 1, section.EndPageIndex);
			return endPage - startPage + 1;
		}
		bool ShouldInsertLayoutDependentRun(PieceTable sourcePieceTable) {
			PieceTable toplevelPieceTable = GetTopLevelPieceTable(sourcePieceTable);
			return toplevelPieceTable.ContentType is SectionHeaderFooterBase;
		}
		/// <summary>
		/// A text box's content is mapped to the piece table that holds the shape; only that one
		/// level is resolved.
		/// </summary>
		PieceTable GetTopLevelPieceTable(PieceTable sourcePieceTable) {
			ShapeTextBoxContentType shapeTextBoxContentType = sourcePieceTable.ContentType as ShapeTextBoxContentType;
			if (shapeTextBoxContentType != null)
				return shapeTextBoxContentType.PieceTableObject.PieceTable;
			return sourcePieceTable;
		}
		/// <summary>
		/// Normal, layout and formatted updates are all allowed for this field.
		/// </summary>
		protected internal override UpdateFieldOperationType GetAllowedUpdateFieldTypes(FieldUpdateOnLoadOptions options) {
			return UpdateFieldOperationType.Normal | UpdateFieldOperationType.Layout | UpdateFieldOperationType.Formatted;
		}
		/// <summary>
		/// The override has no body, so this field applies no extra formatting to its computed
		/// value.
		/// </summary>
		public override void ApplyFieldFormatting(CalculatedFieldValue value, MailMergeCustomSeparators customSeparators) {
		}
	}
}
