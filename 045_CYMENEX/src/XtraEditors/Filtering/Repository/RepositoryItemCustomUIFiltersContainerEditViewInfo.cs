/*
 * Holds the layout state for the container editor. It has a transparent default appearance, does
 * not draw a focus rectangle and draws the parent background. Its content size is at least the
 * owner editor's template size.
 */
using System;
using System.Linq;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Repository;
using Ctr = CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraEditors.Filtering.Repository {
    public class RepositoryItemCustomUIFiltersContainerEditViewInfo : BaseEditViewInfo {
    public RepositoryItemCustomUIFiltersContainerEditViewInfo(RepositoryItem item) : base(item){
    }
    public override bool AllowDrawFocusRect {
        get {
            return false;
        }
        // Assignments are ignored, so the focus rectangle stays off.
        set {
        }
    }
        protected internal override bool AllowDrawParentBackground {
            get {
                return true;
            }
        }

        protected override AppearanceDefault CreateDefaultAppearance() {
            // Transparent back and fore colors let the parent background drawn by the painter show
            // through.
            return new AppearanceDefault(Color.Transparent, Color.Transparent,  GetDefaultFont());
        }
        /// <summary>
        /// Each dimension is the larger of the base size and the template size, for example base
        /// 100x20 and template 80x40 give 100x40.
        /// </summary>
        protected override Size CalcContentSize(Graphics g) {
            var result =  base.CalcContentSize(g);
            // Without a hosting CustomUIFiltersContainerEdit there is no template, so the base
            // size is used unchanged.
            if(OwnerEdit == null)
                return result;

            Size size = OwnerEdit.GetTemplateSize();
            result.Height = Math.Max(size.Height, result.Height);
            result.Width = Math.Max(size.Width, result.Width);
            return result;
        }
    

        public CustomUIFiltersContainerEdit OwnerEdit{
            get{
        return base.OwnerEdit as CustomUIFiltersContainerEdit;}
    }

        public RepositoryItemCustomUIFiltersContainerEdit Item {
            get {
        return base.Item as RepositoryItemCustomUIFiltersContainerEdit;}
    }
}
}
