/*
 * Supplies a tile-view column whose options hide the caption by default, and hides the inherited
 * group index from designers and serialization. The options factory override and the options
 * constructor together set that default.
 */
using CYMENEX.Utils.Serializing;
using System.ComponentModel;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Drawing;
using CYMENEX.XtraGrid.ViewInfo;
using CYMENEX.XtraGrid.Base;
using CYMENEX.XtraGrid.Editors;
using CYMENEX.XtraGrid.Registrator;
using CYMENEX.XtraGrid.Repository;
using CYMENEX.XtraGrid.Columns;

namespace CYMENEX.XtraGrid.Columns {
	public class TileViewColumn : GridColumn {
		/// <summary>
		/// Returns the tile-specific options type, so options built through this override start
		/// with the caption hidden.
		/// </summary>
		protected override OptionsColumn CreateOptionsColumn() {
			return new TileViewOptionsColumn();
		}
		[
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new int GroupIndex {
			get { return base.GroupIndex; }
			set { base.GroupIndex = value; }
		}
		public void Assign(TileViewColumn column) {
			base.Assign(column);
		}
	}


	public class TileViewOptionsColumn : OptionsColumn {
		public TileViewOptionsColumn() {
			// Must agree with DefaultValue(false) below, or the designer would treat false as a
			// changed value and serialize it.
			ShowCaption = false;
		}
		/// <summary>
		/// Gets or sets whether the column’s caption is displayed within the column header.
		/// </summary>
		[DefaultValue(false), XtraSerializableProperty(), Description("Gets or sets whether the column’s caption is displayed within the column header.")]
		public new bool ShowCaption {
			get { return base.ShowCaption; }
			set { base.ShowCaption = value; }
		}
	}
}
