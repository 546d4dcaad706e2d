/*
 * Parameterless actions, one for each group of table properties, from borders to floating
 * position.
 */
namespace CYMENEX.IxriVik.Native {
	public interface ICombinedTablePropertiesActions {
		void BordersAction();
		void CellMarginsAction();
		void CellSpacingAction();
		void TableIndentAction();
		void PreferredWidthAction();
		void GeneralSettingsAction();
		void FloatingPositionAction();
	}
}
