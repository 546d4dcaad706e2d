/*
 * Interfaces for receiving a ChartElementModel and for getting or setting visibility.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public interface IModelBinded {
        void SetModel(ChartElementModel model);
    }
    public interface ISupportModelVisibility {
        bool Visible { get; set; }
    }
}
