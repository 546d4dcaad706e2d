/*
 * Lists range rights. EditWithoutPassword is explicitly given the value 1, so the default value 0
 * matches no named member.
 */
namespace CYMENEX.SyvoRia.Services.Implementation {
	public enum RangeRights {
		EditWithoutPassword = 1
	}
}
