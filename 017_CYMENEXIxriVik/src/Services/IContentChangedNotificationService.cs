/*
 * COM-visible hook that is called to signal that document content changed.
 */
using System.Runtime.InteropServices; 
namespace CYMENEX.IxriVik.Services {
	#region IContentChangedNotificationService
	[ComVisible(true)]
	public interface IContentChangedNotificationService {
		void NotifyContentChanged();
	}
	#endregion
}
