/*
 * Event argument types carry a Source and a table name for the data federation UI parts, adding a
 * column name and a selected flag where needed. MasterDetailEditor is the modal property-grid
 * editor for a FederationDataSource's relations. It opens the relations dialog inside a designer
 * transaction and reports the edit through IComponentChangeService, so the designer records the
 * change. A dialog that returns false rolls the transaction back and leaves the value as it was.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms.Design;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.DataAccess.UI.DataFederation;
using CYMENEX.Data.Utils;

namespace CYMENEX.DataAccess.UI.Native.DataFederation
{
    public class SourceEventArgs : EventArgs
    {
        public Source Source { get; }
        public string TableName { get; }

        public SourceEventArgs(Source source, string tableName)
        {
            TableName = tableName;
            Source = source;
        }
    }
    public class TableSetSelectedEventArgs : SourceEventArgs
    {
        public bool Selected { get; }

        public TableSetSelectedEventArgs(Source source, string tableName, bool selected) : base(source, tableName)
        {
            Selected = selected;
        }
    }
    public class ColumnSetSelectedEventArgs : SourceEventArgs
    {
        public string ColumnName { get; }
        public bool Selected { get; }

        public ColumnSetSelectedEventArgs(Source source, string table, string column, bool selected) : base(source, table)
        {
            ColumnName = column;
            Selected = selected;
        }
    }



    public class MasterDetailEditor : UITypeEditor
    {
        /// <summary>
        /// Descriptor for FederationDataSource.Relations, looked up once and passed to both the
        /// changing and the changed notifications.
        /// </summary>
        public static PropertyDescriptor RelationsDescriptor { get; }
            = TypeDescriptor.GetProperties(typeof(FederationDataSource))["Relations"];

        [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Values other than a MasterDetailInfoCollection, and collections not owned by a
            // FederationDataSource, are returned unchanged without opening a dialog.
            if (!(value is MasterDetailInfoCollection masterDetailInfoCollection))
                return value;

            var uiService = context.GetService<IUIService>();
            var host = context.GetService<IDesignerHost>();
            var owner = uiService?.GetDialogOwnerWindow();
            var designer = (XRFederationDataSourceDesigner)host.GetDesigner(masterDetailInfoCollection.Owner);
            var dataSource = masterDetailInfoCollection.Owner as FederationDataSource;

            if (dataSource == null)
                return value;

            var componentChangeService = context.GetService<IComponentChangeService>();
            // The look-and-feel object and the transaction are both disposed when the edit ends,
            // whichever path returns.
            using (var lookAndFeel = designer.GetLookAndFeel(context))
            using (var transaction = host.CreateTransaction("Manage Relations"))
            {
                // Changing is raised before the dialog edits the relations, so the prior state is
                // announced inside the transaction.
                componentChangeService.OnComponentChanging(dataSource, RelationsDescriptor);

                // If ManageRelations returns false, the transaction is cancelled and the original
                // value is returned.
                if (!FederationDataSourceUIHelper.ManageRelations(dataSource, new ManageRelationsContext() { LookAndFeel = lookAndFeel, Owner = owner }))
                {
                    transaction.Cancel();
                    return value;
                }

                // Old and new values are passed as null, so only the descriptor identifies what
                // changed.
                componentChangeService.OnComponentChanged(dataSource, RelationsDescriptor, null, null);
                transaction.Commit();
                // Returns the data source's current Relations collection rather than the incoming
                // value.
                return dataSource.Relations;
            }
        }
    }
}
