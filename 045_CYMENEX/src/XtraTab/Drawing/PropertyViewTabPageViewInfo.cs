/*
 * Keeps per-page header geometry for the property-view tab style: a cached outline path that this
 * view info owns, and a factory for new outlines.
 */
namespace CYMENEX.XtraTab.Drawing {
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using CYMENEX.XtraTab;
    using CYMENEX.XtraTab.ViewInfo;

    public class PropertyViewTabPageViewInfo : BaseTabPageViewInfo {
        GraphicsPath pagePath;
        public PropertyViewTabPageViewInfo(IXtraTabPage page) : base(page) { }
        public override void Clear() {
            base.Clear();
            PagePath = null;
        }
        /// <summary>
        /// The setter disposes the previous path before replacing it. Assigning the same instance
        /// again does nothing, and Clear passes null so the old path is released.
        /// </summary>
        public GraphicsPath PagePath {
            get { return pagePath; }
            set {
                if (PagePath == value)
                    return;
                if(PagePath != null) pagePath.Dispose();
                pagePath = value;
            }
        }
        protected virtual ITabPathCalculator GetPathCalculator() {
            return new PropertyTabPath2();
        }
        /// <summary>
        /// When standard is false the outline is just the bounds rectangle. Otherwise a new
        /// calculator from GetPathCalculator builds it, and subclasses can change the shape by
        /// overriding that method.
        /// </summary>
        public virtual GraphicsPath CalcTabPath(Rectangle bounds, TabHeaderLocation location, bool standard) {
            if(!standard) {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(bounds);
                return path;
            }
            return GetPathCalculator().GetTabPath(bounds, location);
        }
    }
}
