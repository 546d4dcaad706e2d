/*
 * Exposes a check box's properties on top of a shared CheckBoxPropertiesInfo, which is held in the
 * document model's check box info cache. Each public setter returns early when the value is
 * unchanged; otherwise it hands a Core method to SetPropertyValue. That Core method writes the
 * value into the info it is given and returns the change actions that
 * CheckBoxFormattingChangeActionsCalculator lists for that property. GetCache tells the base class
 * which cache to use, and GetBatchUpdateChangeActions supplies the actions for grouped updates.
 */
using System;
using CYMENEX.Office;
using CYMENEX.IxriVik.API.Native;
namespace CYMENEX.IxriVik.Model {
	#region CheckBoxProperties
	public class CheckBoxProperties : RichEditIndexBasedObject<CheckBoxPropertiesInfo> {
		public CheckBoxProperties(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#region Properties
		public CheckBoxState State {
			get { return Info.CheckBoxState; }
			set {
				// Because the current Info is compared first, assigning the same state never calls
				// SetPropertyValue and produces no change actions.
				if (Info.CheckBoxState == value)
					return;
				SetPropertyValue(SetStateCore, value);
			}
		}
		/// <summary>
		/// Writes into the info passed in, not into Info directly. It returns Redraw,
		/// ResetSelectionLayout and ResetRuler from the calculator.
		/// </summary>
		private DocumentModelChangeActions SetStateCore(CheckBoxPropertiesInfo info, CheckBoxState value) {
			info.CheckBoxState = value;
			return CheckBoxFormattingChangeActionsCalculator.CalculateChangeActions(CheckBoxFormattingChangeType.CheckBoxState);
		}
		public bool DefaultState {
			get { return Info.DefaultState; }
			set {
				if (Info.DefaultState == value)
					return;
				SetPropertyValue(SetDefaultStateCore, value);
			}
		}
		private DocumentModelChangeActions SetDefaultStateCore(CheckBoxPropertiesInfo info, bool value) {
			info.DefaultState = value;
			return CheckBoxFormattingChangeActionsCalculator.CalculateChangeActions(CheckBoxFormattingChangeType.DefaultState);
		}
		public int Size {
			get { return Info.Size; }
			set {
				if (Info.Size == value)
					return;
				SetPropertyValue(SetSizeCore, value);
			}
		}
		/// <summary>
		/// A size change maps to an entry that also resets the primary and secondary layout, unlike
		/// a state change.
		/// </summary>
		private DocumentModelChangeActions SetSizeCore(CheckBoxPropertiesInfo info, int value) {
			info.Size = value;
			return CheckBoxFormattingChangeActionsCalculator.CalculateChangeActions(CheckBoxFormattingChangeType.Size);
		}
		public CheckBoxSizeMode SizeMode {
			get { return Info.SizeMode; }
			set {
				if (Info.SizeMode == value)
					return;
				SetPropertyValue(SetSizeModeCore, value);
			}
		}
		private DocumentModelChangeActions SetSizeModeCore(CheckBoxPropertiesInfo info, CheckBoxSizeMode value) {
			info.SizeMode = value;
			return CheckBoxFormattingChangeActionsCalculator.CalculateChangeActions(CheckBoxFormattingChangeType.SizeMode);
		}
		#endregion
		protected internal override UniqueItemsCache<CheckBoxPropertiesInfo> GetCache(DocumentModel documentModel) {
			return documentModel.Cache.CheckBoxInfoCache;
		}
		public override DocumentModelChangeActions GetBatchUpdateChangeActions() {
			return CheckBoxFormattingChangeActionsCalculator.CalculateChangeActions(CheckBoxFormattingChangeType.BatchUpdate);
		}
		/// <summary>
		/// Two instances are equal when their infos hold the same four values; the piece table they
		/// belong to is not compared.
		/// </summary>
		public override bool Equals(object obj) {
			CheckBoxProperties other = obj as CheckBoxProperties;
			if (other == null)
				return false;
			return Info.Equals(other.Info);
		}
		/// <summary>
		/// Returns the cache index instead of hashing the Info fields.
		/// </summary>
		public override int GetHashCode() {
			return Index;
		}
	}
	#endregion
}
