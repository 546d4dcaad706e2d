namespace P7ZipSharp.Native.Cross.Image
{
    /// <summary>
    /// Parts of a library file name; their lowercased names are the groups of ImageNameRegExp.
    /// </summary>
    public enum ImageNameParts
    {
        FullName,
        Prefix,
        Root,
        Suffix
    }
}
