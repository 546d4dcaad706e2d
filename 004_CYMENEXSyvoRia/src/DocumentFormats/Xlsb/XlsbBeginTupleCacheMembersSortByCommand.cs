/*
 * Points CurrentTuple at the CurrentSortByTuple that the enclosing set record stored, and
 * overrides Execute to return None without adding anything.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;

	public class XlsbBeginTupleCacheMembersSortByCommand : XlsbBeginTupleCacheEntryMembersCommand {

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentTuple = contentBuilder.CurrentSortByTuple;
		}

		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			return XlsbCommandReturnCode.None;
		}
	}
}
