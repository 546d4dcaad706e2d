/*
 * Contracts for views that load a ChartElementModel, refresh data and activity, and keep listeners
 * that accept ViewMessage objects, plus a bare notification interface.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public interface INotified {
        void Notify();
    }

    public interface IMessageListener {
        void AcceptMessage(ViewMessage message);
    }

    public interface IView {
        void LoadModel(ChartElementModel model);
        void UpdateData();
        void UpdateActivity(string parameter);
        void AddListener(IMessageListener listener);
        void RemoveListener(IMessageListener listener);
    }
}
