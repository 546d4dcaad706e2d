/*
 * Lays out list box items as tiles using the tile template engine. It plugs in list-box-specific
 * properties, a view info and a painter through the engine's factory overrides. The view info
 * clips tile groups to the owning list box's content rectangle.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.TableLayout;

namespace CYMENEX.XtraEditors.ViewInfo {
    internal class ListBoxTileEngine : TileTemplateEngine {
        public ListBoxTileEngine(BaseListBoxControl control) : base(control) {
            ListBox = control;
        }
        public BaseListBoxControl ListBox { get; }
        protected override TileTemplateEngineProperties CreateProperties() { return new ListBoxTileEngineProperties(); }
        protected override TileEngineViewInfo CreateViewInfo() { return new ListBoxTileEngineViewInfo(this); }
        protected override TileControlPainter CreatePainter() { return new ListBoxTileEnginePainter(); }
        /// <summary>
        /// The defaults are 2 pixels of padding on every side and no item borders, so items look
        /// like plain list rows rather than framed tiles.
        /// </summary>
        class ListBoxTileEngineProperties : TileTemplateEngineProperties {
            public ListBoxTileEngineProperties() {
                ItemPadding = new Padding(2);
                ItemBorderVisibility = TileItemBorderVisibility.Never;
            }
        }
        class ListBoxTileEngineViewInfo : TileEngineViewInfo {
            public ListBoxTileEngineViewInfo(ListBoxTileEngine control) : base(control) {
                Engine = control;
            }
            ListBoxTileEngine Engine { get; }
            /// <summary>
            /// Clipping is read from the list box each time, so it follows any change to the
            /// content rectangle.
            /// </summary>
            public override Rectangle GroupsClipBounds => Engine.ListBox.ViewInfo.ContentRect;
        }
    }
}
