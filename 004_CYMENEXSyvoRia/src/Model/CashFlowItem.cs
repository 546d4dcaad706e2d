using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.NumberConverters;
using CYMENEX.SyvoRia.Office.Drawing;
using CYMENEX.SyvoRia.Office.Utils;
using CYMENEX.SyvoRia.Office.Model.Numbers;
using CYMENEX.SyvoRia.Office.Utils.Graphics;
using CYMENEX.SyvoRia.Model.Diagnostic;
using CYMENEX.SyvoRia.Office.Utils.Numbers;
namespace CYMENEX.SyvoRia.Model {
	#region CashFlowItem
	/// <summary>
	/// One cash-flow entry; value and date are set only in the constructor and not changed
	/// afterwards.
	/// </summary>
	internal class CashFlowItem {
		public CashFlowItem(double value, double date) {
			Value = value;
			Date = date;
		}
		public double Value { get; private set; }
		public double Date { get; private set; }
	}
	#endregion
}
