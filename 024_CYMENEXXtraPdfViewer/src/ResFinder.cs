/*
 * An empty internal class with no members, state or behavior.
 */
namespace CYMENEX.XtraPdfViewer {
    class ResFinder {}
}
