// The object whose formula is being edited. The part only passes it on, so it carries no members.
namespace Infragistics.Win.CalcEngine
{
	public interface IFormulaProvider
	{
	}
}
