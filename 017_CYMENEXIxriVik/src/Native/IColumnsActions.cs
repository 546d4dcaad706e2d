/*
 * One parameterless action per section column setting, working through implementer state.
 */
namespace CYMENEX.IxriVik.Native {
	public interface IColumnsActions {
		void ColumnCountAction();
		void ColumnsAction();
		void DrawVerticalSeparatorAction();
		void EqualWidthColumnsAction();
		void SpaceAction();
	}
}
