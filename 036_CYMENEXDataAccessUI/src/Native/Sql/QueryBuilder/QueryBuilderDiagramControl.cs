/*
 * Query builder diagram that swaps in its own controller and changes how items move and which
 * cursor is shown. The controller adds routing for right-angle and curved connectors, hides the
 * selection outline and limits resize handles. Moves are re-parented so that tables never nest,
 * and unmovable items get the default cursor.
 */
using CYMENEX.Diagram.Core;
using CYMENEX.Diagram.Core.Native;
using CYMENEX.XtraDiagram;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    [ToolboxItem(false)]
    public class QueryBuilderDiagramControl : EditorDiagramControl {
        class QueryBuilderDiagramController : DiagramController {
            public QueryBuilderDiagramController(IDiagramControl diagram) : base(diagram) {
                // Connectors built with the RightAngle type, like the join connectors, are routed
                // through this strategy.
                this.RegisterRoutingStrategy(CYMENEX.Diagram.Core.ConnectorType.RightAngle, EditorDiagramRoutingStrategy.Instance);
                this.RegisterRoutingStrategy(CYMENEX.Diagram.Core.ConnectorType.Curved, EditorCurvedRoutingStrategy.Instance);
            }
            internal override double SelectionStrokeThickness => 0;
            /// <summary>
            /// With no column item selected, only the bottom-right and bottom-center handles are
            /// offered, and they resize without scaling. Selecting any column item removes all
            /// handles.
            /// </summary>
            internal override IEnumerable<ResizeMode> GetSelectionResizeModes() {
                if(!SelectedItems.OfType<TableColumnBaseDiagramItem>().Any())
                    return new ResizeMode[] { ResizeMode.RightBottomResizeNoScale, ResizeMode.BottomCenterResizeNoScale };
                return Enumerable.Empty<ResizeMode>();
            }
        }
        /// <summary>
        /// After base handling, a table dropped onto another table is reattached to the root item
        /// instead.
        /// </summary>
        protected override void OnItemsMoving(DiagramItemsMovingEventArgs e) {
            base.OnItemsMoving(e);
            foreach(MovingItem movingItem in e.Items.Where(x => x.NewParent is TableDiagramItemBase && x.Item is TableDiagramItemBase))
                movingItem.NewParent = (DiagramItem)this.RootItem();
        }
        protected override DiagramController CreateController() {
            return new QueryBuilderDiagramController(this);
        }
        /// <summary>
        /// In the hit handlers given here, an unmovable item, or a selection holding one, shows the
        /// default cursor instead of the cursor base set. The last handler keeps that base cursor.
        /// </summary>
        protected override void OnCustomCursor(DiagramCustomCursorEventArgs e) {
            base.OnCustomCursor(e);
            e.Cursor = e.HitInfo.MatchHitInfo(item => item is IUnmovableItem ? Cursors.Default : e.Cursor,
                    null,
                    null, null,
                    null, null, null,
                    item => item is IUnmovableItem ? Cursors.Default : e.Cursor,
                    () => SelectedItems.OfType<IUnmovableItem>().Any() ? Cursors.Default : e.Cursor,
                    null, null, () => e.Cursor);
        }

    }
}
