/*
 * Describes the roots a tree view starts from: a base type gives each node a designer-editable
 * Tag, and three sealed node types name a root by special folder, path string or Guid, each with
 * an AutoExpand flag that defaults to true. Each node implements INode.Visit explicitly by calling
 * the visitor's AddNode overload that matches its key, passing Tag and AutoExpand along, so the
 * visitor alone decides how the root is built.
 */
namespace CYMENEX.XtraDialogs.FileExplorerExtensions {
    using System;
    using System.ComponentModel;
    using static System.Environment;
    using CYMENEX.XtraEditors;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Design;
    using CYMENEX.Utils.Editors;
    using CYMENEX.Utils.Serializing;
    using System.Drawing.Design;
    using CYMENEX.XtraTreeList;
    public class BaseNode {
        [DXCategory("Data")]
        [DefaultValue(null)]
        [Editor(typeof(UIObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        [XtraSerializableProperty]
        public object Tag { get; set; }
    }
    public sealed class EnvironmentSpecialFolderNode : BaseNode, INode {
        /// <summary>
        /// The default folder here must match the DefaultValue on Folder, or the designer would
        /// serialize a freshly created node as changed.
        /// </summary>
        public EnvironmentSpecialFolderNode() : this(SpecialFolder.Desktop) { }
        [DefaultValue(true)]
        public bool AutoExpand { get; set; } = true;
        public EnvironmentSpecialFolderNode(SpecialFolder folder) {
            Folder = folder;
        }
        [DefaultValue(SpecialFolder.Desktop)]
        public SpecialFolder Folder { get; set; }
        void INode.Visit(INodeVisitor visitor) {
            visitor.AddNode(Folder, Tag, AutoExpand);
        }
    }
    public sealed class PathNode : BaseNode, INode {
        /// <summary>
        /// An empty path matches DefaultValue(""), so a new node counts as unchanged.
        /// </summary>
        public PathNode() : this(string.Empty) { }
        [DefaultValue(true)]
        public bool AutoExpand { get; set; } = true;
        public PathNode(string path) {
            Path = path;
        }
        [DefaultValue("")]
        public string Path { get; set; }
        void INode.Visit(INodeVisitor visitor) {
            visitor.AddNode(Path, Tag, AutoExpand);
        }
    }
    public sealed class GuidNode : BaseNode, INode {
        static Guid desktopGuid = new Guid("B4BFCC3A-DB2C-424C-B029-7FE99A87C641");
        public GuidNode() : this(desktopGuid) { }
        [DefaultValue(true)]
        public bool AutoExpand { get; set; } = true;
        public GuidNode(Guid guid) {
            Guid = guid;
        }
        [Editor(typeof(GuidUITypeEditor), typeof(UITypeEditor))]
        public Guid Guid { get; set; }
        /// <summary>
        /// A Guid cannot be a constant attribute argument, so the designer learns the default
        /// through this ShouldSerialize/Reset pair instead of a DefaultValue attribute.
        /// </summary>
        bool ShouldSerializeGuid() {
            return Guid != desktopGuid;
        }
        void ResetGuid() {
            Guid = desktopGuid;
        }
        void INode.Visit(INodeVisitor visitor) {
            visitor.AddNode(Guid, Tag, AutoExpand);
        }
    }
}
