/*
 * Derives view row heights from font metrics using the view's layout unit manager.
 */
using System;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Drawing;
using SyvoRiaModel = CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout.View {
	#region RowHeightCalculationService
	public class RowHeightCalculationService : RowHeightCalculationServiceBase, IDisposable {
		#region Constructors
		public RowHeightCalculationService(SyvoRiaModel.DocumentModel documentModel)
			: base(documentModel) {
		}
		#endregion

		protected override ILayoutUnitManager LayoutUnitManager { get { return DocumentModel.ViewLayoutUnitManager; } }

		/// <summary>
		/// Truncates the converted layout value toward zero.
		/// </summary>
		public override int ModelToLayout(int model) {
			return (int)LayoutUnitManager.ToDocumentLayoutUnitConverter.ToLayoutUnits(model);
		}

		/// <summary>
		/// Example: ascent 12, descent 3, internal leading 2, external leading 0 and border 1 give
		/// a bottom margin of max(3, 2, 2) = 3. The middle is then 12 - 2 + 3 = 13, and the height
		/// 13 + 3 + 1 = 17.
		/// </summary>
		protected override RowHeightInfo CalculateFontHeight(FontHeightMetrics metrics) {
			int borderSize = LayoutUnitManager.BorderSize;
			int extHalfLeading = Math.Max(0, metrics.ExternalLeading - metrics.ExternalLeading / 2 - borderSize);
			int bottomMargin = Math.Max(metrics.Descent + extHalfLeading, metrics.InternalLeading + metrics.ExternalLeading / 2);
			bottomMargin = Math.Max(bottomMargin, metrics.Height >= 2 ? 2 : 1);
			int middle = metrics.Ascent - metrics.InternalLeading + bottomMargin;
			int height = middle + bottomMargin + borderSize;
			return new RowHeightInfo(height, middle);
		}

		#region IRowHeightCalculationService Members        
		public void Clear() {
		}
		#endregion

		#region IDisposable Members
		public void Dispose() {
		}
		#endregion
	}
	#endregion
}
