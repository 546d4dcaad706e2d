/*
 * Declares a COM-visible check over the document range from start to end that returns an array of
 * RunInfo.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Services
{
    [ComVisible(true)]
    public interface ISyntaxCheckService
    {
        Model.RunInfo[] Check(Model.DocumentModelPosition start, Model.DocumentModelPosition end);
    }
}
