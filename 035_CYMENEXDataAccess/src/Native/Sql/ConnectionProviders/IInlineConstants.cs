/*
 * Internal hook that returns a parameter name without inlining the value; the ref flag can be read
 * or set to decide whether a command parameter is created.
 */
using System.Data.Common;
using CYMENEX.Xpo.DB.Helpers;
using CYMENEX.Data.Filtering;

namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders
{
    internal interface IInlineConstants
    {
        string GetParameterNameWithoutInlining(OperandValue parameter, int index, ref bool createParameter);
    }
}
