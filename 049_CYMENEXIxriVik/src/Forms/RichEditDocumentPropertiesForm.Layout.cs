/*
 * Shows or hides table-layout columns in three layout groups, driven by flags read from the
 * controller, and frees the form's designer components on disposal. Each update method brackets
 * its column changes with BeginUpdate and EndUpdate, so the group lays itself out once for the
 * whole batch.
 */
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
namespace CYMENEX.IxriVik.Forms
{
    public partial class RichEditDocumentPropertiesForm : XtraForm, IDXMenuManagerProvider
    {
        private void UpdateModifyAddButtonslayoutControlGroup()
        {
            this.modifyAddButtonslayoutControlGroup.BeginUpdate();
            // Column visibility follows a controller flag, so a column collapses whenever its flag
            // is false.
            this.modifyAddButtonslayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions[0].Visible = this.controller.CanModifyProperty;
            this.modifyAddButtonslayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions[1].Visible = this.controller.CanShowAddProperty;
            this.modifyAddButtonslayoutControlGroup.EndUpdate();
        }
        private void UpdateEditRadioGroupLayoutControlGroup()
        {
            this.editRadioGroupLayoutControlGroup.BeginUpdate();
            // The group must define at least three columns, or indexing column 2 throws.
            this.editRadioGroupLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions[0].Visible = this.controller.CanShowValueProperty;
            this.editRadioGroupLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions[1].Visible = this.controller.CanShowBooleanProperty;
            this.editRadioGroupLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions[2].Visible = this.controller.CanShowLinkProperty;
            this.editRadioGroupLayoutControlGroup.EndUpdate();
        }
        private void UpdateSourceValueLayoutControlGroup()
        {
            this.sourceValueLayoutControlGroup.BeginUpdate();
            // The two flags are applied independently: if both are true both columns show, and if
            // both are false neither does.
            this.sourceValueLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions[1].Visible = this.controller.IsLink;
            this.sourceValueLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions[0].Visible = this.controller.IsValue;
            this.sourceValueLayoutControlGroup.EndUpdate();
        }
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, meaning a Dispose call
            // rather than finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
