/*
 * Disposable federated query builder view that starts, stops, shows errors and raises Ok.
 */
using System;

namespace CYMENEX.DataAccess.UI {
	public interface IFederatedQueryBuilderView : IDisposable {
		void Start();
		void ShowError(string message);
		void Stop();
		event EventHandler Ok;
	}
}
