/*
 * Wraps a stateful object as a tree-list item whose text is a display name, wrapped in <b> tags
 * while the item reports unsaved changes. The wrapper listens to the item's PropertyChanged and
 * asks the tree list to redo its layout only when the IsChanged flag flips. Dispose unhooks that
 * handler. Subclasses supply the plain name: either an element type name with its id, or the fixed
 * text "Image" for the root.
 */
namespace CYMENEX.Utils.Design {
    using System.ComponentModel;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraTreeList;
    internal abstract class SvgImageTreeItemWrapper<T> : ISvgImageTreeItemWrapper<T> where T : class, IStatefulObject {
        protected abstract string GetItemDisplayNameCore();
        private TreeList treeList;
        /// <summary>
        /// Last IsChanged value seen, so a layout pass runs only when the flag flips, not on every
        /// property change.
        /// </summary>
        private bool isChanged;
        public SvgImageTreeItemWrapper(TreeList treeList, T item) {
            this.treeList = treeList;
            Item = item;
            item.PropertyChanged += OnItemPropertyChanged;
            isChanged = Item.IsChanged;
        }
        /// <summary>
        /// After this, Item is null and ToString falls back to the base text instead of the display
        /// name.
        /// </summary>
        public void Dispose() {
            Item.PropertyChanged -= OnItemPropertyChanged;
            Item = null;
            treeList = null;
        }
        public T Item { get; private set; }
        void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(isChanged != Item.IsChanged)
                treeList.LayoutChanged();
            isChanged = Item.IsChanged;
        }
        public override string ToString() {
            if(Item == null)
                return base.ToString();
            return GetItemDisplayName();
        }
        string GetItemDisplayName() {
            string name = GetItemDisplayNameCore();
            if(!Item.IsChanged)
                return name;
            // Bold markup marks items with unsaved changes.
            return "<b>" + name + "</b>";
        }
    }
    internal class SvgImageTreeItemWrapper : SvgImageTreeItemWrapper<SvgImageItem> {
        public SvgImageTreeItemWrapper(TreeList treeList, SvgImageItem item) : base(treeList, item) {
        }
        protected override string GetItemDisplayNameCore() {
            // For example, an element of type SvgCircle with Id "c1" gives "Circle&lt;c1&gt;". The
            // brackets are escaped so they are not read as markup. With an empty Id the result is
            // just "Circle".
            string name = Item.GetElement().GetType().Name.Replace("Svg", string.Empty);
            if(string.IsNullOrEmpty(Item.Id))
                return name;
            return name + "&lt;" + Item.Id + "&gt;";
        }
    }
    internal class SvgImageTreeRootItemWrapper : SvgImageTreeItemWrapper<SvgImageRootOptionsProvider> {
        public SvgImageTreeRootItemWrapper(TreeList treeList, SvgImageRootOptionsProvider appearance) : base(treeList, appearance) {
        }
        protected override string GetItemDisplayNameCore() {
            return "Image";
        }
    }
}
