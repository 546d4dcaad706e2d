namespace P7ZipSharp
{
    /// <summary>
    /// Property ids of GetMethodProperty: kName is the method's name (VT_BSTR).
    /// </summary>
    public enum NMethodPropID : uint
    {
        kName = 1
    }
}
