/*
 * COM-visible auto-correct hub: providers register and unregister, a replace table is set, and
 * info is calculated and then applied.
 */
using System.Runtime.InteropServices;
namespace CYMENEX.IxriVik.Services {
    #region IAutoCorrectService
    [ComVisible(true)]
    public interface IAutoCorrectService {
        /// <summary>
        /// Has the same signature as IAutoCorrectProvider's method, so its result can be passed
        /// straight to ApplyAutoCorrectInfo.
        /// </summary>
        AutoCorrectInfo CalculateAutoCorrectInfo();
        void ApplyAutoCorrectInfo(AutoCorrectInfo info);
        void RegisterProvider(IAutoCorrectProvider provider);
        void UnregisterProvider(IAutoCorrectProvider provider);
        void SetReplaceTable(AutoCorrectReplaceInfoCollection replaceTable);
    }
    #endregion
}
