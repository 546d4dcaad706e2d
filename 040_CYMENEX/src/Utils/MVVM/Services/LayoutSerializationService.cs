/*
 * Saves and restores the layout of a component as a string through WorkspaceManagerSerializer. The
 * state at construction is kept in InitialState, and Deserialize falls back to it when given null,
 * which lets callers reset the layout. Once the target is disposed, both operations do nothing and
 * Serialize returns null.
 */
namespace CYMENEX.Utils.MVVM.Services {
    using System;
    using System.ComponentModel;
    using System.IO;
    public class LayoutSerializationService {
        IComponent target;
        readonly bool acceptNestedObjects;
        readonly string appName;
        protected LayoutSerializationService(IComponent target, bool acceptNestedObjects) {
            this.target = target;
            if(target != null) {
                // The runtime type name of the target is passed as the application name to both
                // serialization and deserialization, so the two calls agree on it.
                this.appName = target.GetType().Name;
                target.Disposed += new EventHandler(target_Disposed);
            }
            this.acceptNestedObjects = acceptNestedObjects;
            // Runs last so that target, appName and acceptNestedObjects are already set; with a
            // null target InitialState is null.
            InitialState = Serialize();
        }
        private void target_Disposed(object sender, EventArgs e) {
            ((IComponent)sender).Disposed -= new EventHandler(target_Disposed);
            target = null;
        }
        public string InitialState { get; private set; }
        public string Serialize() {
            if(target == null)
                return null;
            using(MemoryStream stream = new MemoryStream()) {
                WorkspaceManagerSerializer serializer = new WorkspaceManagerSerializer(false);
                serializer.Serialize(string.Empty, target, stream, appName, acceptNestedObjects);
                // Rewinds the stream so the reader starts at the written data rather than at its
                // end.
                stream.Seek(0, SeekOrigin.Begin);
                using(StreamReader reader = new StreamReader(stream)) {
                    return reader.ReadToEnd();
                }
            }
        }
        public void Deserialize(string state) {
            if(target == null)
                return;
            // Null restores the state captured at construction; empty or whitespace-only state
            // leaves the layout unchanged.
            state = state ?? InitialState;
            if(string.IsNullOrWhiteSpace(state)) return;
            using(MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(state))) {
                WorkspaceManagerSerializer serializer = new WorkspaceManagerSerializer(false);
                serializer.Deserialize(target, stream, appName);
            }
        }
        public static LayoutSerializationService Create(IComponent target, bool acceptNestedObjects) {
            IMVVMServiceTypesResolver resolver = MVVMTypesResolver.Instance as IMVVMServiceTypesResolver;
            return (LayoutSerializationService)DynamicServiceSource.Create<LayoutSerializationService, IComponent, bool>(
                new Type[] { resolver.GetILayoutSerializationServiceType() }, target, acceptNestedObjects);
        }
    }
}
