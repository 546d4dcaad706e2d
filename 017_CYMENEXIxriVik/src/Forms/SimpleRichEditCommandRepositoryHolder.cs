/*
 * Swaps the standard paste command for a simpler one. SimpleRichEditCommandRepositoryHolder fills
 * its repository with the base commands and then rebinds PasteSelection to
 * SimplePasteSelectionCommand. SimpleRichEditCommandFactoryService hands out that holder's shared
 * Instance repository, and the paste command's CreateInsertObjectCommand supplies
 * SimplePasteSelectionCoreCommand to carry out the insertion.
 */
using SimpleRichEditCommandId = CYMENEX.IxriVik.Commands.RichEditCommandId;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Utils;
namespace CYMENEX.IxriVik.Forms {
	using CYMENEX.IxriVik.Commands;
	#region SimpleRichEditCommandRepositoryHolder
	public class SimpleRichEditCommandRepositoryHolder : CommandRepositoryHolderBase<SimpleRichEditCommandRepositoryHolder, IRichEditControl> {
		protected internal override void PopulateCommandRepository(IRichEditCommandRepository<IRichEditControl> repository) {
			base.PopulateCommandRepository(repository);
			// The base registration is removed before the replacement is added, so the
			// PasteSelection id ends up bound to the simple factory.
			repository.RemoveCommand(SimpleRichEditCommandId.PasteSelection);
			repository.AddCommand(SimpleRichEditCommandId.PasteSelection, owner => new SimplePasteSelectionCommand(owner));
		}
		protected override IRichEditCommandRepository<IRichEditControl> CreateCommandRepositoryCore() {
			return new RichEditCommandRepository<IRichEditControl>();
		}
	}
	#endregion
	#region SimpleRichEditCommandFactoryService
	public class SimpleRichEditCommandFactoryService : RichEditCommandFactoryService {
		public SimpleRichEditCommandFactoryService(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// Every service instance returns the repository of the one static Instance, not a
		/// repository of its own per control.
		/// </summary>
		protected internal override IRichEditCommandRepository CommandRepository { get { return SimpleRichEditCommandRepositoryHolder.Instance.CommandRepository; } }
	}
	#endregion
	#region SimplePasteSelectionCommand
	public class SimplePasteSelectionCommand : PasteSelectionCommand {
		public SimplePasteSelectionCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new SimplePasteSelectionCoreCommand(Control);
		}
	}
	#endregion
}
