/*
 * Holds a drawing object's hyperlink settings as a view over a HyperlinkInfo tied to one
 * PieceTable. Each setter passes four things to HistoryHelper.SetProperty instead of writing the
 * info itself: the piece table, a lambda that writes into the info, the current value and the new
 * value. CopyFrom assigns every property through those setters inside one BeginUpdate/EndUpdate
 * pair on the document model, and Clone builds a fresh instance on the same piece table and copies
 * into it. Equality compares all nine values, ordinally for strings and by value otherwise, and
 * the hash code is built from the same nine values.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Model {
	#region HyperlinkProperties
	public class HyperlinkProperties : ISupportsCopyFrom<HyperlinkProperties>, ICloneable<HyperlinkProperties> {
		readonly HyperlinkInfo hyperlinkInfo;
		readonly PieceTable pieceTable;
		/// <summary>
		/// Only the piece table is null-checked; the info is stored as given, so a null info would
		/// fail with a NullReferenceException on the first property access.
		/// </summary>
		public HyperlinkProperties(PieceTable pieceTable, HyperlinkInfo info) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.hyperlinkInfo = info;
		}
		/// <summary>
		/// Starts from a new default HyperlinkInfo that this instance alone holds.
		/// </summary>
		public HyperlinkProperties(PieceTable pieceTable)
			: this(pieceTable, new HyperlinkInfo()) {
		}
		public PieceTable PieceTable { get { return pieceTable; } }
		DocumentModel DocumentModel { get { return PieceTable.DocumentModel; } }
		internal HyperlinkInfo Info { get { return hyperlinkInfo; } }
		public string Action {
			get { return Info.Action; }
			set {
				HistoryHelper.SetProperty<string>(pieceTable, v => Info.Action = v, Action, value);
			}
		}
		public string InvalidUrl {
			get { return Info.InvalidUrl; }
			set {
				HistoryHelper.SetProperty<string>(pieceTable, v => Info.InvalidUrl = v, InvalidUrl, value);
			}
		}
		/// <summary>
		/// TargetFrame reads and writes the info's Target field.
		/// </summary>
		public string TargetFrame {
			get { return Info.Target; }
			set {
				HistoryHelper.SetProperty<string>(pieceTable, v => Info.Target = v, TargetFrame, value);
			}
		}
		public string Tooltip {
			get { return Info.ToolTip; }
			set {
				HistoryHelper.SetProperty<string>(pieceTable, v => Info.ToolTip = v, Tooltip, value);
			}
		}
		public bool HighlightClick {
			get { return Info.HighlightClick; }
			set {
				HistoryHelper.SetProperty<bool>(pieceTable, v => Info.HighlightClick = v, HighlightClick, value);
			}
		}
		/// <summary>
		/// History reads and writes the info's Visited flag.
		/// </summary>
		public bool History {
			get { return Info.Visited; }
			set {
				HistoryHelper.SetProperty<bool>(pieceTable, v => Info.Visited = v, History, value);
			}
		}
		public bool EndSound {
			get { return Info.EndSound; }
			set {
				HistoryHelper.SetProperty<bool>(pieceTable, v => Info.EndSound = v, EndSound, value);
			}
		}
		public string Anchor {
			get { return Info.Anchor; }
			set {
				HistoryHelper.SetProperty<string>(pieceTable, v => Info.Anchor = v, Anchor, value);
			}
		}
		public string NavigateUri {
			get { return Info.NavigateUri; }
			set {
				HistoryHelper.SetProperty<string>(pieceTable, v => Info.NavigateUri = v, NavigateUri, value);
			}
		}
		#region ICloneable<HyperlinkProperties> Members
		/// <summary>
		/// The clone shares the piece table but gets its own HyperlinkInfo through the one-argument
		/// constructor, so later edits to either object do not reach the other.
		/// </summary>
		public HyperlinkProperties Clone() {
			HyperlinkProperties result = new HyperlinkProperties(pieceTable);
			result.CopyFrom(this);
			return result;
		}
		#endregion
		public override bool Equals(object obj) {
			HyperlinkProperties properties = obj as HyperlinkProperties;
			if (properties == null)
				return false;
			return
				string.Equals(Action, properties.Action, StringComparison.Ordinal) &&
				string.Equals(InvalidUrl, properties.InvalidUrl, StringComparison.Ordinal) &&
				string.Equals(TargetFrame, properties.TargetFrame, StringComparison.Ordinal) &&
				string.Equals(Tooltip, properties.Tooltip, StringComparison.Ordinal) &&
				HighlightClick == properties.HighlightClick &&
				History == properties.History &&
				EndSound == properties.EndSound &&
				Anchor == properties.Anchor &&
				NavigateUri == properties.NavigateUri;
		}
		/// <summary>
		/// Built from the same nine values that Equals compares, so equal instances give equal hash
		/// codes.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeHelper.CalculateGeneric(Action, InvalidUrl, TargetFrame, Tooltip,
				HighlightClick, History, EndSound, Anchor, NavigateUri);
		}
		#region ISupportsCopyFrom<HyperlinkProperties> Members
		/// <summary>
		/// value must not be null. The finally makes EndUpdate run even if a setter throws, so
		/// BeginUpdate and EndUpdate stay paired.
		/// </summary>
		public void CopyFrom(HyperlinkProperties value) {
			this.DocumentModel.BeginUpdate();
			try {
				Action = value.Action;
				InvalidUrl = value.InvalidUrl;
				TargetFrame = value.TargetFrame;
				Tooltip = value.Tooltip;
				HighlightClick = value.HighlightClick;
				History = value.History;
				EndSound = value.EndSound;
				Anchor = value.Anchor;
				NavigateUri = value.NavigateUri;
			}
			finally {
				this.DocumentModel.EndUpdate();
			}
		}
		#endregion
		/// <summary>
		/// Reference-equal operands, including two nulls, are equal. A null left operand against a
		/// non-null right one is not. Otherwise Equals decides, and it returns false for a null
		/// right operand.
		/// </summary>
		public static bool operator ==(HyperlinkProperties properties1, HyperlinkProperties properties2) {
			if (object.ReferenceEquals(properties1, properties2))
				return true;
			if ((object)properties1 == null)
				return false;
			return properties1.Equals(properties2);
		}
		public static bool operator !=(HyperlinkProperties properties1, HyperlinkProperties properties2) {
			return !(properties1 == properties2);
		}
	}
	#endregion
}
