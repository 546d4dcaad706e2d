/*
 * Reports a document capability as allowed only when it is Default or Enabled.
 */
namespace CYMENEX.SyvoRia.Model {
	public static class DocumentCapabilityExtensions {
		public static bool IsAllowed(this DocumentCapability option) {
			return (option == DocumentCapability.Default) || (option == DocumentCapability.Enabled);
		}
	}
}
