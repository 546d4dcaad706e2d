// Absent from the first commit (it belongs to the shared library): the per-assembly holder of
// customized resource strings. The part only creates one, so it carries no members here.
namespace Infragistics.Shared
{
	public class ResourceCustomizer
	{
	}
}
