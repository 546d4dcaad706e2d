/*
 * Creates the measurement-and-drawing strategy used when printing. The abstract provider leaves
 * construction to subclasses. When the result is a DocumentPrinterMeasurementAndDrawingStrategy,
 * it calls PrepareBoxMeasurer on it before returning; any other strategy comes back untouched. The
 * empty provider is a shared instance that returns null for any input.
 */
using CYMENEX.IxriVik.Model;
using System.Drawing;
using CYMENEX.IxriVik.Drawing;

namespace CYMENEX.IxriVik.Layout.Export {
	public abstract class DocumentPrinterMeasurementAndDrawingStrategyProvider : IMeasurementAndDrawingStrategyProvider {
		protected DocumentPrinterMeasurementAndDrawingStrategyProvider() {
		}
		#region IMeasurementAndDrawingStrategyProvider Members
		public MeasurementAndDrawingStrategy CreateMeasurementAndDrawingStrategy(DocumentModel documentModel, Graphics gr) {
			MeasurementAndDrawingStrategy result = CreateMeasurementAndDrawingStrategyCore(documentModel, gr);
			DocumentPrinterMeasurementAndDrawingStrategy printerStrategy = result as DocumentPrinterMeasurementAndDrawingStrategy;
			if (printerStrategy != null)
				printerStrategy.PrepareBoxMeasurer();
			return result;
		}
		#endregion
		protected abstract MeasurementAndDrawingStrategy CreateMeasurementAndDrawingStrategyCore(DocumentModel documentModel, Graphics gr);
	}
	public class EmptyMeasurementAndDrawingStrategyProvider : IMeasurementAndDrawingStrategyProvider {
		/// <summary>
		/// The class holds no state, so one instance serves every caller.
		/// </summary>
		static readonly EmptyMeasurementAndDrawingStrategyProvider instance = new EmptyMeasurementAndDrawingStrategyProvider();
		public static IMeasurementAndDrawingStrategyProvider Instance { get { return instance; } }
		public MeasurementAndDrawingStrategy CreateMeasurementAndDrawingStrategy(DocumentModel documentModel, Graphics gr) {
			return null;
		}
	}
}
