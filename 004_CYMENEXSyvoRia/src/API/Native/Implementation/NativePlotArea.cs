/*
 * Wraps a model plot area as a shape format over its ShapeProperties. It adds a layout wrapper
 * that is created on the first read of Layout and reused afterwards.
 */
namespace CYMENEX.SyvoRia.API.Native.Implementation {
    #region NativePlotArea
    internal class NativePlotArea : NativeShapeFormat, CYMENEX.Spreadsheet.Charts.PlotArea {
        readonly CYMENEX.SyvoRia.Model.PlotArea modelPlotArea;
        NativeLayoutOptions layoutOptions;

        /// <summary>
        /// modelPlotArea must not be null, because its ShapeProperties is read in the base call.
        /// </summary>
        public NativePlotArea(CYMENEX.SyvoRia.Model.PlotArea modelPlotArea, NativeWorkbook nativeWorkbook) 
            : base(modelPlotArea.ShapeProperties, nativeWorkbook) {
            this.modelPlotArea = modelPlotArea;
        }

        public CYMENEX.Spreadsheet.Charts.LayoutOptions Layout {
            get {
                CheckValid();
                if (layoutOptions == null)
                    layoutOptions = new NativeLayoutOptions(modelPlotArea.Layout);
                return layoutOptions;
            }
        }
        /// <summary>
        /// Validity is forwarded to layoutOptions, whose own SetIsValid passes it on to any cached
        /// position wrappers. A layout not yet created is skipped.
        /// </summary>
        protected override void SetIsValid(bool value) {
            base.SetIsValid(value);
            if (layoutOptions != null)
                layoutOptions.IsValid = value;
        }
    }
    #endregion
}
