/*
 * Auto filter value extended with a settable Visible flag for pivot use.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IPivotAutoFilterValue : IAutoFilterValue {
		bool Visible { get; set; }
	}
}
