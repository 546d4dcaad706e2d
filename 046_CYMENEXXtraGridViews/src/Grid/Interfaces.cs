/*
 * Contracts for design-time support (enabled state, starting a drag, forced design mode) and for a
 * lookup grid's init, setup, filter, show and row-reveal steps.
 */
namespace CYMENEX.XtraGrid.Views.Grid {
	using System.Windows.Forms;

	public interface IGridDesignTime {
		bool Enabled { get; }
		DragDropEffects DoDragDrop(object obj);
		bool ForceDesignMode { get; set; }
	}

	public interface IGridLookUp {
		void Init();
		void Setup();
		void SetDisplayFilter(string text);
		void Show(object editValue, string filterText);
		void MakeRowVisible(int rowHandle);
	}
}
