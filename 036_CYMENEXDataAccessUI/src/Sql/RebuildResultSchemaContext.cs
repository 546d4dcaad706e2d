/*
 * Holds the UI owner and look and feel, the parameter and connection services and a result schema
 * provider. The constructor turns ShowSuccessMessage on, and every other property starts null.
 */
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;

namespace CYMENEX.DataAccess.UI.Sql
{
    public sealed class RebuildResultSchemaContext : IEditContext
    {
        public RebuildResultSchemaContext()
        {
            this.ShowSuccessMessage = true;
        }

        public UserLookAndFeel LookAndFeel { get; set; }
        public System.Windows.Forms.IWin32Window Owner { get; set; }
        public IParameterService ParameterService { get; set; }
        public bool ShowSuccessMessage { get; set; }
        public IConnectionProviderService ConnectionProviderService { get; set; }
        public IResultSchemaProvider ResultSchemaProvider { get; set; }
    }
}
