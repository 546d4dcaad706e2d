namespace CYMENEX.Utils.MVVM.Services {
    using System;
    using System.Windows.Forms;
    /// <summary>
    /// Base type for message-box services bound to an owner window. The static methods map a
    /// DefaultMessageBoxServiceType to the matching factory getter, and MessageBoxServiceProxy
    /// registers one of the three kinds as a default service with no owner. Each call builds a new
    /// factory from the message-box service interface type supplied by the resolver.
    /// </summary>
    public class MessageBoxService {
        protected MessageBoxService(IWin32Window owner) {
            this.Owner = owner;
        }
        public IWin32Window Owner { get; private set; }
        /// <summary>
        /// Receives the Form used for the message box so its appearance can be adjusted.
        /// </summary>
        public Action<Form> MessageBoxFormStyle { get; set; }
        #region static methods
        public static MessageBoxService CreateMessageBoxService() { return Create(DefaultMessageBoxServiceType.MessageBox, null); }
        public static MessageBoxService CreateMessageBoxService(IWin32Window owner) { return Create(DefaultMessageBoxServiceType.MessageBox, owner); }
        public static MessageBoxService CreateXtraMessageBoxService() { return Create(DefaultMessageBoxServiceType.XtraMessageBox, null); }
        public static MessageBoxService CreateXtraMessageBoxService(IWin32Window owner) { return Create(DefaultMessageBoxServiceType.XtraMessageBox, owner); }
        public static MessageBoxService CreateFlyoutMessageBoxService() { return Create(DefaultMessageBoxServiceType.FlyoutMessageBox, null); }
        public static MessageBoxService CreateFlyoutMessageBoxService(IWin32Window owner) { return Create(DefaultMessageBoxServiceType.FlyoutMessageBox, owner); }
        public static MessageBoxService Create(DefaultMessageBoxServiceType type) { return Create(type, null); }
        /// <summary>
        /// Any value outside the three named kinds falls through to the Xtra message box.
        /// </summary>
        public static MessageBoxService Create(DefaultMessageBoxServiceType type, IWin32Window owner) {
            IMessageBoxServiceFactory factory = MessageBoxServiceProxy.CreateMessageBoxServiceFactory();
            switch(type) {
                case DefaultMessageBoxServiceType.MessageBox:
                    return factory.GetMessageBoxService(owner);
                case DefaultMessageBoxServiceType.XtraMessageBox:
                    return factory.GetXtraMessageBoxService(owner);
                case DefaultMessageBoxServiceType.FlyoutMessageBox:
                    return factory.GetFlyoutMessageBoxService(owner);
                default:
                    return factory.GetXtraMessageBoxService(owner);
            }
        }
        #endregion
    }
    sealed class MessageBoxServiceProxy {
        public static void RegisterMessageBoxService() {
            RegisterMessageBoxService(f => f.GetMessageBoxService(null));
        }
        public static void RegisterXtraMessageBoxService() {
            RegisterMessageBoxService(f => f.GetXtraMessageBoxService(null));
        }
        public static void RegisterFlyoutMessageBoxService() {
            RegisterMessageBoxService(f => f.GetFlyoutMessageBoxService(null));
        }
        /// <summary>
        /// The registered delegate creates a new factory each time it is invoked, not once at
        /// registration.
        /// </summary>
        static void RegisterMessageBoxService(Func<IMessageBoxServiceFactory, object> getService) {
            POCOInterfacesProxy.Instance.RegisterDefaultService(() => getService(CreateMessageBoxServiceFactory()));
        }
        internal static IMessageBoxServiceFactory CreateMessageBoxServiceFactory() {
            return new MessageBoxServiceFactory(((IMVVMServiceTypesResolver)MVVMTypesResolver.Instance).GetIMessageBoxServiceType());
        }
    }
}
