/*
 * An MVC action filter that notifies WorkSessions once each action has executed; it does nothing
 * before the action runs.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace CYMENEX.AspNetCore {
    using CYMENEX.Web.Office.Internal;

    public class OfficeWorkSessionProcessing : IActionFilter
    {
        public void OnActionExecuted(ActionExecutedContext context)
        {
            WorkSessions.OnRequestProcessingCompleted();
        }

        public void OnActionExecuting(ActionExecutingContext context)
        {
        }
    }
}
