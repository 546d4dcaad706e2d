/*
 * What a SQL data source designer exposes: designer host, data source, owner window, change
 * service, getters for look-and-feel and the connection, storage, query-validation and
 * connection-string services, and calls that refresh verb state and connection strings.
 */
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.Data.Entity;
using CYMENEX.LookAndFeel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Design {

    public interface ISqlDataSourceDesigner {
        IDesignerHost DesignerHost { get; }
        SqlDataSource DataSource { get; }
        IWin32Window Owner { get; }
        IComponentChangeService ComponentChangeService { get; }
        UserLookAndFeel GetLookAndFeel();
        IConnectionProviderService GetConnectionProviderService();
        IConnectionStorageService GetConnectionStorageService();
        ICustomQueryValidator GetCustomQueryValidator();
        IConnectionStringsProvider GetConnectionStringsProvider();
        void UpdateVerbsState();
        void RefreshConnectionStringsService();
    }
}
