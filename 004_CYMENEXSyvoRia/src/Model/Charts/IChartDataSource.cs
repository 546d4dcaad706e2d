/*
 * Declares a chart data source that is a disposable binding list with a settable parent chart.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.SyvoRia.Model.Charts {
	public interface IChartDataSource : IBindingList, IDisposable {
		IChartBase Parent { get; set; }
		IDataReference ArgumentData { get; }
		void OnDataChanged();
	}
}
