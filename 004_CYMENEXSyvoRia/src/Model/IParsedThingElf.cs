/*
 * Translates itself into an IParsedThing within a given workbook data context.
 */
namespace CYMENEX.SyvoRia.Model {
	#region IParsedThingElf
	public interface IParsedThingElf {
		IParsedThing Translate(WorkbookDataContext context);
	}
	#endregion
}
