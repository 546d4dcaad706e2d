namespace CYMENEX.IxriVik.Services.Implementation;

/// <summary>
/// Represents basic implementation for command repository holder with keyed singletone.
/// </summary>
/// <typeparam name="TCommandRepository">
/// The type of holding command repository.
/// </typeparam>
/// <typeparam name="TOwner">
/// The type of owner ob command repository.
/// </typeparam>
public abstract partial class CommandRepositoryHolderBase<TCommandRepository, TOwner>
    where TCommandRepository : class, new()
    where TOwner : class, IRichEditControl
{
    /// <summary>
    /// Being static in a generic class, this lock exists once per closed combination of
    /// TCommandRepository and TOwner, not across all holders.
    /// </summary>
    private static readonly object sync = new();
}
