/*
 * Holds a watermark's text, font name, font size and auto-size flag as plain properties tied to a
 * piece table, and supports copying and cloning them.
 */
using System;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Utils.Commands;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Commands;
using DrawingPoint = CYMENEX.Drawing.Point;
using SystemPoint = System.Drawing.Point;
namespace CYMENEX.IxriVik.Model {
	#region WatermarkTextProperties
	public class WatermarkTextProperties : ISupportsCopyFrom<WatermarkTextProperties>, ICloneable<WatermarkTextProperties> {
		public WatermarkTextProperties(PieceTable pieceTable) {
			this.PieceTable = pieceTable;
		}
		PieceTable PieceTable { get; set; }
		DocumentModel DocumentModel { get { return PieceTable.DocumentModel; } }
		public string Text { get; set; }
		public string FontName { get; set; }
		public int FontSize { get; set; }
		public bool AutoSize { get; set; }
		/// <summary>
		/// The clone shares this instance's piece table and takes its values through CopyFrom.
		/// </summary>
		public WatermarkTextProperties Clone() {
			WatermarkTextProperties value = new WatermarkTextProperties(this.PieceTable);
			value.CopyFrom(this);
			return value;
		}
		/// <summary>
		/// Sets all four values inside one document update, with finally keeping EndUpdate paired
		/// with BeginUpdate even if a step throws. Unlike Start and End in
		/// NonVisualConnectorProperties, these assignments do not go through HistoryHelper.
		/// </summary>
		public void CopyFrom(WatermarkTextProperties value) {
			DocumentModel.BeginUpdate();
			try {
				this.Text = value.Text;
				this.FontName = value.FontName;
				this.FontSize = value.FontSize;
				this.AutoSize = value.AutoSize;
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
	}
	#endregion
}
