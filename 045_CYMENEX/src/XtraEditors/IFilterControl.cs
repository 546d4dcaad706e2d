/*
 * Filter control contracts: the control takes a column collection with a menu manager, a default
 * column and a view mode, exposes its criteria, their validity and display options, and raises
 * filter text changes. Two smaller interfaces expose the tree model and an owner's FilterControl.
 */
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.XtraEditors.Menu;
using CYMENEX.Utils.Menu;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Data.Filtering;
namespace CYMENEX.XtraEditors {
	public interface IFilterControl {
		void SetFilterColumnsCollection(FilterColumnCollection columns, IDXMenuManager manager);
		void SetDefaultColumn(FilterColumn column);
		void SetViewMode(FilterEditorViewMode view);
		CriteriaOperator FilterCriteria { get; set; }
		bool ShowOperandTypeIcon { get; set; }
		UserLookAndFeel LookAndFeel { get; }
		event FilterTextChangedEventHandler FilterTextChanged;
		bool IsFilterCriteriaValid {get;}
		bool UseMenuForOperandsAndOperators { get; set; }
		FilterControlAllowAggregateEditing AllowAggregateEditing { get; set; }
	}
	public interface IFilterControlGetModel {
		FilterTreeNodeModel Model { get; }
	}
	public interface IFilterControlOwner {
		FilterControl FilterControl { get; }
	}
}
