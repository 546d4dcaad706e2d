/*
 * Tab control for the filter popup that plugs in its own skin registrator, which supplies a custom
 * view info and painter. The view info insets the page area by the skin's tabbed-group padding
 * plus spacing and reports no separator element. The painter draws the selected pane with the
 * default skin element painter, uses no pane color and draws no separator. The background color
 * always follows the look-and-feel system Control color. Background painting skips the page client
 * area.
 */
namespace CYMENEX.XtraEditors.Filtering
{
    using CYMENEX.LookAndFeel;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Controls;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Filtering;
    using CYMENEX.XtraTab;
    using CYMENEX.XtraTab.Drawing;
    using CYMENEX.XtraTab.Registrator;
    using CYMENEX.XtraTab.ViewInfo;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    [ToolboxItem(false)]
    public class ExcelFilterTabControl : XtraTabControl
    {
        /// <summary>
        /// Clears the cached layout arguments of the values page and the filters page.
        /// </summary>
        internal void ClearCachedLayoutEventArgs(XtraTabPage pageValues, XtraTabPage pageFilters)
        {
            ControlBase.ClearCachedLayoutEventArgs(pageValues);
            ControlBase.ClearCachedLayoutEventArgs(pageFilters);
        }

        protected override bool AllowAnimationCore()
        {
            // Animation defaults to on only under the WindowsXP style; a non-null
            // UseAnimationForTabs option overrides that default either way.
            bool defaultValue = LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.WindowsXP;
            return (ExcelFilterOptions.Default.UseAnimationForTabs ?? defaultValue);
        }

        public override Color BackColor
        {
            get => 
                LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.Control);
            // Assignments are ignored, so the getter's system color always wins.
            set
            {
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // With no view info there are no page bounds to exclude, so nothing is painted.
            if (this.ViewInfo != null)
            {
                // The clip is saved and restored so the exclusion covers only the base background
                // paint, which then leaves the page client area untouched.
                GraphicsState state = e.Graphics.Save();
                e.Graphics.ExcludeClip(this.ViewInfo.PageClientBounds);
                base.OnPaintBackground(e);
                e.Graphics.Restore(state);
            }
        }

        protected override BaseViewInfoRegistrator CreateViewInstance() => 
            new ExcelTabPaneSkinViewInfoRegistrator();

        private sealed class ExcelTabPaneSkinViewInfoRegistrator : TabPaneSkinViewInfoRegistrator
        {
            public override BaseTabPainter CreatePainter(IXtraTab tabControl) => 
                new ExcelFilterTabControl.ExcelTabPaneSkinTabPainter(tabControl);

            public override BaseTabControlViewInfo CreateViewInfo(IXtraTab tabControl) => 
                new ExcelFilterTabControl.ExcelTabPaneSkinTabControlViewInfo(tabControl);
        }

        private sealed class ExcelTabPaneSkinTabControlViewInfo : TabPaneSkinTabControlViewInfo
        {
            public ExcelTabPaneSkinTabControlViewInfo(IXtraTab tabControl) : base(tabControl)
            {
            }

            protected override Rectangle CalcPageClientBounds()
            {
                SkinElement element = CommonSkins.GetSkin(TabControl.LookAndFeel)[CommonSkins.SkinLayoutTabbedGroupPadding];
                SkinElement element2 = CommonSkins.GetSkin(TabControl.LookAndFeel)[CommonSkins.SkinLayoutTabbedGroupSpacing];
                // If the skin lacks either element, the base bounds are used instead.
                if ((element == null) || (element2 == null))
                {
                    return base.CalcPageClientBounds();
                }
                using (CYMENEX.Skins.SafeForcedSkinElementDpiChange.Create(element, base.GraphicsInfo.Cache, false))
                {
                    // Margins are summed per edge and the page bounds shrink by that sum, e.g.
                    // padding 4 plus spacing 2 on each side turns a 200x100 page into 188x88.
                    var paddingDelta = element.ContentMargins + element2.ContentMargins;
                    return paddingDelta.Deflate(base.PageBounds);
                }
            }

            /// <summary>
            /// Returning null means there is no separator element to lay out.
            /// </summary>
            protected internal override SkinElement GetSeparatorSkinElement() => 
                null;
        }

        private sealed class ExcelTabPaneSkinTabPainter : TabPaneSkinTabPainter
        {
            public ExcelTabPaneSkinTabPainter(IXtraTab tabControl) : base(tabControl)
            {
            }

            /// <summary>
            /// An empty pane color means no custom tint is applied.
            /// </summary>
            protected override Color GetTabSkinPaneColor(SkinTabControlViewInfo vi) => 
                Color.Empty;

            protected override void DrawSelectedTabPaneWithCustomColorizer(TabDrawArgs e, SkinPageClientObjectInfo info, Color tabPaneColor)
            {
                // Ignores tabPaneColor and paints the pane with the default skin element painter.
                ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
            }

            /// <summary>
            /// Empty so no separator is drawn between tabs.
            /// </summary>
            protected override void DrawSeparator(TabDrawArgs e)
            {
            }
        }
    }
}
