/*
 * Declares two rendering contracts. The first takes a document model through Initialize and
 * exposes a BoxMeasurer. The second builds a MeasurementAndDrawingStrategy from a document model
 * and a Graphics.
 */
using System.Drawing.Drawing2D;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Drawing {
    #region IMeasurementAndDrawingDependencies
    public interface IMeasurementAndDrawingDependencies {
        void Initialize(DocumentModel documentModel);
        BoxMeasurer Measurer { get; }
    }
    #endregion


    #region IMeasurementAndDrawingStrategyProvider
    public interface IMeasurementAndDrawingStrategyProvider {
        MeasurementAndDrawingStrategy CreateMeasurementAndDrawingStrategy(DocumentModel documentModel, System.Drawing.Graphics gr);
    }
    #endregion
}
