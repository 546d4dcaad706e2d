/*
 * Declares visitors for select query criteria trees that add four select-specific operands to the
 * base query and criteria visitors. There is a void form and a generic form whose Visit calls
 * return T.
 */
using CYMENEX.Data.Filtering;

namespace CYMENEX.DataAccess.Native.Sql {
    public interface ISelectQueryCriteriaVisitor : IQueryCriteriaVisitor, ICriteriaVisitor {
        void Visit(AliasedCriteriaOperand theOperand);
        void Visit(AllColumnsOperand theOperand);
        void Visit(RecordsCountOperand theOperand);
        void Visit(DistinctCriteriaOperand theOperand);
    }

    public interface ISelectQueryCriteriaVisitor<T> : IQueryCriteriaVisitor<T>, ICriteriaVisitor<T> {
        T Visit(AliasedCriteriaOperand theOperand);
        T Visit(AllColumnsOperand theOperand);
        T Visit(RecordsCountOperand theOperand);
        T Visit(DistinctCriteriaOperand theOperand);
    }
}
