/*
 * Ribbon item display styles: default, large, or small with or without text.
 */
namespace CYMENEX.Diagram.Core.Native.Ribbon {
	public enum MetaItemStyle {
		Default,
		Large,
		SmallWithText,
		SmallWithoutText
	}
}
