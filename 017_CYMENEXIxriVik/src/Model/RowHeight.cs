/*
 * Describes the height of a table row. HeightUnitInfo is a small mutable value holding a height
 * type and an integer value. Its value equality lets UniqueItemsCache share identical instances,
 * and the cache's default item is Auto with value 0. RowHeight links such a height to a row's
 * container: it brackets each assignment with the container's BeginChanging and EndChanging calls,
 * and it sends history items and change notices through the container's owner.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
	#region HeightUnitInfo
	public class HeightUnitInfo : ICloneable<HeightUnitInfo>, ISupportsCopyFrom<HeightUnitInfo>, ISupportsSizeOf {
		HeightUnitType type;
		int val;
		public HeightUnitInfo() {
		}
		public HeightUnitInfo(int value, HeightUnitType type) {
			this.val = value;
			this.type = type;
		}
		public HeightUnitType Type { get { return type; } set { type = value; } }
		public int Value { get { return val; } set { val = value; } }
		public void CopyFrom(HeightUnitInfo info) {
			Type = info.Type;
			Value = info.Value;
		}
		public HeightUnitInfo Clone() {
			HeightUnitInfo result = new HeightUnitInfo();
			result.CopyFrom(this);
			return result;
		}
		public override bool Equals(object obj) {
			HeightUnitInfo info = obj as HeightUnitInfo;
			if (info == null)
				return false;
			return Type == info.Type && Value == info.Value;
		}
		public override int GetHashCode() {
			// The type is shifted left three bits and ORed with the value; for example, type 1 and
			// value 5 give 8 | 5 = 13. Values of 8 or more overlap the type bits, so different
			// items can share a hash, and Equals tells them apart.
			return (int)Type << 3 | Value;
		}
		#region ISupportsSizeOf Members
		public int SizeOf() {
			return ObjectSizeHelper.CalculateApproxObjectSize32(this, sizeOfClassItself: true);
		}
		#endregion
	}
	#endregion
	#region HeightUnitInfoCache
	public class HeightUnitInfoCache : UniqueItemsCache<HeightUnitInfo> {
		public HeightUnitInfoCache(DocumentModelUnitConverter unitConverter) : base(unitConverter) {
		}
		/// <summary>
		/// The cache calls this to build its default item, using the same values that
		/// SetDefaultValues applies to any existing instance.
		/// </summary>
		protected override HeightUnitInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			HeightUnitInfo result = new HeightUnitInfo();
			SetDefaultValues(result);
			return result;
		}
		public static void SetDefaultValues(HeightUnitInfo info) {
			info.Type = HeightUnitType.Auto;
			info.Value = 0;
		}
	}
	#endregion
	#region TableRowHeight
	public class RowHeight : HeightUnit {
		public RowHeight(PieceTable pieceTable, ITableRowHeightContainer owner)
			: base(pieceTable, owner) {
		}
		ITableRowHeightContainer Container { get { return (ITableRowHeightContainer)base.Container; } }
		/// <summary>
		/// The base runs first and the container is told second, with the row's RowHeight property.
		/// OnEndAssign undoes these steps in the reverse order, so the container's change stays
		/// nested inside the base assignment.
		/// </summary>
		protected override void OnBeginAssign() {
			base.OnBeginAssign();
			Container.BeginChanging(this.Properties.RowHeight);
		}
		protected override void OnEndAssign() {
			Container.EndChanging();
			base.OnEndAssign();
		}
		/// <summary>
		/// Besides redraw and content change, a row height change resets primary, secondary and
		/// selection layout and the ruler.
		/// </summary>
		public override DocumentModelChangeActions GetBatchUpdateChangeActions() {
			return DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout |
				DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.RaiseContentChanged | DocumentModelChangeActions.ResetRuler;
		}
		/// <summary>
		/// The history item is created by the container's owner, passing this height, so undo goes
		/// through the owner.
		/// </summary>
		protected override IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateIndexChangedHistoryItem() {
			return Container.Owner.CreateTableRowHeightChangedHistoryItem(this);
		}
		protected override void OnIndexChanged() {
			base.OnIndexChanged();
			// Runs after the base has handled the new index, so the owner is told only once the
			// change is in place.
			Container.Owner.OnPropertiesChanged();
		}
	}
	#endregion
}
