/*
 * Pairs a numeric value with a date stored as a double; both are fixed once constructed.
 */
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	#region CashFlowItem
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
