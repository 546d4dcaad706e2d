/*
 * Moves and resizes a drawing object on the active sheet using offsets and a size taken from the
 * request. The command is created only when the sent drawing index is below the sheet's drawing
 * object count. The UI state carries the new geometry to the command.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Commands.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class ShapeMoveAndResizeWebCommand : StandardCommandExecuteImplementationBase {
		protected const string offsetXParamName = "shapeOffsetX";
		protected const string offsetYParamName = "shapeOffsetY";
		protected const string widthParamName = "shapeWidth";
		protected const string heightParamName = "shapeHeight";
		protected const string drawingBoxIndexParamName = "drawingBoxIndex";
		public ShapeMoveAndResizeWebCommand(WebSpreadsheetCommandContext context) : base(context) {
		}
		protected int OffsetX { 
			// Each geometry property parses its parameter on every access, and int.Parse throws if
			// a value is missing or not an integer.
			get { return int.Parse(RequestParams[offsetXParamName]); } 
		}
		protected int OffsetY { 
			get { return int.Parse(RequestParams[offsetYParamName]); } 
		}
		protected int Width { 
			get { return int.Parse(RequestParams[widthParamName]); } 
		}
		protected int Height { 
			get { return int.Parse(RequestParams[heightParamName]); } 
		}
		protected int DrawingBoxIndex { 
			get { return int.Parse(RequestParams[drawingBoxIndexParamName]); }
		}
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			SpreadsheetCommand result = null;
			// The check only ensures the index is less than Count. With 3 objects, index 3 gives
			// null and index 2 creates the command, and a negative index also passes.
			if (this.ActiveSheet.DrawingObjects.Count > DrawingBoxIndex) {
				result = InnerControl.CreateCommand(SpreadsheetCommandId.ShapeMoveAndResize);
			}
			return result;
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			// Only the offsets and size are packed into the state. The drawing index is not
			// included in MoveAndResizeShapeInfo.
			return new DefaultValueBasedCommandUIState<MoveAndResizeShapeInfo> { Value = new MoveAndResizeShapeInfo(OffsetX, OffsetY, Width, Height) };
		}
	}
}
