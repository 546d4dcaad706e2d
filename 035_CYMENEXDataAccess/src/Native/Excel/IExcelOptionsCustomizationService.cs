/*
 * Lets a service adjust the settings carried by the before-fill event arguments.
 */
using CYMENEX.DataAccess.Excel;

namespace CYMENEX.DataAccess.Native.Excel {
    public interface IExcelOptionsCustomizationService {
        void Customize(BeforeFillEventArgs eventArgs);
    }
}
