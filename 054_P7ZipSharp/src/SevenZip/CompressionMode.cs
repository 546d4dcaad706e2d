namespace SevenZip
{
    /// <summary>
    /// How a compression run treats an archive that already exists.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>The archive is written anew from the incoming entries only.</summary>
        CreateOrOverwrite,
        /// <summary>Existing entries are kept; incoming entries replace those with the same path and follow them.</summary>
        CreateOrAppend,
        /// <summary>Existing entries are rewritten when the incoming one is newer; new paths are added.</summary>
        Update,
        /// <summary>Existing entries are rewritten when the incoming one is newer; no path is added.</summary>
        Freshen
    }
}
