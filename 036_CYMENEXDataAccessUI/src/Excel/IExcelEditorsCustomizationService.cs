/*
 * Service contract customizing the ExcelDataSourceModel wizard; ExcelEditorId has one value,
 * EditDataSource.
 */
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.Excel {
    public interface IExcelEditorsCustomizationService {
        void CustomizeWizard(ExcelEditorId editor, IWizardCustomization<ExcelDataSourceModel> tool);
    }

    public enum ExcelEditorId {
        EditDataSource = 1
    }
}
