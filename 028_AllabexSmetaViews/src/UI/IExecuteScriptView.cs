/*
 * View contract for running SQL queries: the view raises SqlQueryExecuteEvent and is handed a
 * SqlQueryExecuteResult through UpdateResult.
 */
using Allabex.Core.DomainObjects.SqlAdmin;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.Events.SqlAdmin;
using Allabex.Core.Views.Presenters;
using Allabex.Core.Views.Service;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Smeta.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Назначение: View для выполнения запросов.
    /// </summary>
    public interface IExecuteScriptView : IView
    {
        /// <summary>
        /// Handlers receive the view itself as sender together with SqlQueryExecuteEventArgs.
        /// </summary>
        event ViewEventHandler<IExecuteScriptView, SqlQueryExecuteEventArgs> SqlQueryExecuteEvent;

        /// <summary>
        /// Выводит результаты запроса
        /// </summary>
        void UpdateResult(SqlQueryExecuteResult result);
    }
}
