/*
 * Builds parsed formula tokens for single cells and ranges, either on one sheet or with a sheet
 * definition index. Each position becomes a cell offset through the workbook data context, and
 * every token is stamped with the operand data type fixed at construction. A small result struct
 * then reports whether a replacing visitor found the formula valid and changed.
 */
using CYMENEX.Utils;
using CYMENEX.XLFriendClasses;
using CYMENEX.SyvoRia.Model.Expressions;
using CYMENEX.SyvoRia.Model.ExpressionVisitors;
namespace CYMENEX.SyvoRia.Model {
    #region CellRangeRelativeExpressionCreatorLogic
    public class CellRangeRelativeExpressionCreatorLogic : ICellRangeExpressionCreatorLogic {
        readonly OperandDataType dataType;
        readonly WorkbookDataContext dataContext;
        public CellRangeRelativeExpressionCreatorLogic(OperandDataType dataType, WorkbookDataContext dataContext) {
            this.dataType = dataType;
            this.dataContext = dataContext;
        }
        public IParsedThing GetRefThing(CellPosition position) {
            return new ParsedThingRefRel(position.ToCellOffset(dataContext)) { DataType = dataType };
        }
        public IParsedThing GetRef3DThing(CellPosition position, int sheetDefinitionIndex) {
            return new ParsedThingRef3dRel(position.ToCellOffset(dataContext), sheetDefinitionIndex) { DataType = dataType };
        }
        public IParsedThing GetAreaThing(CellRange range) {
            // Each corner is converted on its own, so the token holds two offsets, top-left first
            // and then bottom-right.
            return new ParsedThingAreaN(range.TopLeft.ToCellOffset(dataContext), range.BottomRight.ToCellOffset(dataContext)) { DataType = dataType };
        }
        public IParsedThing GetArea3dThing(CellRange range, int sheetDefinitionIndex) {
            return new ParsedThingArea3dRel(range.TopLeft.ToCellOffset(dataContext), range.BottomRight.ToCellOffset(dataContext), sheetDefinitionIndex) { DataType = dataType };
        }
    }
    #endregion
    public struct ReplaceThingsVisitorResult {
        public bool IsValidFormula { get; set; }
        public bool FormulaChanged { get; set; }
        public ParsedExpression Expression { get; set; }
        /// <summary>
        /// This is the shared default result. IsValidFormula is set to false explicitly,
        /// FormulaChanged is false, and Expression keeps its default value.
        /// </summary>
        public static ReplaceThingsVisitorResult None = new ReplaceThingsVisitorResult() { IsValidFormula = false };
    }
}
