/*
 * One parameterless action per line-numbering setting of a section.
 */
namespace CYMENEX.IxriVik.Native {
	public interface ILineNumberingActions {
		void DistanceAction();
		void NumberingRestartTypeAction();
		void StartingLineNumberAction();
		void StepAction();
	}
}
