
/*
 * Enums for function parameter options and for the kinds of drawing objects.
 */
namespace CYMENEX.SyvoRia.Model {
	/// <summary>
	/// NonRequiredUnlimited is NonRequired + 2, which is 1 + 2 = 3, and
	/// DoNotDereferenceEmptyValueAsZero is 4, so the members are 0, 1, 3 and 4.
	/// </summary>
	public enum FunctionParameterOption { Default, NonRequired, NonRequiredUnlimited = NonRequired + 2, DoNotDereferenceEmptyValueAsZero = 4 }
	public enum DrawingObjectType { Picture, Chart, Shape, ConnectionShape, GroupShape, FormControl, SmartArt, Slicer, Timeline, ChartEx, LockedCanvas, SimpleTextBox }
}
