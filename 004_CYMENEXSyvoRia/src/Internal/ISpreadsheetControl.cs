/*
 * Contracts between the core spreadsheet control and its platform layer.
 * IInnerSpreadsheetControlOwner joins ISpreadsheetControl, IInnerSpreadsheetDocumentServerOwner
 * and IDpiProvider, and adds factories for mouse handling, views, editors, scrollbars, tab
 * selection and autocomplete. It also adds platform hooks for view activation, redraw, resize,
 * scrolling and applying model changes. RefreshAction flags go to Redraw.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils.Commands;
using CYMENEX.Office.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Mouse;
using CYMENEX.Utils.Controls;
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.Internal {
	public interface IInnerSpreadsheetControlOwner : ISpreadsheetControl, IInnerSpreadsheetDocumentServerOwner, IDpiProvider {
		bool IsEnabled { get; }
		SpreadsheetMouseHandler CreateMouseHandler();
		SpreadsheetViewRepository CreateViewRepository();
		ICellInplaceEditor CreateCellInplaceEditor(bool formulaBarFocused);
		IOfficeScrollbar CreateVerticalScrollBar();
		IOfficeScrollbar CreateHorizontalScrollBar();
		ITabSelector CreateTabSelector();
		ICommentInplaceEditor CreateCommentInplaceEditor();
		IDataValidationInplaceEditor CreateDataValidationInplaceEditor();
		/// <summary>
		/// createValueObject is a factory, so each call can yield a new ValueObject; the
		/// implementation decides when to invoke it.
		/// </summary>
		ICellInplaceEditor CreateCustomCellInplaceEditor(CustomCellInplaceEditorType type, List<string> values, Func<ValueObject> createValueObject);
		IFormulaAutoCompletePresenter CreateFormulaAutoCompletePresenter();
		void RaiseCellEditorOpened(ICellInplaceEditor cellInplaceEditor, bool isCustomEditor);
		void ActivateViewPlatformSpecific(SpreadsheetView view);
		void DeactivateViewPlatformSpecific(SpreadsheetView view);
		void ResizeView();
		void Redraw();
		void Redraw(RefreshAction action);
		void ApplyChangesCorePlatformSpecific(DocumentModelChangeActions changeActions);
		void OnOptionsChangedPlatformSpecific(BaseOptionChangedEventArgs e);
		void OnResizeCore();
		void ScrollVertical(int delta);
		void ScrollHorizontal(int delta);
		bool ReadOnly { get; set; }
	}
	#region RefreshAction
	/// <summary>
	/// Each member is one bit, so Zoom | Header is 0x5 and prints as "Zoom, Header"; there is no
	/// zero member, so 0 has no name.
	/// </summary>
	[Flags]
	public enum RefreshAction {
		Zoom = 0x0001,
		Selection = 0x0002,
		Header = 0x0004,
		Transforms = 0x0008,
		/// <summary>
		/// All is 0x000F, with all four bits set.
		/// </summary>
		All = Zoom | Selection | Header | Transforms
	}
	#endregion
	#region IInnerSpreadsheetDocumentServerOwner
	/// <summary>
	/// Document server hooks: factories for options and for the measurement and drawing strategy,
	/// deferred event raising, and tile layout and multithreading capability flags.
	/// </summary>
	public interface IInnerSpreadsheetDocumentServerOwner {
		bool SupportsTileLayout { get; }
		DocumentOptions CreateOptions(InnerSpreadsheetDocumentServer documentServer);
		MeasurementAndDrawingStrategy CreateMeasurementAndDrawingStrategy(DocumentModel documentModel);
		void RaiseDeferredEvents(DocumentModelChangeActions changeActions);
		bool SupportsMultithreading { get; }
	}
	#endregion
}
