/*
 * Rewrites the parsed tokens of a formula so each plain or relative cell or area reference, and
 * each reference or area error, becomes its 3D form tied to a sheet definition registered for the
 * current sheet name. A ParsedThingFuncCE token is replaced with a ParsedThingFuncVar.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
    public class XlsBiff2DefinedNamePtgVisitor : ReplaceThingsPRNVisitor {
        /// <summary>
        /// Index from RegisterSheetDefinition in the constructor; every replacement token uses it.
        /// </summary>
        readonly int sheetDefinitionIndex;
        public XlsBiff2DefinedNamePtgVisitor(WorkbookDataContext dataContext, string currentSheetName) :
            base(dataContext) {
            SheetDefinition sd = new SheetDefinition(currentSheetName);
            sheetDefinitionIndex = dataContext.RegisterSheetDefinition(sd);
        }
        public override void Visit(ParsedThingArea thing) {
            ParsedThingArea3d newThing = new ParsedThingArea3d(thing.TopLeft, thing.BottomRight,
                                                               sheetDefinitionIndex, thing.DataType);
            ReplaceCurrentExpression(newThing);
        }
        public override void Visit(ParsedThingAreaErr thing) {
            ParsedThingAreaErr3d newThing = new ParsedThingAreaErr3d(sheetDefinitionIndex, thing.DataType);
            ReplaceCurrentExpression(newThing);
        }
        public override void Visit(ParsedThingAreaN thing) {
            // DataType is copied through an initializer, not a constructor argument.
            ParsedThingArea3dRel newThing = new ParsedThingArea3dRel(thing.First, thing.Last, sheetDefinitionIndex) { DataType = thing.DataType };
            ReplaceCurrentExpression(newThing);
        }
        public override void Visit(ParsedThingRef thing) {
            ParsedThingRef3d newThing = new ParsedThingRef3d(thing.Position, sheetDefinitionIndex, thing.DataType);
            ReplaceCurrentExpression(newThing);
        }
        public override void Visit(ParsedThingRefErr thing) {
            ParsedThingErr3d newThing = new ParsedThingErr3d(sheetDefinitionIndex, thing.DataType);
            ReplaceCurrentExpression(newThing);
        }
        public override void Visit(ParsedThingRefRel thing) {
            ParsedThingRef3dRel newThing = new ParsedThingRef3dRel(thing.Location, sheetDefinitionIndex, thing.DataType);
            ReplaceCurrentExpression(newThing);
        }
        public override void Visit(ParsedThingFuncCE thing) {
            // The function code keeps its value with bit 0x8000 set, e.g. code 0x0004 becomes
            // 0x8004; parameter count and data type carry over.
            ParsedThingFuncVar newThing = new ParsedThingFuncVar(thing.FuncCode | 0x8000, thing.ParamCount, thing.DataType);
            ReplaceCurrentExpression(newThing);
        }
    }
}
