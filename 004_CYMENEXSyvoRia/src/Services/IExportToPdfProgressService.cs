/*
 * Declares a progress service with an initializer that takes a page count and a separate increment
 * call.
 */
namespace CYMENEX.SyvoRia.Services {
	public interface IExportToPdfProgressService {
		void Initialize(int pageCount);
		void Increment();
	}
}
