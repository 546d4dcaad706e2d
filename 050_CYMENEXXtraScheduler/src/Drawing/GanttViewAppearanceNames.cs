/*
 * Two appearance keys, each valued exactly as its own name.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public static class GanttViewAppearanceNames {
        public const string Dependency = "Dependency";
        public const string SelectedDependency = "SelectedDependency";
    }

}
