// Absent from the first commit (it belongs to the calc engine): the function a formula builder
// lists. The part only passes it on, so it carries no members here.
namespace Infragistics.Win.CalcEngine
{
	public class UltraCalcFunction
	{
	}
}
