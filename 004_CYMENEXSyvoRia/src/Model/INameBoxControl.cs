/*
 * Name box contract with a single settable selection-mode flag.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface INameBoxControl {
		bool SelectionMode { get; set; }
	}
}
