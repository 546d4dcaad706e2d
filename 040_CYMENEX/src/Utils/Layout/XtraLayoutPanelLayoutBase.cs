/*
 * Snapshot of one layout pass: a panel plus the items placed in it, with hit-testing that returns
 * the first item in array order whose margin bounds contain the point, or null when none does.
 */
using CYMENEX.Utils.Base;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.Utils.Layout
{
    public abstract class XtraLayoutPanelLayoutBase<TPanel, TItem> where TPanel : IXtraLayoutPanel where TItem : XtraLayoutPanelLayoutItemBase
    {
        private readonly TPanel layoutPanel;
        private readonly TItem[] items;

        protected XtraLayoutPanelLayoutBase(TPanel layoutPanel, TItem[] items)
        {
            this.layoutPanel = layoutPanel;
            this.items = items;
        }

        public TPanel LayoutPanel => layoutPanel;

        public TItem[] Items => items;

        public TItem GetItemByPoint(Point point)
        {
            return Items.FirstOrDefault(x => x.MarginBounds.Contains(point));
        }
    }
}
