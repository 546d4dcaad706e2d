/*
 * Draws one SQL join as a right-angle connector between two diagram items in the query builder.
 * The constructor picks the begin and end markers from the join type and stores them in fields,
 * which the overridden arrow properties read and write. UpdateSkinColors sets the colors from the
 * current skin, and the permission overrides stop users from rotating, copying, deleting, moving
 * or resizing the connector.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Diagram.Core;
using CYMENEX.XtraDiagram;
using CYMENEX.DataAccess.Sql;
using CYMENEX.Skins;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    public class QueryBuilderDiagramConnector : DiagramConnector, ISupportSkinColors {
        public QueryBuilderDiagramConnector(DiagramItem beginItem, DiagramItem endItem, Join relation) : base(beginItem, endItem) {
            Type = ConnectorType.RightAngle;
            Appearance.BorderSize = 1;

            Relation = relation;
            
            // Inner puts a dot at the end only, left puts an arrow at the end, right puts an arrow
            // at the begin and a dot at the end, and full puts arrows at both ends. Any other join
            // type leaves both markers null, because the fields start as null.
            switch (Relation.SqlJoinType) {
                case SqlJoinType.InnerJoin:
                    this.beginArrow = null;
                    this.endArrow = Diagram.Core.ArrowDescriptions.FilledDot;
                    break;
                case SqlJoinType.LeftJoin:
                    this.beginArrow = null;
                    this.endArrow = Diagram.Core.ArrowDescriptions.Filled90;
                    break;
                case SqlJoinType.RightJoin:
                    this.beginArrow = Diagram.Core.ArrowDescriptions.Filled90;
                    this.endArrow = Diagram.Core.ArrowDescriptions.FilledDot;
                    break;
                case SqlJoinType.FullJoin:
                    this.beginArrow = Diagram.Core.ArrowDescriptions.Filled90;
                    this.endArrow = Diagram.Core.ArrowDescriptions.Filled90;
                    break;
            }
        }

        /// <summary>
        /// This is set once in the constructor and cannot be replaced afterwards.
        /// </summary>
        public Join Relation { get; }

        CYMENEX.Diagram.Core.ArrowDescription endArrow;
        /// <summary>
        /// A plain field backs this property, so a marker set later replaces the one the
        /// constructor chose from the join type.
        /// </summary>
        public override ArrowDescription EndArrow {
            get {
                return endArrow;
            }
            set {
                endArrow = value;
            }
        }

        CYMENEX.Diagram.Core.ArrowDescription beginArrow;
        public override ArrowDescription BeginArrow {
            get {
                return beginArrow;
            }
            set {
                beginArrow = value;
            }
        }

        /// <summary>
        /// Fore and border colors both take the skin's window-text color, so the line and its text
        /// match, while the background takes the window color.
        /// </summary>
        public void UpdateSkinColors(ISkinProvider lookAndFeel) {
            Appearance.ForeColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.WindowText);
            Appearance.BackColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.Window);
            Appearance.BorderColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.WindowText);
        }
        /// <summary>
        /// Each setter discards its value, so every getter keeps reporting false whatever callers
        /// assign.
        /// </summary>
        public override bool? CanRotate { get { return false; } set { } }
        public override bool CanCopy { get { return false; } set { } }
        public override bool CanDelete { get { return false; } set { } }
        public override bool? CanMove { get { return false; } set { } }
        public override bool? CanResize { get { return false; } set { } }
    }
}
