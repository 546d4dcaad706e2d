namespace P7ZipSharp.NWildcard;

/// <summary>
/// How CCensor.AddItem treats the leading parts of a path.
/// </summary>
public enum ECensorPathMode
{
    k_RelatPath,
    k_FullPath,
    k_AbsPath
}
