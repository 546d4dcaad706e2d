/*
 * Offers a CanRun check along with Lock and Unlock calls.
 */
#region Using Directives
#endregion
namespace CYMENEX.XtraScheduler.Services.Internal {
	public interface IAnimationService {
		bool CanRun();
		void Lock();
		void Unlock();
	}
}
