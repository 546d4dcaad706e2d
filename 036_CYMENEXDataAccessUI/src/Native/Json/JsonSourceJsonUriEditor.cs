/*
 * Modal editors that reopen the JSON data-source designer dialog from different properties. The
 * abstract base starts from a JsonSourceBase and lets subclasses choose which member of the edited
 * source to return. The schema editor opens the schema dialog instead, and JsonSourceEditor edits
 * the JsonSource itself. Each editor gets a look-and-feel from the data source's designer,
 * disposes it, and returns the original value when the dialog is cancelled.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.DataAccess.Json;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.Data.Utils;
using CYMENEX.LookAndFeel;

namespace CYMENEX.DataAccess.UI.Native.Json {
    public abstract class JsonSourceJsonUriEditor : UITypeEditor {
        /// <summary>
        /// Subclasses cast the source to their concrete type, for example UriJsonSource to read its
        /// Uri.
        /// </summary>
        protected abstract object GetNewEditValue(JsonSourceBase jsonSource);
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            JsonDataSource jsonDataSource = ((JsonSourceBase)context.Instance).Owner;
            IDesignerHost designerService = context.GetService<IDesignerHost>();
            using(UserLookAndFeel lookAndFeel = ((XRJsonDataSourceDesigner)designerService.GetDesigner(jsonDataSource)).GetLookAndFeel(designerService)) {
                // JsonSource is read again after OnEdit, so if the dialog replaced the source, the
                // new one is passed to GetNewEditValue; this call passes false as the last
                // argument, unlike JsonSourceEditor's call.
                if(XRJsonDataSourceDesigner.OnEdit(designerService, jsonDataSource, lookAndFeel, "Edit Data Source", false))
                    return GetNewEditValue(jsonDataSource.JsonSource);
            }
            return value;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
    }
    public class JsonSourceSchemaEditor : UITypeEditor {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // Accepts either a JsonSourceBase, in which case its owner is used, or the
            // JsonDataSource itself.
            JsonDataSource jsonDataSource = context.Instance is JsonSourceBase
                ? ((JsonSourceBase)context.Instance).Owner
                : (JsonDataSource)context.Instance;
            IDesignerHost designerService = context.GetService<IDesignerHost>();
            using(UserLookAndFeel lookAndFeel = ((XRJsonDataSourceDesigner)designerService.GetDesigner(jsonDataSource)).GetLookAndFeel(designerService)) {
                // On success, returns the RootElement that the schema dialog produced instead of
                // the old value.
                if(XRJsonDataSourceDesigner.OnSchemaEdit(designerService, jsonDataSource, lookAndFeel, "Edit Json Schema"))
                    return jsonDataSource.RootElement;
            }
            return value;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
    }
    public class JsonSourceUriEditor : JsonSourceJsonUriEditor {
        protected override object GetNewEditValue(JsonSourceBase jsonSource) {
            return ((UriJsonSource)jsonSource).Uri;
        }
    }
    public class JsonSourceEditor : UITypeEditor {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // Null passes through so a source can be created from scratch, while any other
            // non-JsonSourceBase value goes to the base editor.
            if (!(value is JsonSourceBase) && value != null) {
                return base.EditValue(context, provider, value);
            }
            var jsonDataSource = (JsonDataSource)context.Instance;
            var designerHost = context.GetService<IDesignerHost>();
            using(UserLookAndFeel lookAndFeel = ((XRJsonDataSourceDesigner)designerHost.GetDesigner(jsonDataSource)).GetLookAndFeel(designerHost)) {
                // Returns the data source's JsonSource after editing, which may be a new object.
                if(XRJsonDataSourceDesigner.OnEdit(designerHost, jsonDataSource, lookAndFeel, "Edit Data Source"))
                    return jsonDataSource.JsonSource;
            }
            return value;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
