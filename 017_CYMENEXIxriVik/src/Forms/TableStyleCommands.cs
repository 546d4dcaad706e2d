/*
 * Routes border edits made in a table style form's preview editor to that form's controller. The
 * preview's command factory swaps selected table-border command ids for variants defined here or
 * for conditional toggle commands, and hands every other id to the wrapped service. Each of the
 * three line-style, thickness and color commands overrides the hook that runs before a value
 * reaches the document's table border repository. The hook builds a BorderInfoCore with the new
 * value, passes it to the shared controller through ApplyModifiedTableBorderToModel, and then
 * calls CheckInsideTableBorders.
 */
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Native;



namespace CYMENEX.IxriVik.Forms {
	#region TableStyleChangeCurrentBorderRepositoryItemLineStyleCommand
	public class TableStyleChangeCurrentBorderRepositoryItemLineStyleCommand : ChangeCurrentBorderRepositoryItemLineStyleCommand {
		/// <summary>
		/// Form controller shared with the factory that creates this command; it receives every
		/// modified border.
		/// </summary>
		readonly TableStyleFormControllerBase controller;
		public TableStyleChangeCurrentBorderRepositoryItemLineStyleCommand(IRichEditControl control, TableStyleFormControllerBase controller)
			: base(control) {
			this.controller = controller;
		}
		protected override void BeforeApplyValueToTableBorderInfoRepository(BorderInfoCore value) {
			// The copy is built from the incoming value, so every property of the border sent to
			// the controller comes from it, not from the repository's current item.
			BorderInfoCore info = value.Clone();
			info.Style = value.Style;
			// The controller gets a copy, so changing it here does not change the object the base
			// command goes on to apply.
			controller.ApplyModifiedTableBorderToModel(info);
			CheckInsideTableBorders();
		}
	}
	#endregion
	#region TableStyleChangeCurrentBorderRepositoryItemLineThicknessCommand
	public class TableStyleChangeCurrentBorderRepositoryItemLineThicknessCommand : ChangeCurrentBorderRepositoryItemLineThicknessCommand {
		readonly TableStyleFormControllerBase controller;
		public TableStyleChangeCurrentBorderRepositoryItemLineThicknessCommand(IRichEditControl control, TableStyleFormControllerBase controller)
			: base(control) {
			this.controller = controller;
		}
		protected override void BeforeApplyValueToTableBorderInfoRepository(int value) {
			// Starting from a copy of the repository's current item keeps its style and color, so
			// only the width changes and the stored item is left as it was.
			BorderInfoCore info = DocumentModel.TableBorderInfoRepository.CurrentItem.Clone();
			info.Width = value;
			controller.ApplyModifiedTableBorderToModel(info);
			CheckInsideTableBorders();
		}
	}
	#endregion
	#region TableStyleChangeCurrentBorderRepositoryItemColorCommand
	public class TableStyleChangeCurrentBorderRepositoryItemColorCommand : ChangeCurrentBorderRepositoryItemColorCommand {
		readonly TableStyleFormControllerBase controller;
		public TableStyleChangeCurrentBorderRepositoryItemColorCommand(IRichEditControl control, TableStyleFormControllerBase controller)
			: base(control) {
			this.controller = controller;
		}
		protected override void BeforeApplyValueToTableBorderInfoRepository(Color value) {
			// As in the thickness command, only Color differs from the current repository item;
			// style and width carry over.
			BorderInfoCore info = DocumentModel.TableBorderInfoRepository.CurrentItem.Clone();
			info.Color = value;
			controller.ApplyModifiedTableBorderToModel(info);
			CheckInsideTableBorders();
		}
	}
	#endregion
	#region TableStyleRichEditPreviewControlCommandFactoryService
	public class TableStyleRichEditPreviewControlCommandFactoryService : RichEditCommandFactoryServiceWrapper {
		/// <summary>
		/// Preview control passed to every command this factory creates.
		/// </summary>
		readonly IRichEditControl control;
		/// <summary>
		/// Passed only to the three border-value commands; the conditional toggle commands get just
		/// the control.
		/// </summary>
		readonly TableStyleFormControllerBase controller;
		public TableStyleRichEditPreviewControlCommandFactoryService(IRichEditCommandFactoryService service, IRichEditControl control, TableStyleFormControllerBase controller)
			: base(service) {
			this.control = control;
			this.controller = controller;
		}
		public override
RichEditCommand CreateCommand(RichEditCommandId id) {
			// Line style, weight and color ids get the controller-aware commands above. The border
			// toggle and reset ids map to their conditional variants. Any other id, including
			// unrecognised ones, falls through to the wrapped service.
			if (id == RichEditCommandId.ChangeTableCellsBorderLineStyle)
				return new TableStyleChangeCurrentBorderRepositoryItemLineStyleCommand(control, this.controller);
			else
			if (id == RichEditCommandId.ChangeTableCellsBorderLineWeight)
				return new TableStyleChangeCurrentBorderRepositoryItemLineThicknessCommand(control, this.controller);
			else
			if (id == RichEditCommandId.ChangeTableCellsBorderColor)
				return new TableStyleChangeCurrentBorderRepositoryItemColorCommand(control, this.controller);
			else
			if(id == RichEditCommandId.ToggleTableCellsBottomBorder)
				return new ToggleConditionalTableCellsBottomBorderCommand(control);
			else
			if(id == RichEditCommandId.ToggleTableCellsTopBorder)
				return new ToggleConditionalTableCellsTopBorderCommand(control);
			else
			if(id == RichEditCommandId.ToggleTableCellsLeftBorder)
				return new ToggleConditionalTableCellsLeftBorderCommand(control);
			else
			if(id == RichEditCommandId.ToggleTableCellsRightBorder)
				return new ToggleConditionalTableCellsRightBorderCommand(control);
			else
			if(id == RichEditCommandId.ResetTableCellsAllBorders)
				return new ResetConditionalTableCellsBordersCommand(control);
			else
			if(id == RichEditCommandId.ToggleTableCellsAllBorders)
				return new ToggleConditionalTableCellsAllBordersBorderCommand(control);
			else
			if(id == RichEditCommandId.ToggleTableCellsOutsideBorder)
				return new ToggleConditionalTableCellsOutsideBorderCommand(control);
			else
			if(id == RichEditCommandId.ToggleTableCellsInsideBorder)
				return new ToggleConditionalTableCellsInsideBorderCommand(control);
			else
			if(id == RichEditCommandId.ToggleTableCellsInsideHorizontalBorder)
				return new ToggleConditionalTableCellsInsideHorizontalBorderCommand(control);
			else
			if(id == RichEditCommandId.ToggleTableCellsInsideVerticalBorder)
				return new ToggleConditionalTableCellsInsideVerticalBorderCommand(control);
			else
				return base.CreateCommand(id);
		}
	}
	#endregion
}
