// Absent from the first commit (it belongs to the calc engine): the object whose formula is being
// edited. The part only passes it on, so it carries no members here.
namespace Infragistics.Win.CalcEngine
{
	public interface IFormulaProvider
	{
	}
}
