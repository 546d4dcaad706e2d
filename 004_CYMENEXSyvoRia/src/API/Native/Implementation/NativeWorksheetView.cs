/*
 * Public view and page-setup facade over a model worksheet. Most properties pass straight through
 * to the sheet's active view or print setup. Paper sizes are converted between workbook units and
 * model units, and the margins wrapper is created on construction and can be dropped by
 * Invalidate.
 */
using System;
using System.Drawing;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Localization;
using Spreadsheet = CYMENEX.Spreadsheet;
using Drawing = CYMENEX.Drawing;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	using Worksheet = CYMENEX.SyvoRia.Model.Worksheet;

	internal class NativeWorksheetView : WorksheetView, SheetView {
		readonly Worksheet modelWorksheet;
		readonly NativeWorkbook workbook;
		/// <summary>
		/// Holds the wrapper built in CreateApiObjects. It stays null after Invalidate until
		/// CreateApiObjects runs again.
		/// </summary>
		NativeMargins margins;
#region Init
		public NativeWorksheetView(NativeWorkbook workbook, Worksheet modelWorksheet) {
			Guard.ArgumentNotNull(modelWorksheet, "modelWorksheet");
			Guard.ArgumentNotNull(workbook, "workbook");
			this.modelWorksheet = modelWorksheet;
			this.workbook = workbook;
			CreateApiObjects();
		}
#endregion
		public Margins Margins {
			get { return margins; }
		}
		public PageOrientation Orientation {
			// The public and model orientation enums are converted by casting, so their numeric
			// values have to match.
			get { return (PageOrientation)modelWorksheet.PrintSetup.Orientation; }
			set { modelWorksheet.PrintSetup.SetOrientation((ModelPageOrientation)value); }
		}
		public Drawing.Printing.DXPaperKind PaperKind {
			get { return modelWorksheet.PrintSetup.PaperKind; }
			set {
				// The equality test comes first, so assigning Custom when the paper is already
				// Custom returns quietly instead of throwing.
				if (modelWorksheet.PrintSetup.PaperKind == value) return;
				// Custom sizes need a width and height, so they can only be set through
				// SetCustomPaperSize.
				if (value == Drawing.Printing.DXPaperKind.Custom)
					throw new ArgumentException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_UseMethodSetCustomPaperSize));
				modelWorksheet.PrintSetup.SetPaperKind(value);
			}
		}
		public WorksheetViewType ViewType {
			get { return (WorksheetViewType)modelWorksheet.ActiveView.ViewType; }
			set { modelWorksheet.ActiveView.SetViewType((SheetViewType)value); }
		}
		public bool ShowFormulas {
			get { return modelWorksheet.ActiveView.ShowFormulas; }
			set { modelWorksheet.ActiveView.ShowFormulas = value; }
		}
		public bool ShowGridlines {
			get { return modelWorksheet.ActiveView.ShowGridlines; }
			set { modelWorksheet.ActiveView.ShowGridlines = value; }
		}
		public bool ShowHeadings {
			get { return modelWorksheet.ActiveView.ShowRowColumnHeaders; }
			set { modelWorksheet.ActiveView.ShowRowColumnHeaders = value; }
		}
		public int Zoom {
			get { return modelWorksheet.ActiveView.ZoomScale; }
			set { modelWorksheet.ActiveView.SetZoomScale(value); }
		}
		public Color TabColor {
			get { return modelWorksheet.GetTabColor(); }
			set { modelWorksheet.SetTabColor(value); }
		}
		public bool ShowRightToLeft {
			get { return modelWorksheet.ActiveView.RightToLeft; }
			set { modelWorksheet.ActiveView.RightToLeft = value; }
		}
		public bool ShowZeroValues {
			get { return modelWorksheet.ActiveView.ShowZeroValues; }
			set { modelWorksheet.ActiveView.ShowZeroValues = value; }
		}
		public bool ShowOutlineSymbols {
			get { return modelWorksheet.ActiveView.ShowOutlineSymbols; }
			set { modelWorksheet.ActiveView.ShowOutlineSymbols = value; }
		}
		public bool IsSelected {
			get { return modelWorksheet.IsSelected; }
			set { modelWorksheet.SetTabSelectedAndNotify(value); }
		}
		public Color GridlineColor {
			get { 
				return modelWorksheet.ActiveView.GridlinesColor;
			}
			set {
				// Any non-empty color must be fully opaque, with alpha 255. For example, a color
				// with alpha 128 throws, while the empty color is allowed.
				if(!DXColor.IsEmpty(value) && !(value.A == 255)) throw new ArgumentException("Invalid color!");
				// Redraw, layout reset and the modified flag are triggered only when the color
				// actually changes.
				if(GridlineColor != value) {
					modelWorksheet.ActiveView.GridlinesColor = value;
					modelWorksheet.Workbook.InnerApplyChanges(DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetAllLayout);
					modelWorksheet.Workbook.ChangeInnerModified(true);
				}
			}
		}
		public float CustomPaperHeight {
			get {
				// The model stores paper dimensions in model units, and the workbook converts them
				// to the units the API currently uses.
				return workbook.ModelUnitsToUnitsF(modelWorksheet.PrintSetup.PaperHeight);
			}
		}
		public float CustomPaperWidth {
			get {
				return workbook.ModelUnitsToUnitsF(modelWorksheet.PrintSetup.PaperWidth);
			}
		}
		public void SetCustomPaperSize(float width, float height) {
			// Zero or negative values are rejected before any conversion takes place.
			if(width <= 0 || height <= 0)
				throw new ArgumentException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorIncorrectPaperHeightOrWidth));
			modelWorksheet.PrintSetup.SetCustomPaperSize(workbook.UnitsToModelUnitsF(width), workbook.UnitsToModelUnitsF(height));
		}

#region Internal methods
		/// <summary>
		/// Called from the constructor after both fields are assigned, because the margins wrapper
		/// needs the workbook and the model margins.
		/// </summary>
		protected internal virtual void CreateApiObjects() { 
			margins = new NativeMargins(workbook, modelWorksheet.Margins);
		}
		protected internal virtual void Invalidate() {
			margins = null;
		}
#endregion
	}
}
