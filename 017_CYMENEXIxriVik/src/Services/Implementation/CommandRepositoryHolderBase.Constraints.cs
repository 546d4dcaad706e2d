using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using UIStringId = CYMENEX.IxriVik.Localization.SubDocument.IxriVikCategoryDescription_InnerIds;

namespace CYMENEX.IxriVik.Services.Implementation {
	/// <summary>
	/// Generic holder with no members; TCommandRepository must be a class with a public
	/// parameterless constructor, and TOwner must be a reference type implementing
	/// IRichEditControl.
	/// </summary>
	public abstract partial class CommandRepositoryHolderBase<TCommandRepository, TOwner> where TCommandRepository : class, new() where TOwner : class, IRichEditControl {
	}
}
