namespace P7ZipSharp
{
    /// <summary>
    /// An object that keeps the callback tables made for it alive as long as it lives.
    /// </summary>
    public interface IInterfaceCallbackOwner
    {
        void AddInterfaceCallback(IUnknown_Callback unknownCallback);
    }
}
