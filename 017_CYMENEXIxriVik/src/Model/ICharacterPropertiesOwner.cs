/*
 * Declares read-only access to an owner's document model, style index and character style.
 */
namespace CYMENEX.IxriVik.Model {
	#region ICharacterPropertiesOwner
	public interface ICharacterPropertiesOwner {
		DocumentModel DocumentModel { get; }
		int StyleIndex { get; }
		CharacterStyle CharacterStyle { get; }
	}
	#endregion
}
