/*
 * Checks an object data source and returns whether it passes.
 */
using CYMENEX.DataAccess.ObjectBinding;

namespace CYMENEX.DataAccess.Native.Web {
    public interface IObjectDataSourceWizardValidationService {
        bool Validate(ObjectDataSource objectDataSource);
    }
}
