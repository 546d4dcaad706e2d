/*
 * Wraps a width type and value stored as a cached WidthUnitInfo and routes each change to the
 * owning properties container. When a setter gets the value it already has, it skips
 * SetPropertyValue and calls NotifyFakeAssign instead. A real change goes through SetTypeCore or
 * SetValueCore. At the end of each assignment the container receives EndChanging, and it also
 * receives the resulting change actions.
 */
using System;
using CYMENEX.RichEdit.Export;

namespace CYMENEX.IxriVik.Model {
	#region WidthUnit
	public abstract class WidthUnit : RichEditIndexBasedObject<WidthUnitInfo>, CYMENEX.RichEdit.Export.IWidthUnitInfo, CYMENEX.RichEdit.Export.IResettable {
		#region Fields
		readonly IPropertiesContainer owner;
		#endregion
		#region Constructors
		protected WidthUnit(PieceTable pieceTable, IPropertiesContainer owner)
			: base(pieceTable) {
			// The owner is required because every assignment ends by notifying it.
			CYMENEX.Utils.Guard.ArgumentNotNull(owner, "owner");
			this.owner = owner;
		}
		#endregion
		#region Properties
		public WidthUnitType Type {
			get { return Info.Type; }
			set {
				if (value == Info.Type)
					NotifyFakeAssign();
				else
					this.SetPropertyValue(SetTypeCore, value);
			}
		}
		/// <summary>
		/// Returns None, so a type change on its own asks for no layout work.
		/// </summary>
		protected virtual DocumentModelChangeActions SetTypeCore(WidthUnitInfo unit, WidthUnitType value) { unit.Type = value; return DocumentModelChangeActions.None; }
		public int Value {
			get { return Info.Value; }
			set {
				if (value == Info.Value)
					NotifyFakeAssign();
				else
					this.SetPropertyValue(SetValueCore, value);
			}
		}
		protected virtual DocumentModelChangeActions SetValueCore(WidthUnitInfo unit, int value) { unit.Value = value; return DocumentModelChangeActions.None; }
		#endregion
		internal IPropertiesContainer Container { get { return owner; } }
		/// <summary>
		/// Brackets both setters in BeginUpdate/EndUpdate, so the pair is handled as a single
		/// update.
		/// </summary>
		public void SetValue(WidthUnitType unitType, int value) {
			BeginUpdate();
			Type = unitType;
			Value = value;
			EndUpdate();
		}
		protected internal override CYMENEX.Office.UniqueItemsCache<WidthUnitInfo> GetCache(DocumentModel documentModel) {
			return DocumentModel.Cache.UnitInfoCache;
		}
		#region OnAssign
		protected override void OnBeginAssign() {
			base.OnBeginAssign();
		}
		protected override void OnEndAssign() {
			Container.EndChanging();
			base.OnEndAssign();
		}
		public override DocumentModelChangeActions GetBatchUpdateChangeActions() {
			return DocumentModelChangeActions.None;
		}
		protected internal override void RaiseObtainAffectedRange(ObtainAffectedRangeEventArgs args) {
			if (Container != null)
				Container.RaiseObtainAffectedRange(args);
		}
		/// <summary>
		/// Forwards the actions to the container instead of applying them on this object.
		/// </summary>
		protected override void ApplyChanges(DocumentModelChangeActions changeActions) {
			if (Container != null)
				Container.ApplyChanges(changeActions);
			else
				base.ApplyChanges(changeActions);
		}
		#endregion
		#region IResettable Members
		void IResettable.Reset() {
		}
		#endregion

	}
	#endregion
}
