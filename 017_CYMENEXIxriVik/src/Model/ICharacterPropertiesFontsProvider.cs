/*
 * Declares one read-write CharacterPropertiesFonts property for implementers.
 */
namespace CYMENEX.IxriVik.Model {
	#region ICharacterPropertiesFontsProvider
	public interface ICharacterPropertiesFontsProvider {
		CharacterPropertiesFonts Fonts { get; set; }
	}
	#endregion
}
