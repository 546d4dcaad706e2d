/*
 * COM-visible source of AutoCorrectInfo, computed on request with no arguments.
 */
using System.Runtime.InteropServices; 
namespace CYMENEX.IxriVik.Services {
    #region IAutoCorrectProvider
    [ComVisible(true)]
    public interface IAutoCorrectProvider {
        AutoCorrectInfo CalculateAutoCorrectInfo();
    }
    #endregion
}
