/*
 * Lists four SQL join kinds and one master-detail relation action.
 */
namespace CYMENEX.DataAccess.Native.Sql {
    public enum ActionType {
        InnerJoin,
        LeftOuterJoin,
        RightOuterJoin,
        FullOuterJoin,
        MasterDetailRelation
    }
}
