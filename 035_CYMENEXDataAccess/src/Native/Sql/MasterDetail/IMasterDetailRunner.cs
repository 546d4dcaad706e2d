/*
 * Runs a master-detail model in a context and returns a bool. Beside it sit error, warning and
 * legacy editor mode codes; None comes first, so it is the default of both code enums.
 */
namespace CYMENEX.DataAccess.Native.Sql.MasterDetail {
    public interface IMasterDetailRunner {
        bool Run(MasterDetailModel model, MasterDetailRunnerContext context);
    }

    public enum ErrorCode {
        None,
        IncompleteCondition,
        InvalidRelation
    }

    public enum WarningCode {
        None,
        DifferentTypes
    }

    public enum LegacyEditorMode {
        Full,
        Query,
        Relation,
        InvalidRelations
    }
}
