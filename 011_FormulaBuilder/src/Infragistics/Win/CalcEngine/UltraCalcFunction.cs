// A function the formula builder lists. The part only passes it on, so it carries no members.
namespace Infragistics.Win.CalcEngine
{
	public class UltraCalcFunction
	{
	}
}
