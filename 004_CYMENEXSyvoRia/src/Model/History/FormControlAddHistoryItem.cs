/*
 * Records the insertion of a form control drawing object on a worksheet, reporting its API shape
 * type as FormControl.
 */
using CYMENEX.Spreadsheet;
namespace CYMENEX.SyvoRia.Model.History {
    public class FormControlAddHistoryItem : DrawingObjectInsertedHistoryItemBase {
        public FormControlAddHistoryItem(Worksheet worksheet, FormControlBase formControl) : base(worksheet, formControl) { }
        protected override ShapeType ApiShapeType { get { return ShapeType.FormControl; } }
    }
}
