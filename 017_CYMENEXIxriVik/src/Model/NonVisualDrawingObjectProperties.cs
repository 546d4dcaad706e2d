/*
 * Holds a drawing object's identity and alternative-text data plus optional click and hover
 * hyperlinks, all bound to one piece table. Every setter goes through HistoryHelper.SetProperty
 * with the current and new values. The hyperlink setters first require the hyperlink to be null or
 * bound to this same piece table. CopyFrom copies inside a BeginUpdate/EndUpdate pair and builds
 * new HyperlinkProperties rather than sharing the source's, and Clone uses CopyFrom on a new
 * instance over the same piece table.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Model {
	#region NonVisualDrawingObjectProperties
	public class NonVisualDrawingObjectProperties : ISupportsCopyFrom<NonVisualDrawingObjectProperties>, ICloneable<NonVisualDrawingObjectProperties> {
		readonly PieceTable pieceTable;
		HyperlinkProperties clickHyperlink;
		HyperlinkProperties hoverHyperlink;
		string description;
		string title;
		string name;
		bool hidden;
		int id;
		bool decorative;
		public NonVisualDrawingObjectProperties(PieceTable pieceTable) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
		}
		DocumentModel DocumentModel { get { return PieceTable.DocumentModel; } }
		public PieceTable PieceTable {
			get { return pieceTable; }
		}
		public HyperlinkProperties ClickHyperlink {
			get { return clickHyperlink; }
			set {
				// Rejects a hyperlink bound to another piece table; null clears the hyperlink.
				Guard.ArgumentMatch(value, "ClickHyperlink", v => v == null || pieceTable == v.PieceTable);
				HistoryHelper.SetProperty<HyperlinkProperties>(pieceTable, v => clickHyperlink = v, ClickHyperlink, value);
			}
		}
		public HyperlinkProperties HoverHyperlink {
			get { return hoverHyperlink; }
			set {
				Guard.ArgumentMatch(value, "HoverHyperlink", v => v == null || pieceTable == v.PieceTable);
				HistoryHelper.SetProperty<HyperlinkProperties>(pieceTable, v => hoverHyperlink = v, HoverHyperlink, value);
			}
		}
		public string Description {
			get { return description; }
			set {
				HistoryHelper.SetProperty<string>(pieceTable, v => description = v, Description, value);
			}
		}
		public string Title {
			get { return title; }
			set {
				HistoryHelper.SetProperty<string>(pieceTable, v => title = v, Title, value);
			}
		}
		/// <summary>
		/// The getter returns Title, followed by a newline and Description when both are non-empty;
		/// with no Title it returns Description alone, which may be null. Example: Title "Logo"
		/// with Description "Red" gives "Logo", NewLine, "Red". The setter stores the whole text as
		/// Description and clears Title, so reading it back returns exactly what was set.
		/// </summary>
		public string AltText {
			get {
				if (!string.IsNullOrEmpty(Title)) {
					string result = Title;
					if (!string.IsNullOrEmpty(Description))
						result += Environment.NewLine + Description;
					return result;
				}
				return Description;
			}
			set {
				Description = value;
				Title = null;
			}
		}
		public string Name {
			get { return name; }
			set {
				SetNameCore(value);
			}
		}
		/// <summary>
		/// Derived types may override this to change how Name is stored; the base records it like
		/// the other properties.
		/// </summary>
		protected virtual void SetNameCore(string newName) {
			HistoryHelper.SetProperty<string>(pieceTable, v => name = v, Name, newName);
		}
		public bool Hidden {
			get { return hidden; }
			set {
				HistoryHelper.SetProperty<bool>(pieceTable, v => hidden = v, Hidden, value);
			}
		}
		public int Id {
			get { return id; }
			set {
				HistoryHelper.SetProperty<int>(pieceTable, v => id = v, Id, value);
			}
		}
		public bool Decorative {
			get { return decorative; }
			set {
				HistoryHelper.SetProperty<bool>(pieceTable, v => decorative = v, decorative, value);
			}
		}
		#region ICloneable<NonVisualDrawingObjectProperties> Members
		public NonVisualDrawingObjectProperties Clone() {
			NonVisualDrawingObjectProperties result = new NonVisualDrawingObjectProperties(pieceTable);
			result.CopyFrom(this);
			return result;
		}
		#endregion
		/// <summary>
		/// Hyperlinks are compared with the HyperlinkProperties == operator, so two null hyperlinks
		/// match and two non-null ones match by value.
		/// </summary>
		public override bool Equals(object obj) {
			NonVisualDrawingObjectProperties other = obj as NonVisualDrawingObjectProperties;
			if (other == null)
				return false;
			return
				string.Equals(Description, other.Description, StringComparison.Ordinal) &&
				string.Equals(Title, other.Title, StringComparison.Ordinal) &&
				string.Equals(Name, other.Name, StringComparison.Ordinal) &&
				Hidden == other.Hidden &&
				Id == other.Id &&
				ClickHyperlink == other.ClickHyperlink &&
				HoverHyperlink == other.HoverHyperlink;
		}
		/// <summary>
		/// Null strings and null hyperlinks each contribute 0.
		/// </summary>
		public override int GetHashCode() {
			int descriptionHashCode = Description == null ? 0 : Description.GetHashCode();
			int nameHashCode = Name == null ? 0 : Name.GetHashCode();
			int titleHashCode = Title == null ? 0 : Title.GetHashCode();
			int clickHashCode = ClickHyperlink != null ? ClickHyperlink.GetHashCode() : 0;
			int hoverHashCode = HoverHyperlink != null ? HoverHyperlink.GetHashCode() : 0;
			return HashCodeHelper.Calculate(Convert.ToInt32(Hidden), descriptionHashCode, titleHashCode, nameHashCode, Id, clickHashCode, hoverHashCode);
		}
		#region ISupportsCopyFrom<NonVisualDrawingObjectProperties> Members
		/// <summary>
		/// value must not be null. Hyperlinks are recreated on this piece table and filled by
		/// value, so the copy passes the same-piece-table check even when the source belongs to
		/// another piece table.
		/// </summary>
		public void CopyFrom(NonVisualDrawingObjectProperties value) {
			this.DocumentModel.BeginUpdate();
			try {
				Description = value.Description;
				Title = value.Title;
				Name = value.Name;
				Hidden = value.Hidden;
				Id = value.Id;
				Decorative = value.Decorative;
				if (value.ClickHyperlink != null) {
					ClickHyperlink = new HyperlinkProperties(this.PieceTable);
					ClickHyperlink.CopyFrom(value.ClickHyperlink);
				}
				else
					ClickHyperlink = null;
				if (value.HoverHyperlink != null) {
					HoverHyperlink = new HyperlinkProperties(this.PieceTable);
					HoverHyperlink.CopyFrom(value.HoverHyperlink);
				}
				else
					HoverHyperlink = null;
			}
			finally {
				this.DocumentModel.EndUpdate();
			}
		}
		#endregion
	}
	#endregion
}
