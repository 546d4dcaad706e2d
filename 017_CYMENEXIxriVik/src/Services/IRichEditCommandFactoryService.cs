/*
 * COM-visible factory that creates a RichEditCommand from a RichEditCommandId.
 */
using System.Runtime.InteropServices; 
using CYMENEX.IxriVik.Commands;
namespace CYMENEX.IxriVik.Services {
	#region IRichEditCommandFactoryService
	[ComVisible(true)]
	public interface IRichEditCommandFactoryService {
		RichEditCommand CreateCommand( RichEditCommandId id);
	}
	#endregion
}
