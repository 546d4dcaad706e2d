/*
 * API wrappers for chart-ex chart titles and axis titles, both built on NativeTitleExBase. Each
 * member calls CheckValid before it touches the model title, then reads or writes the model
 * directly. Visibility is set through the title's text, and style resets run inside a document
 * update batch. The two classes differ only in their model type, the interface they expose, and
 * the chart title's extra Overlay property.
 */
using CYMENEX.Office;
using CYMENEX.Spreadsheet;
using CYMENEX.Spreadsheet.Charts;
using CYMENEX.SyvoRia.API.Native.Implementation;
using CYMENEX.SyvoRia.Model;
using ModelChartText = CYMENEX.SyvoRia.Model.ChartText;
using ModelShapeTextFormat = CYMENEX.SyvoRia.Model.ShapeTextFormat;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	class NativeChartTitleEx : NativeTitleExBase, ChartTitle {
		readonly TitleEx modelTitle;
		public NativeChartTitleEx(TitleEx modelTitle, NativeWorkbook nativeWorkbook)
			: base(modelTitle, nativeWorkbook) {
			this.modelTitle = modelTitle;
		}
		public bool Overlay { 
			get {
				CheckValid();
				return modelTitle.Overlay;
			}
			set {
				CheckValid();
				modelTitle.Overlay = value;
			}
		}
		public bool Visible {
			get {
				CheckValid();
				return modelTitle.Visible;
			}
			set {
				CheckValid();
				// The text is rewritten only when the value changes: hiding sets Empty and showing
				// sets Auto, so setting Visible to true on a title that is already visible keeps
				// its custom text.
				if (modelTitle.Visible != value)
					modelTitle.Text = value ? ModelChartText.Auto : ModelChartText.Empty;
			}
		}
		public void ResetToMatchStyle() {
			CheckValid();
			// The finally block pairs EndUpdate with BeginUpdate even if ResetToStyle throws, so
			// the document model is not left inside an open update.
			modelTitle.DocumentModel.BeginUpdate();
			try {
				modelTitle.ResetToStyle();
			}
			finally {
				modelTitle.DocumentModel.EndUpdate();
			}
		}
		protected override NativeChartExText CreateTextImpl(NativeWorkbook nativeWorkbook) => new NativeChartExText(modelTitle, nativeWorkbook);
		protected override NativeShapeFormat CreateShapeFormatImpl(NativeWorkbook nativeWorkbook) => new NativeShapeFormat(modelTitle.ShapeProperties, nativeWorkbook);
	}
	class NativeAxisTitleEx: NativeTitleExBase, ChartTitleOptions {
		readonly AxisTitleEx modelTitle;
		public NativeAxisTitleEx(AxisTitleEx modelTitle, NativeWorkbook nativeWorkbook)
			: base(modelTitle, nativeWorkbook) {
			this.modelTitle = modelTitle;
		}
		public bool Visible {
			get {
				CheckValid();
				return modelTitle.Visible;
			}
			set {
				CheckValid();
				if (modelTitle.Visible != value)
					modelTitle.Text = value ? ModelChartText.Auto : ModelChartText.Empty;
			}
		}
		public void ResetToMatchStyle() {
			CheckValid();
			modelTitle.DocumentModel.BeginUpdate();
			try {
				modelTitle.ResetToStyle();
			}
			finally {
				modelTitle.DocumentModel.EndUpdate();
			}
		}
		protected override NativeChartExText CreateTextImpl(NativeWorkbook nativeWorkbook) => new NativeChartExText(modelTitle, nativeWorkbook);
		protected override NativeShapeFormat CreateShapeFormatImpl(NativeWorkbook nativeWorkbook) => new NativeShapeFormat(modelTitle.ShapeProperties, nativeWorkbook);
	}
}
