/*
 * Holds a character style's tracked property change in one settable slot.
 */
namespace CYMENEX.IxriVik.Model {
	public class CharacterStyleRevisions {
		public CharacterStylePropertiesChangeRevision PropertiesChangeRevision { get; set; }
	}
}
