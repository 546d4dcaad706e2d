/*
 * Holds the window owner, look and feel, schema providers, connection service and a legacy-editor
 * switch. There is no base class and no constructor, so every property starts at its default.
 */
using System.ComponentModel;
using CYMENEX.Data;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;

namespace CYMENEX.DataAccess.UI.Sql
{
    public sealed class ManageRelationsContext : IEditContext
    {
        public UserLookAndFeel LookAndFeel { get; set; }
        public System.Windows.Forms.IWin32Window Owner { get; set; }
        /// <summary>
        /// Hidden from IntelliSense and from help output.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
        public IDBSchemaProvider DBSchemaProvider { get; set; }
        public IDBSchemaProviderEx DBSchemaProviderEx { get; set; }
        public bool LegacyEditor { get; set; }
        public IConnectionProviderService ConnectionProviderService { get; set; }
    }
}
