// The per-assembly holder of customized resource strings. The part only creates one, so it
// carries no members.
namespace Infragistics.Shared
{
	public class ResourceCustomizer
	{
	}
}
