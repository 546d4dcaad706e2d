/*
 * Adapts the base parameter type converter: when the base gives no context name, an Expression
 * parameter type is registered under a fixed editor key and that key is used; the extension key is
 * also a fixed constant.
 */
using System.ComponentModel;
using CYMENEX.XtraReports.Design;
using CYMENEX.Utils.Localization;
using CYMENEX.DataAccess;

namespace CYMENEX.DataAccess.UI.Native.Sql {
    public class QueryParameterTypeConverter : ParameterTypeConverter {
        const string guid = "QueryParameterEditor";
        public const string ExtensionGuid = "QueryParameterEditorExtension";
        protected override string GetContextName(ITypeDescriptorContext context) {
            var id = base.GetContextName(context);
            if(string.IsNullOrEmpty(id)) {
                ParameterEditorService.AddParameterType(guid, typeof(Expression), "Expression");
                return guid;
            }
            return id;
        }
        protected override string GetExtensionKey() {
            return ExtensionGuid;
        }
    }
}
