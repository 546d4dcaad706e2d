/*
 * Declares a service that returns whether loading the assembly at a given path is approved.
 */
namespace CYMENEX.SyvoRia.Services {
	public interface ICustomAssemblyLoadingNotificationService {
		bool RequestApproval(string assemblyPath);
	}
}
