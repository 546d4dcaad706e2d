/*
 * Rewrites criteria operands in three ways: prepending table names to a query operand, cutting
 * table names off, or renaming an operand from one name to another. The operand may be a query
 * operand or an operand value.
 */
#nullable enable

using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Xpo.DB;

namespace CYMENEX.DataAccess.Native.Filtering
{
    /// <summary>
    /// One command for each rewrite, with renaming split into a column case and a parameter case.
    /// </summary>
    public enum FilterVisitorCommand
    {
        PrependTableNames,
        CutOffTableNames,
        RenameColumn,
        RenameParameter
    }
    public interface IFilterVisitorLogic
    {
        CriteriaOperator PrependTableNames(QueryOperand theOperand);
        CriteriaOperator CutOffTableNames(QueryOperand theOperand);
        CriteriaOperator Rename(QueryOperand theOperand, string renameFrom, string renameTo);
        CriteriaOperator Rename(OperandValue theOperand, string renameFrom, string renameTo);
    }
}
