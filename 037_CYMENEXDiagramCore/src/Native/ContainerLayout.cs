/*
 * Layout modes for a container: plain container, vertical or horizontal list, stack, diagram list.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum ContainerLayout {
		Container,
		VerticalList,
		HorizontalList,
		Stack,
		DiagramList
	}
}
