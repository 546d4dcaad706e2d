namespace P7ZipSharp
{
    /// <summary>
    /// Property ids of GetMethodProperty: kID is the method id (VT_UI8), kName its name (VT_BSTR).
    /// </summary>
    public enum NMethodPropID : uint
    {
        kID = 0,
        kName = 1
    }
}
