/*
 * Persists a form's size and maximized state in the registry through the registry XtraSerializer.
 * The constructor loads the saved values into the two properties and records them as a baseline.
 * SaveLayoutToRegistry writes back only when either property differs from that baseline.
 */
using CYMENEX.Utils.Registry;
using System.Drawing;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraCharts.Designer.Native {
    public class DesignerFormLayout {
        const string DefaultKey = "DesignerFormLayout";
        bool maximized, defaultMaximized;
        Size size = Size.Empty, defaultSize = Size.Empty;
        bool SizeChanged {
            get { return size != defaultSize; }
        }
        bool MaximizedChanged {
            get { return maximized != defaultMaximized; }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Visible)]
        public bool Maximized {
            get { return maximized; }
            set { maximized = value; } 
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Visible)]
        public Size Size {
            get { return size; }
            set { size = value; } 
        }
        
        public DesignerFormLayout() {
            LoadLayoutFromRegistry();
        }

        void SaveLayout(string registryNode) {
            RegistryXtraSerializer serializer = new RegistryXtraSerializer();
            serializer.SerializeObject(this, registryNode, DefaultKey);
        }

        void LoadLayout(string registryNode) {
            RegistryXtraSerializer serializer = new RegistryXtraSerializer();
            serializer.DeserializeObject(this, registryNode, DefaultKey);
        }

        void LoadLayoutFromRegistry() {
            try {
                LoadLayout("Software\\Developer Express\\XtraCharts\\");
                // The loaded values become the baseline that SaveLayoutToRegistry compares
                // against. If loading throws, these assignments are skipped, the exception is
                // swallowed and the baselines keep their initial Size.Empty and false.
                defaultSize = size;
                defaultMaximized = maximized;
            }
            catch {
            }
        }
        public void SaveLayoutToRegistry() {
            // No registry write happens when neither value changed since loading. For example, a
            // form left at its loaded size and state writes nothing.
            if(SizeChanged || MaximizedChanged)
                SaveLayout("Software\\Developer Express\\XtraCharts\\");
        }
    }
}
