/*
 * Checks a criteria operator and returns an error-info list from the expression editor controller.
 */
using System.Collections.Generic;
using CYMENEX.Data.Filtering;

namespace CYMENEX.DataAccess.Native.ExpressionEditor
{
    public interface ICriteriaWarningsValidator
    {
        ExpressionEditorController.ErrorInfo.List Validate(CriteriaOperator criteria);
    }
}
