/*
 * A single UI platform choice, unlike the Platform flags enum in Generation.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum PlatformKind {
		Win,
		WPF
	}
}
