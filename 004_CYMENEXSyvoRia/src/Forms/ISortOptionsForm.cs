/*
 * Shows a sort options form and refreshes it from a pivot view model.
 */
namespace CYMENEX.SyvoRia.Forms {
    public interface ISortOptionsForm {
        void Show();
        void Update(PivotTableMoreSortOptionsViewModel viewModel);
    }
}
