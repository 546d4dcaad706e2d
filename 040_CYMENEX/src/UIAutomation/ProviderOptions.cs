namespace CYMENEX.UIAutomation
{
	/// <summary>
	///	Options for a provider.
	/// </summary>
	/// <remarks>
    /// <para>
	/// <see cref="ProviderOptions.UseComThreading"/> is the one provider option that independent
	/// fragments can return. It can only be returned when <see langword="Null"/> is returned
	/// for <see cref="P:CYMENEX.UIAutomation.IRawElementProviderSimple.HostRawElementProvider"/>.
	/// </para>
	/// <para>
	/// If the element is being hosted in process with the client, the provider might return
	/// additional options.
	/// </para>
	/// <para>
	/// Entries can be combined with the bitwise OR operator. For more information
	/// see the MSDN documentation.
	/// </para>
    /// <para>
	/// The following options are unlikely to be needed by many providers.
	/// </para>
    /// <para>
	/// <see cref="ProviderOptions.ClientSideProvider"/>
	/// indicates the client should first attempt to load an in process provider.
	/// This enables the provider to provide extended support for the client.
	/// </para>
    /// <para>
	/// <see cref="ProviderOptions.ServerSideProvider"/>
	/// indicates that the provider does not wish to load into the client process.
	/// This might be necessary if the provider takes an explicit dependency
	/// onto an assembly that might not be loadable in the client process, or
	/// perhaps for security reasons. This option might be considered as a
	/// first step for providers who wish to establish the client-server
	/// version of their UI Automation support.
	/// </para>
    /// <para>
	/// <see cref="ProviderOptions.NonClientAreaProvider"/>
	/// indicates that the returning provider is a replacement non-client provider.
	/// When a provider indicates that it provides non-client area information for an element,
	/// the UI Automation core will issue a message to that element to attempt to register
	/// itself as a non-client provider. The window can choose to honor or ignore the message, the result of
	/// which is returned to the provider via this property. If the window honors the messages,
	/// the UI Automation core will request accessibility information from the client, including the client
	/// RawElementProvider.
	/// </para>
    /// <para>
	/// <see cref="ProviderOptions.OverrideProvider"/>
	/// indicates that the returning provider is to <see cref="ProviderOptions.OverrideProvider"/> existing automation for the
	/// element. If the window honors the message, it will use detail from this returning
	/// provider in responses to events and automation requests.
	/// </para>
    /// <para>
	/// <see cref="ProviderOptions.ProviderOwnsSetFocus"/>
	/// indicates that the provider will accept focus.
	/// </para>
	/// </remarks>
	public enum ProviderOptions: int
	{
        /// <summary>
        ///	Indicates client-side proxy should be loaded.
        /// </summary>
        ClientSideProvider = 0x0001,

        /// <summary>
        ///	Indicates client-side proxy should not be loaded.
        /// </summary>
        ServerSideProvider = 0x0002,

        /// <summary>
        ///	Indicates that this is a non-client area provider.
        /// </summary>
        NonClientAreaProvider = 0x0004,

        /// <summary>
        ///	For internal use only, do not set.
        /// </summary>
        OverrideProvider = 0x0008,

        /// <summary>
        ///	Indicates that the provider will accept focus; used
        /// primarily if client is hosted as ActiveX control.
        /// </summary>
        ProviderOwnsSetFocus = 0x0010,

        /// <summary>
        ///	Set this option if your provider is implemented
        /// in an Apartment Threaded Component Object Model
        /// (COM) from which client-side UI Automation
        /// providers will be requested.
        /// </summary>
        /// <remarks>
        ///	The UI Automation client framework will use
        /// COM threading when requesting interfaces from the
        /// provider.
        /// </remarks>
        UseComThreading = 0x0020
	}
}
