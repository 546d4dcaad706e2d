/*
 * Raises SmartTagUpdate with tile control smart tag event arguments.
 */
namespace CYMENEX.XtraEditors {
	public interface ITileControlUpdateSmartTag {
		event SmartTagUpdateEventHandler SmartTagUpdate;
	}
}
