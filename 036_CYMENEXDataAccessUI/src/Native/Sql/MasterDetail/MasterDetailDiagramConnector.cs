/*
 * Draws a fixed, curved link between a master query column and a detail query column on the
 * master-detail diagram, and keeps the relation's names for callers to read back. The long
 * constructor looks up both endpoint columns in a nested map and then chains to the short
 * constructor, which sets the link's border and shape. Skin colors are applied separately,
 * whenever UpdateSkinColors is called.
 */
namespace CYMENEX.DataAccess.UI.Native.Sql.MasterDetail {
    using System.Collections.Generic;
    using System.Windows;
    using CYMENEX.XtraDiagram;
    using CYMENEX.XtraDiagram.Base;
    using CYMENEX.Skins;
    using CYMENEX.Diagram.Core;

    sealed class MasterDetailDiagramConnector : DiagramConnector, ISupportSkinColors {
        readonly string relationName;
        readonly string masterQueryName;
        readonly string masterColumnName;
        readonly string detailQueryName;
        readonly string detailColumnName;

        /// <summary>
        /// Looks up a column in a map keyed first by query name, then by column name, e.g.
        /// queryColumns["Orders"]["OrderID"]. It returns null when either name is null or empty, or
        /// when either key is missing, so the connector can be built with an unresolved end.
        /// </summary>
        static QueryColumnDiagramItem GetQueryColumn(Dictionary<string, Dictionary<string, QueryColumnDiagramItem>> queryColumns, string queryName,
            string columnName) {
            if(string.IsNullOrEmpty(queryName) || string.IsNullOrEmpty(columnName))
                return null;
            Dictionary<string, QueryColumnDiagramItem> query;
            if(!queryColumns.TryGetValue(queryName, out query))
                return null;
            QueryColumnDiagramItem column;
            return query.TryGetValue(columnName, out column) ? column : null;
        }

        public MasterDetailDiagramConnector(DiagramItem beginItem, DiagramItem endItem) : base(beginItem, endItem) {
            Appearance.BorderSize = 1;
            Type = ConnectorType.Curved;
        }
        /// <summary>
        /// Both endpoints are resolved before this body runs. The names are stored exactly as
        /// given, so they stay readable even when a lookup returned null.
        /// </summary>
        public MasterDetailDiagramConnector(Dictionary<string, Dictionary<string, QueryColumnDiagramItem>> queryColumns, string relationName,
            string masterQueryName, string masterColumnName, string detailQueryName, string detailColumnName) : this(
                GetQueryColumn(queryColumns, masterQueryName, masterColumnName), GetQueryColumn(queryColumns, detailQueryName, detailColumnName)) {
            this.relationName = relationName;
            this.masterQueryName = masterQueryName;
            this.masterColumnName = masterColumnName;
            this.detailQueryName = detailQueryName;
            this.detailColumnName = detailColumnName;
        }

        /// <summary>
        /// Every Can* flag reads false and its setter discards the value, so the user cannot
        /// rotate, copy, delete, move or resize the connector.
        /// </summary>
        public override bool? CanRotate { get { return false; } set { } }
        public override bool CanCopy { get { return false; } set { } }
        public override bool CanDelete { get { return false; } set { } }
        public override bool? CanMove { get { return false; } set { } }
        public override bool? CanResize { get { return false; } set { } }

        public string RelationName { get { return relationName; } }
        public string MasterQueryName { get { return masterQueryName; } }
        public string MasterColumnName { get { return masterColumnName; } }
        public string DetailQueryName { get { return detailQueryName; } }
        public string DetailColumnName { get { return detailColumnName; } }

        #region ISupportSkinColors
        /// <summary>
        /// Takes the current skin: the text and the border both use the skin's window text color,
        /// and the fill uses its window color.
        /// </summary>
        public void UpdateSkinColors(ISkinProvider lookAndFeel) {
            Appearance.ForeColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.WindowText);
            Appearance.BackColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.Window);
            Appearance.BorderColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.WindowText);
        }
        #endregion
    }
}
