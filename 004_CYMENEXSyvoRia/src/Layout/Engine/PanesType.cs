/*
 * Four pane kinds: the main pane, top-right, bottom-left and frozen panes.
 */
namespace CYMENEX.SyvoRia.Layout.Engine {
    public enum PanesType {
        MainPane,
        TopRightPane,
        BottomLeftPane,
        FrozenPane
    }
}
