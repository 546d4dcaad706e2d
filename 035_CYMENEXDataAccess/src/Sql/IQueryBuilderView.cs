/*
 * Disposable query builder view that starts, stops, shows error messages and raises Ok.
 */
using System;

namespace CYMENEX.DataAccess.Sql {
	public interface IQueryBuilderView : IDisposable {
		void Start();
		void ShowError(string message);
		void Stop();
		event EventHandler Ok;
	}
}
