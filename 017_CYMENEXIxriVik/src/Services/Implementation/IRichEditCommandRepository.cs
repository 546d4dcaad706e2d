/*
 * Declares a command repository for RichEditCommand objects keyed by RichEditCommandId, narrowed
 * to an owner type TOwner, which must be a reference type implementing IRichEditControl, so
 * factories can be registered for that owner.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.Services.Implementation
{
    public interface IRichEditCommandRepository<TOwner> : IRichEditCommandRepository, ICommandRepository<RichEditCommand, RichEditCommandId, IRichEditControl>
    where TOwner : class, IRichEditControl
    {
        void AddCommand(RichEditCommandId commandID, CommandFactory<RichEditCommand, TOwner> factory);
    }
}
