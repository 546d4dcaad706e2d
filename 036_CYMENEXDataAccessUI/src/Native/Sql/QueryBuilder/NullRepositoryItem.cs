/*
 * Ties a minimal editor type to its repository item through one shared editor name in the editor
 * registry. Both static constructors call Register, and the attribute names the same method, so
 * first use of either type registers the pair.
 */
namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    using CYMENEX.Accessibility;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Design;
    using CYMENEX.XtraEditors.Registrator;
    using CYMENEX.XtraEditors.Repository;

    [UserRepositoryItem("Register")]
    public class NullRepositoryItem : RepositoryItem {
        BaseAccessible accessible;
        internal const string EditorName = "NullObjectEdit";

        static NullRepositoryItem() {
            Register();
        }

        public static void Register() {
            // Pairs the editor and item types with the base view-info type, a base painter
            // instance and the base accessible type under EditorName.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(NullEdit), typeof(NullRepositoryItem), typeof(CYMENEX.XtraEditors.ViewInfo.BaseEditViewInfo), new CYMENEX.XtraEditors.Drawing.BaseEditPainter(), false, null, typeof(BaseEditAccessible)));
        }

        public override string EditorTypeName {
            get { return EditorName; }
        }   

        protected override BaseAccessible CreateAccessibleInstance() {
            // Created on first request and cached in the field, so later calls return the same
            // accessible object.
            return accessible ?? (accessible = new BaseEditAccessible(this));
        }
    }
    public class NullEdit : BaseEdit {
        static NullEdit() {
            NullRepositoryItem.Register();
        }
        public override string EditorTypeName {
            get { return NullRepositoryItem.EditorName;}
        }
    }
}
