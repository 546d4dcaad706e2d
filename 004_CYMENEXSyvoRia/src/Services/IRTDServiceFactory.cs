/*
 * Declares a factory that creates RTD service instances.
 */
namespace CYMENEX.SyvoRia.Services {
	public interface IRTDServiceFactory {
		IRTDService CreateRTDService();
	}
}
