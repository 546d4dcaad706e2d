/*
 * Outline level box states: none, hovered and pressed.
 */
namespace CYMENEX.SyvoRia.Layout {
    public enum OutlineLevelBoxSelectType {
        None,
        Hovered,
        Pressed
    }
}
